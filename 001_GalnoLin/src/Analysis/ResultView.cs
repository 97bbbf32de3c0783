/*
 * Wraps a WinForms Chart with one chart area, created in the constructor, and manages named line
 * series on it. AddDataLine turns a list of time and value points into a series whose X labels are
 * built from the date parts selected by a TimeUpdate bit mask, colouring it with a given colour or
 * a random one. The other methods look series up by name to read or change their colour or to
 * remove them. PickInfo is a standalone id and column name pair.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;


namespace GalnoLin.Analysis
{
    public struct PickInfo
    {
        /// <summary>
        /// Empty is marked by id -1 and an empty column name.
        /// </summary>
        public static PickInfo	Empty = new PickInfo(-1, string.Empty);

        public PickInfo(PickInfo obj)
        {
            id = obj.id;
            columnName = obj.columnName;
        }
        public PickInfo(long id,string name)
        {
            this.id = id;
            this.columnName = name;
        }
        public long id;
        public string columnName;
    }
    public class ResultView
    {
        public struct LINE_POSTION
        {
            public DateTime time;
            public float pos;
        }
        protected TextBox text;
        protected Chart chart = new Chart();
        protected ChartArea chart_area = new ChartArea();
        protected SeriesChartType sct = SeriesChartType.Spline;

        public ResultView()
        {
            chart.ChartAreas.Add(chart_area);
        }
        public string ChartName
        {
            get
            {
                return chart_area.Name;
            }
            set
            {
                chart_area.Name = value;
            }

        }
        /// <summary>
        /// 添加数据行
        /// </summary>
        /// <param name="name">行名</param>
        /// <param name="points">点数据</param>
        /// <param name="time_flag">时间标志位</param>
        public void AddDataLine(string name, List<LINE_POSTION> points,int time_flag)
        {
            // Seeding from the clock ticks means two calls within the same tick produce the same
            // colour. The blue component is held below 200.
            Random random = new Random((int)DateTime.Now.Ticks);
            Color color = Color.FromArgb(random.Next(256), random.Next(256), random.Next(200));
            AddDataLine(name, points, time_flag, color);
        }
        /// <summary>
        /// 添加一条数据线
        /// </summary>
        /// <param name="name">行名</param>
        /// <param name="points">点集</param>
        /// <param name="time_flag">时间划分标志</param>
        /// <param name="c">颜色</param>
        public void AddDataLine(string name,List<LINE_POSTION> points,int time_flag,Color c)
        {
            if (chart != null)
            {
                Series series = new Series(name);
                //除去图表中的网格,只保留坐标轴
                chart_area.AxisX.MajorGrid.Enabled = false;
                chart_area.AxisY.MajorGrid.Enabled = false;

                chart_area.AxisX.Title = "日期";
                chart_area.AxisY.Title = "数值";

                chart_area.AxisX.IsMarginVisible = true;

                string time = string.Empty; 
                foreach (LINE_POSTION pos in points)
                {
                    time = string.Empty;
                    // A part is added when all bits of its TimeUpdate value are set in time_flag.
                    // Parts are joined without separators or zero padding, so with Month and Day
                    // set, month 1 day 12 and month 11 day 2 both give the label 112. A mask with
                    // none of the bits gives empty labels.
                    if ((time_flag & (int)TimeUpdate.Year) == (int)TimeUpdate.Year)
                    {
                        time = pos.time.Year.ToString();
                    }
                    if ((time_flag & (int)TimeUpdate.Month) == (int)TimeUpdate.Month)
                    {
                        time += pos.time.Month.ToString();
                    }
                    if ((time_flag & (int)TimeUpdate.Day) == (int)TimeUpdate.Day)
                    {
                        time += pos.time.Day.ToString();
                    }
                   
                    // The X values are string labels, so points follow list order rather than a
                    // time scale.
                    series.Points.AddXY(time,pos.pos);
                }
                series.Color = c;
                chart.Series.Add(series);
               
            }
        }

        public ChartArea CHARTAREA
        {
            get {
                return chart_area;
            }
            set {
                chart_area = value;
            }
        }

        /// <summary>
        /// 获得行颜色
        /// </summary>
        /// <param name="name">数据行的名称</param>
        /// <returns></returns>
        public Color GetLineColor(string name)
        {
            // Color.Empty is returned when no series has that name.
            Color c = Color.Empty;
            Series s = chart.Series.FindByName(name);
            if (s != null)
            {
                c = s.Color;
            }
            return c;
        }
        /// <summary>
        /// set数据行颜色
        /// </summary>
        /// <param name="name"></param>
        /// <param name="color"></param>
        public void SetLineColor(string name,Color color)
        {
            // An unknown name is ignored silently, as it is in RemoveLine.
            Series s = chart.Series.FindByName(name);
            if (s != null)
            {
                s.Color = color;
            }
        }
        /// <summary>
        /// 删除一行数据
        /// </summary>
        /// <param name="name"></param>
        public void RemoveLine(string name)
        {
            Series s = chart.Series.FindByName(name);
            if (s != null)
            {
                chart.Series.Remove(s);
            }
        }
        /// <summary>
        /// 清空线
        /// </summary>
        public void RemoveAll()
        {
            chart.Series.Clear();
        }
    }
}
