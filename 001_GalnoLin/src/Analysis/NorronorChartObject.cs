/*
 * Wraps a Windows Forms chart so that each indicator's computed data becomes a named, styled
 * series, and so that those series can be turned back into formula objects with an XML
 * description. Insert asks an IComputObject for a two-column table over a begin/end range, binds
 * it as a series and tags the series with a ChartLineInfo that holds the object. SetLineProperty
 * then restyles that series, picks its Y axis, adds moving-average series, places the legend and
 * sets the X label format. GetFormulaObject reads each tagged series back through GetLineProperty
 * and GetPropertyFromSeries. Instance members share the chart in target and index its first chart
 * area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using GalnoLin.Analysis.Interfaces;
using GalnoLin.Interface;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Text.RegularExpressions;
using GalnoLin.Analysis.Formula;
using GalnoLin.entity;
using System.Xml.XPath;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// Chart对象的一次封装
    /// 该类型主要计算不同指标Chart的Series
    /// </summary>
    public class NorronorChartObject : IUserInput
    {
        /// <summary>
        /// Stored in each data series' Tag so the series can be traced back to the object that
        /// computed it and to the style last applied. Because it is a struct, every read from Tag
        /// is a copy, so a change only takes effect once the copy is written back to Tag.
        /// </summary>
        public struct ChartLineInfo
        { 
            /// <summary>
            /// 计算表达式属性
            /// </summary>
            public LineProperty lp;
            /// <summary>
            /// 指标对象实例
            /// </summary>
            public IComputObject ico;

            public static ChartLineInfo Empty = new ChartLineInfo { lp = LineProperty.Empty, ico = null };
        }

        protected string info_text = string.Empty;   //底部文字
        protected string beginTime = string.Empty;   //起始时间
        protected string endTime = string.Empty;  //结束时间
        /// <summary>
        /// Can be swapped out through OwnerChart; a replacement chart must already have a chart
        /// area, because the methods here index ChartAreas[0].
        /// </summary>
        protected Chart target = new Chart();
        /// <summary>
        /// Legend placement keyword that SetLineProperty passes to SetLineDocking; an empty value
        /// skips that step.
        /// </summary>
        private string lineDock;
        private bool automaticallyUpdateMyChatData;
        public NorronorChartObject()
        {
            //粗略的进行主、副的刻度设置。精确的还得根据所用指标的量纲确定
            ChartArea ca = target.ChartAreas.Add("MainCA");
            ca.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            ca.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            // Not starting at zero keeps each axis scaled to the data's own range, so date X
            // values and Y levels far from zero are not squeezed against the origin.
            ca.AxisX.IsStartedFromZero = false;
            ca.AxisX.MajorGrid.Enabled = false;
            ca.AxisX2.MajorGrid.Enabled = false;
            ca.AxisY.IsStartedFromZero = false;
            ca.AxisY.MajorGrid.Enabled = false;
            ca.AxisY2.MajorGrid.Enabled = false;
            ca.AxisY2.IsStartedFromZero = false;

            ca.BackColor = Color.Transparent;
            target.Margin = new System.Windows.Forms.Padding(5);
        }

        public Chart OwnerChart 
        {
            get { return target; }
            set { target = value; }
        }

        public string InfoText
        {
            get { return info_text; }
            set { info_text = value; }
        }

        public string BeginTime
        {
            get
            {
                return beginTime;
            }
            set
            {
                // Pads to a full day: 2015 becomes 20150101 and 201503 becomes 20150301; any other
                // length, including a complete 20150315, is stored unchanged.
                switch (value.Length)
                {
                    case 4:
                        beginTime = value + "0101";
                        break;
                    case 6:
                        beginTime = value + "01";
                        break;
                    default:
                        beginTime = value;
                        break;
                }
            }
        }

        public string EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                // The value 0 means "up to today" and stores the current local date as eight
                // digits.
                if (value != "0")
                {
                    // Only 4- and 6-digit values are padded; other lengths leave the previous
                    // endTime in place, and the comparison below decides.
                    switch (value.Length)
                    {
                        case 4:
                            endTime = value + "0101";
                            break;
                        case 6:
                            endTime = value + "01";
                            break;
                    }

                    // Both strings are parsed as numbers, so non-numeric input throws
                    // FormatException. Traces: with an earlier endTime of 20160101, the value
                    // 20150315 keeps 20160101 because that is not smaller; 2015 pads to 20150101,
                    // which is larger than 2015, so the padded form stays; an empty endTime simply
                    // takes the value.
                    if (endTime != "")
                    {
                        if (Convert.ToDouble(endTime) < (Convert.ToDouble(value)))
                        {
                            endTime = value;
                        }
                    }
                    else
                    {
                        endTime = value;
                    }
                }
                else
                {
                    endTime = DateTime.Now.ToString("yyyyMMdd");
                }
            }
        }

        public string LineDock
        {
            get
            {
                return lineDock;
            }
            set
            {
                lineDock = value;
            }
        }

        public bool AutomaticallyUpdateMyChatData
        {
            get
            {
                return automaticallyUpdateMyChatData;
            }
            set
            {
                automaticallyUpdateMyChatData = value;
            }
        }

        /// <summary>
        /// Removes series only; titles, the legend, axis titles and the label format stay on the
        /// chart.
        /// </summary>
        public void Clear()
        {
            target.Series.Clear();
        }

        /// <summary>
        /// Builds a SingleComput from the id and column name and delegates, so the same true/false
        /// rule applies.
        /// </summary>
        public bool Insert(int id, string column_name, int begin, int end, string name)
        {
            SingleComput ico = new SingleComput();
            ico.id = id;
            ico.name = column_name;

            return Insert(ico, begin, end, name);
        }

        /// <summary>
        /// Returns true only when ico is non-null and its table for begin..end has rows; otherwise
        /// nothing is added. The table needs at least two columns: the first is bound as X, the
        /// second as Y, and any further columns are ignored.
        /// </summary>
        public bool Insert(IComputObject ico, int begin, int end, string name)
        {
            bool flag = false;
            
            if (ico != null)
            {
                DataTable dt = ico.GetResult(begin, end);
                if (dt != null && dt.Rows.Count > 0)
                {
                    Series s = new Series();
                    s.Points.DataBind(dt.AsEnumerable(), dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, string.Empty);

                    s.Name = s.LegendText = name;
                    target.Series.Add(s);
                    //x轴左侧内部
                    if (target.Legends.Count == 0)
                    {
                        // Created only on the first successful insert and reused after that,
                        // docked to the first chart area with a fully transparent background.
                        Legend lg = target.Legends.Add("Name");
                        lg.DockedToChartArea = target.ChartAreas[0].Name;
                        lg.Docking = Docking.Left;
                        lg.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    // The line property starts empty and is filled in by SetLineProperty; this Tag
                    // is what GetFormulaObject and GetPropertyFromSeries read later.
                    ChartLineInfo cli = new ChartLineInfo();
                    cli.lp = LineProperty.Empty;
                    cli.ico = ico;

                    s.Tag = cli;
                    // Holds only the most recently inserted compute object, overwritten on each
                    // successful insert.
                    target.Tag = ico;

                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Finds the series by its current name and then renames it to lp.name, so later calls for
        /// this line must use the new name. The border width is fixed at 2 whatever lp says.
        /// </summary>
        public void SetLineProperty(string name, LineProperty lp)
        {
            Series item = target.Series[name];
            if (item != null)
            {
                item.Name = lp.name;
                item.ChartType = lp.lineType;             
                item.YAxisType = lp.yType;
                item.Color = lp.color;
                item.BorderWidth = 2;

                Axis a = null;
                if (lp.yType == AxisType.Primary)
                {
                    a = target.ChartAreas[0].AxisY;
                }
                else if (lp.yType == AxisType.Secondary)
                {
                    a = target.ChartAreas[0].AxisY2;
                }

                if (a != null)
                {
                    // The axis title is shared, so a later series on the same axis replaces the
                    // unit shown for earlier ones.
                    a.Title = lp.unit;
                    //AxisX和Y不一样，gif与X一致，所以这里专门为 y轴进行了 平铺 操作
                    a.TextOrientation = TextOrientation.Stacked;
                }

                //设置节点会变成的相关情况
                ChartLineInfo cli = (ChartLineInfo)item.Tag;
                // Writing the modified struct copy back is required; without it the Tag's lp stays
                // empty and GetPropertyFromSeries would lose malines and isHide. The cast requires
                // a Tag set by Insert.
                cli.lp = lp;
                item.Tag = cli;
                if (!String.IsNullOrEmpty(lp.malines))
                {
                    // Each call appends new moving-average series, so repeating it with the same
                    // malines adds them again.
                    InsertMaLines(lp.malines, item);
                }
                if(!String.IsNullOrEmpty(lp.isHide))
                {
                    // Only the exact string "true" hides the series; any other non-empty value
                    // shows it, and an empty value leaves visibility unchanged.
                    item.Enabled = (lp.isHide == "true" ? false : true);
                }
                //图形截图的停靠方式
                if(!string.IsNullOrEmpty(LineDock)&&LineDock!="")
                {
                    target = SetLineDocking(target, LineDock);
                }
                //设置X时间轴的格式
                TimeUpdate timeType = GetTimeType.GetInstance().Timeupdate_ForThread;
                switch (timeType)
                {
                    case TimeUpdate.Day:
                        target.ChartAreas[0].AxisX.LabelStyle.Format = "yyyy-MM-dd";
                        break;
                    case TimeUpdate.Month:
                        target.ChartAreas[0].AxisX.LabelStyle.Format = "yyyy-MM";
                        break;
                    case TimeUpdate.Year:
                        target.ChartAreas[0].AxisX.LabelStyle.Format = "yyyy";
                        break;
                }
            }
        }

        /// <summary>
        /// Splits the spec on commas and adds one moving-average series per token. A token
        /// containing digits uses its first run of digits as the period, so "MA5,10" gives periods
        /// 5 and 10; a token without digits is passed to MakeMaLines as text. A null result adds
        /// nothing.
        /// </summary>
        private void InsertMaLines(string malines, Series item)
        {
            string[] lines = malines.Split(new char[] { ',' });
            foreach (string line in lines)
            {                
                Regex r = new Regex(@"\d+");
                if (r.IsMatch(line))
                {
                    Match m = r.Match(line);
                    int value = int.Parse(m.Groups[0].Value);
                    Series mal = MaLines.MakeMaLines(item, value);
                    if (mal != null)
                    {
                        target.Series.Add(mal);
                    }                   
                }
                else
                {
                    Series mal = MaLines.MakeMaLines(item, line);
                    if (mal != null)
                    {
                        target.Series.Add(mal);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the property from the live series rather than from its Tag, so malines and
        /// isHide keep LineProperty.Empty's values. The unit is the title of the series' axis, and
        /// any non-Primary type reads the secondary Y axis.
        /// </summary>
        public LineProperty GetLineProperty(string name)
        {
            LineProperty item = LineProperty.Empty;

            Series line = target.Series[name];
            if (line != null)
            {
                item.name = name;
                item.lineType = line.ChartType;
                item.yType = line.YAxisType;
                item.color = line.Color;
                if (item.yType == AxisType.Primary)
                {
                    item.unit = target.ChartAreas[0].AxisY.Title;
                }
                else
                {
                    item.unit = target.ChartAreas[0].AxisY2.Title;
                }
            }

            return item;
        }

        /// <summary>
        /// Rebuilds all titles. The optional main title goes first, docked at the top, with a font
        /// 3 larger than its default size. A bottom title always follows, and is a single space
        /// when text is empty.
        /// </summary>
        public void SetInformation(string title, string text)
        {
            target.Titles.Clear();

            if (!string.IsNullOrEmpty(title))
            {
                Title title_1 = target.Titles.Add(title);
                title_1.Docking = Docking.Top;
                Font tf = title_1.Font;
                title_1.Font = new Font("宋体", tf.Size + 3.0f);
            }

            if (!string.IsNullOrEmpty(text))
            {
                Title text_1 = target.Titles.Add(text);
                text_1.Docking = Docking.Bottom;
            }
            else
            {
                Title null_title = target.Titles.Add(" ");
                null_title.Docking = Docking.Bottom;
            }
        }

        /// <summary>
        /// Relies on SetInformation's order: index 0 is the top title only when a non-empty title
        /// was given.
        /// </summary>
        public string GetTitle()
        {
            string buffer = string.Empty;
            if (target.Titles.Count > 0 && target.Titles[0].Docking == Docking.Top)
            {
                buffer = target.Titles[0].Text;
            }
            return buffer;
        }

        /// <summary>
        /// Index 1 is the bottom title only when a main title was also set; after an empty title
        /// the bottom text sits at index 0 and this returns empty. A placeholder bottom title comes
        /// back as a single space.
        /// </summary>
        public string GetText()
        {
            string buffer = string.Empty;
            if (target.Titles.Count > 1 && target.Titles[1].Docking == Docking.Bottom)
            {
                buffer = target.Titles[1].Text;
            }
            return buffer;
        }

        public string GetUnitText(AxisType at)
        {
            string buffer = string.Empty;
            switch (at)
            {
                case AxisType.Primary:
                    buffer = target.ChartAreas[0].AxisY.Title;
                    break;
                case AxisType.Secondary:
                    buffer = target.ChartAreas[0].AxisY2.Title;
                    break;
            }
            return buffer;
        }

        #region to table meta for save to web
        /// <summary>
        /// Returns null, not an empty list, when there are no series, and skips any series whose
        /// Tag is null. For each tagged series it passes the style read back from the chart to the
        /// stored compute object's GetFormula as unit and name, then attaches the XML settings.
        /// </summary>
        public List<BaseFormula> GetFormulaObject()
        {
            List<BaseFormula> metaList = null;
            if (target.Series.Count > 0)
            {
                metaList = new List<BaseFormula>();

                ChartLineInfo cli = ChartLineInfo.Empty;
                BaseFormula bf = null;

                foreach (Series s in target.Series)
                {
                    if (s.Tag != null)
                    {
                        cli = (ChartLineInfo)s.Tag;
                        // Replaces only the local copy; GetPropertyFromSeries still reads malines
                        // and isHide from the Tag stored on the series.
                        cli.lp = this.GetLineProperty(s.Name);
                        bf = cli.ico.GetFormula(cli.lp.unit, cli.lp.name);
                        bf.XmlDataProperty = GetPropertyFromSeries(s);
                        metaList.Add(bf);
                    }
                }
            }
            return metaList;
        }

        /// <summary>
        /// Gives codes 1 to 7 for the listed types; every other type yields -1, and
        /// GetPropertyFromSeries then leaves out the chart-type element.
        /// </summary>
        public static int GetChartTypeXmlValue(SeriesChartType sct)
        {
            int value = -1;
            switch (sct)
            {
                case SeriesChartType.Line:
                    value = 1;
                    break;
                case SeriesChartType.StackedArea:
                    value = 2;
                    break;
                case SeriesChartType.Point:
                    value = 3;
                    break;
                case SeriesChartType.Column:
                    value = 4;
                    break;
                case SeriesChartType.Pie:
                    value = 5;
                    break;
                case SeriesChartType.StackedColumn:
                    value = 6;
                    break;
                case SeriesChartType.Area:
                    value = 7;
                    break;
                case SeriesChartType.StackedColumn100:
                    break;
                case SeriesChartType.SplineArea:
                    break;
                case SeriesChartType.StackedArea100:
                    break;
                default:
                    break;
            }
            return value;
        }

        /// <summary>
        /// Appends nodeValue as a text child created by xmlDoc and returns true; if any argument is
        /// null, nothing changes and it returns false.
        /// </summary>
        public static bool SetElementValue(ref XmlElement xmlElem, string nodeValue, XmlDocument xmlDoc)
        {
            bool flag = false;
            if (xmlElem != null && nodeValue != null && xmlDoc != null)
            {
                XmlNode xnode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
                xnode.Value = nodeValue;
                xmlElem.AppendChild(xnode);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Serialises the series' settings into a DataPropertyForm root. The root holds an optional
        /// GraphLineOptionType code, then FormatOptions with Color (named colours by name, others
        /// as hex), LineWidth, Axes (Left or Right, omitted for other axis types) and an optional
        /// IsHide attribute. Last comes ComputOptions with an optional MALines attribute.
        /// </summary>
        public static string GetPropertyFromSeries(Series ln)
        {
            string xml = string.Empty;
            if (ln != null)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    XmlElement rootElem = doc.CreateElement("DataPropertyForm");
                    XmlElement chartTypeElem = doc.CreateElement("GraphLineOptionType");
                    XmlElement chartPropertyElem = doc.CreateElement("FormatOptions");
                    XmlElement colElem = doc.CreateElement("Color");
                    XmlElement bwElem = doc.CreateElement("LineWidth");
                    XmlElement yTypeElem = doc.CreateElement("Axes");
                    XmlElement computOption = doc.CreateElement("ComputOptions");

                    int chartType = NorronorChartObject.GetChartTypeXmlValue(ln.ChartType);
                    if (chartType != -1 && NorronorChartObject.SetElementValue(ref chartTypeElem, chartType.ToString(), doc))
                    {
                        rootElem.AppendChild(chartTypeElem);
                    }
                    if (NorronorChartObject.SetElementValue(ref colElem, ColorTranslator.ToHtml(ln.Color), doc))
                    {
                        chartPropertyElem.AppendChild(colElem);
                    }
                    if (NorronorChartObject.SetElementValue(ref bwElem, ln.BorderWidth.ToString(), doc))
                    {
                        chartPropertyElem.AppendChild(bwElem);
                    }
                    switch (ln.YAxisType)
                    {
                        case AxisType.Primary:
                            if (NorronorChartObject.SetElementValue(ref yTypeElem, "Left", doc))
                            {
                                chartPropertyElem.AppendChild(yTypeElem);
                            }
                            break;
                        case AxisType.Secondary:
                            if (NorronorChartObject.SetElementValue(ref yTypeElem, "Right", doc))
                            {
                                chartPropertyElem.AppendChild(yTypeElem);
                            }
                            break;
                    }

                    // The Tag must hold a ChartLineInfo; unboxing a null Tag throws an exception
                    // that is not caught, because only XmlException is handled.
                    ChartLineInfo cli = (ChartLineInfo)ln.Tag;

                    if (!string.IsNullOrEmpty(cli.lp.malines))
                    {
                        XmlAttribute maelem = doc.CreateAttribute("MALines");
                        maelem.Value = cli.lp.malines;
                        computOption.SetAttributeNode(maelem);
                    }

                    if (!string.IsNullOrEmpty(cli.lp.isHide))
                    {
                        XmlAttribute isHideElem = doc.CreateAttribute("IsHide");
                        isHideElem.Value = cli.lp.isHide;
                        chartPropertyElem.SetAttributeNode(isHideElem);
                    }

                    rootElem.AppendChild(chartPropertyElem);
                    rootElem.AppendChild(computOption);
                    doc.AppendChild(rootElem);

                    xml = doc.OuterXml;
                }
                catch (XmlException)
                {
                }
            }
            // Empty when ln is null or when an XmlException occurred while building.
            return xml;
        }
        #endregion

        #region Chart的图例排布方式
        /// <summary>
        /// 更新Chart中图例的排布
        /// </summary>
        /// <param name="target"></param>
        /// <param name="lineDock"></param>
        /// <returns></returns>
        public Chart SetLineDocking(Chart target, string lineDock)
        {
            // Changes the legends of this object's own chart, not the chart passed in, and returns
            // the argument unchanged. Each recognised keyword sets the docking side, whether the
            // legend sits inside the chart area, and the table style (tall for side positions,
            // wide at the bottom). Any other string changes nothing.
            switch (lineDock)
            {
                case "左侧内部":
                    foreach (Legend l in this.target.Legends)
                    {
                        l.Docking = Docking.Left;
                        l.IsDockedInsideChartArea = true;
                        l.TableStyle = LegendTableStyle.Tall;
                    }
                    break;
                case "右侧外部":
                    foreach (Legend l in this.target.Legends)
                    {
                        l.Docking = Docking.Right;
                        l.IsDockedInsideChartArea = false;
                        l.TableStyle = LegendTableStyle.Tall;
                    }
                    break;
                case "右侧内部":
                    foreach (Legend l in this.target.Legends)
                    {
                        l.Docking = Docking.Right;
                        l.IsDockedInsideChartArea = true;
                        l.TableStyle = LegendTableStyle.Tall;
                    }
                    break;
                case "左侧外部":
                    foreach (Legend l in this.target.Legends)
                    {
                        l.Docking = Docking.Left;
                        l.IsDockedInsideChartArea = false;
                        l.TableStyle = LegendTableStyle.Tall;
                    }
                    break;
                case "底部":
                    foreach (Legend l in this.target.Legends)
                    {
                        l.Docking = Docking.Bottom;
                        l.IsDockedInsideChartArea = false;
                        l.TableStyle = LegendTableStyle.Wide;
                    }
                    break;
                default:
                    break;
            }
            return target;
        }
        #endregion

        #region 设置水印效果
        /// <summary>
        /// 设置水印效果
        /// </summary>
        private void SetWatermark()
        {
            // Applies only when the user setting is on and the image file exists; the image is
            // drawn unscaled behind the transparent chart area.
            if (UserSettings.hasWatermark && System.IO.File.Exists(RemoteUser.WatermarkImageURL))
            {
                target.BackImage = RemoteUser.WatermarkImageURL;
                target.BackImageWrapMode = ChartImageWrapMode.Unscaled;
                target.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            }
        }
        #endregion
    }
}
