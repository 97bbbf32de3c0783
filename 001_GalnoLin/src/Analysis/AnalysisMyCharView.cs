/*
 * Shows the saved charts in a grid and offers search, preview, export and delete on each of them.
 * LoadIntoMyChartViews runs on Load and on every search: it filters myChartInforamtionCollection
 * by the search box text, puts each chart at row i / ColumnCount and column i % ColumnCount of
 * tableLayoutPanel1, and calls RelayoutSize to size the rows and show placeholders on charts
 * without series. ResetChart attaches the hover, click and double-click handlers and the shared
 * context menu to every chart placed in the grid. Exports draw the chart to a temp bitmap with its
 * second title blanked, stamp a source caption, then write the result to a file, an Excel sheet or
 * the clipboard. Set ColumnCount and ItemHeight before the form loads, because the row count
 * divides by ColumnCount and the row heights come from ItemHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using GalnoLin.Analysis.Formula;
using System.Xml;
using System.Data.SQLite;
using System.Linq;
using System.Drawing.Imaging;

namespace GalnoLin.Analysis
{
    public partial class AnalysisMyCharView : Form
    {
        /// <summary>
        /// Backing store for Width. RelayoutSize sizes the panels from this.Size.Width, not from
        /// this value.
        /// </summary>
        protected int iWidth;
        /// <summary>
        /// Height of every grid row in pixels. It starts at zero, so rows collapse to zero height
        /// until a caller sets ItemHeight.
        /// </summary>
        protected int iItemHeight;
        /// <summary>
        /// Called with a chart's first title text when that chart has no series and is clicked,
        /// either on the chart or on its placeholder image. The owner supplies it to reload that
        /// chart.
        /// </summary>
        public ReSetChart reSetChart;
        /// <summary>
        /// 存储从本地数据库读取的数据
        /// </summary>
        public Dictionary<string, AnalysisToolView.ChartInformation> myChartInforamtionCollection = new Dictionary<string, AnalysisToolView.ChartInformation>();

        /// <summary>
        /// Receives the first title text of the chart to reload.
        /// </summary>
        public delegate void ReSetChart(string chart_name);

        public AnalysisMyCharView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer creates two columns, so this reads 2 until a caller changes it.
        /// </summary>
        public int ColumnCount
        {
            get { return tableLayoutPanel1.ColumnCount; }
            set
            {
                // The column styles are rebuilt so every column gets an equal percent share, for
                // example 4 columns at 25 percent each.
                tableLayoutPanel1.ColumnCount = value;
                tableLayoutPanel1.ColumnStyles.Clear();
                for (int i = 0; i < value; i++)
                {
                    tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, (float)(100 / tableLayoutPanel1.ColumnCount)));
                }
            }
        }

       

        public int Width
        {
            get { return iWidth; }
            set { iWidth = value; }
        }

        public int ItemHeight
        {
            get { return iItemHeight; }
            set { iItemHeight = value; }
        }

        //TableLayoutPanel私有
        public void RelayoutSize()
        {
            Size formSize = this.Size;
            // One absolute row style is added per row at ItemHeight. RowCount itself is set
            // earlier by LoadIntoMyChartViews.
            tableLayoutPanel1.RowStyles.Clear();
            for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, (float)ItemHeight));
            }
            // For example, 3 rows at 300 pixels make the chart grid 900 high. The outer panel adds
            // 30 for its fixed search header row.
            int tableLayoutPanelHeight = tableLayoutPanel1.RowCount * iItemHeight;
            tableLayoutPanel1.Size = new Size(this.Size.Width - 20, tableLayoutPanelHeight);
            this.tableLayoutPanel3.Size = new Size(this.Size.Width - 20, tableLayoutPanelHeight + 30);
            // A chart with series loses any PictureBox placeholder, while a chart without series
            // gets one through SetEmptyChart.
            foreach (var item in tableLayoutPanel1.Controls)
            {
                if (item is Chart)
                {
                    Chart myChart = item as Chart;
                    if (myChart.Series.Count > 0)
                    {
                        // The loop walks backwards so that removing a child does not shift the
                        // indexes still to be visited.
                        for (int i = myChart.Controls.Count - 1; i >= 0; i--)
                        {
                            if (myChart.Controls[i].GetType().Equals(typeof(PictureBox)))
                            {
                                myChart.Controls.Remove(myChart.Controls[i]);
                            }
                        }
                    }
                    else
                    {
                        this.SetEmptyChart(myChart);
                    }
                }
            }
        }



        public void LoadIntoMyChartViews(object sender, EventArgs e)
        {
            // An empty search shows every chart. Otherwise a chart matches when its first or
            // second title contains the text, using case-sensitive string.Contains.
            var chartSet = myChartInforamtionCollection.Values.AsEnumerable().Where(d => {
                if (string.IsNullOrEmpty(searchText))
                {
                    return true;
                }
                else if (d.XMLchart.Titles.Count > 0 && d.XMLchart.Titles[0].Text.Contains(searchText))
                {
                    return true;
                }
                else if (d.XMLchart.Titles.Count > 1 && d.XMLchart.Titles[1].Text.Contains(searchText))
                {
                    return true;
                }
                return false;
            }).Select(d=>d.XMLchart);

            // Clear only detaches the controls. The same Chart objects stay in the dictionary and
            // are added again on the next load.
            this.tableLayoutPanel1.Controls.Clear();
            // chartSet is a deferred query, so Count() and each ElementAt(i) below run the filter
            // again from the start.
            int maxChartCount = chartSet.Count();
            // This is a ceiling division: 5 charts in 2 columns give 5/2 = 2 rows plus 1 for the
            // remainder, so 3 rows. No charts give 0 rows.
            this.tableLayoutPanel1.RowCount = maxChartCount / ColumnCount + (maxChartCount % ColumnCount > 0 ? 1 : 0);
            int count_i = 0, count_j = 0;
            Chart chart = null;
            for (int i = 0; i < maxChartCount; i++)
            {
                // For example, i = 3 with 2 columns lands in row 1, column 1.
                count_i = i / ColumnCount;
                count_j = i % ColumnCount;
                chart = chartSet.ElementAt(i);
                // Each chart needs at least one title. RelayoutSingleChart later finds the control
                // by this name, using the dictionary key it is given.
                chart.Name = chart.Titles[0].Text;
                tableLayoutPanel1.Controls.Add(chart, count_j, count_i);
                chart.Dock = DockStyle.Fill;
                // Handlers and the context menu are attached again on every load, because the
                // charts are reused.
                ResetChart(chart);
            }
            // This runs after every chart has been added, so the placeholder check sees the final
            // grid width and row count.
            RelayoutSize();
        }

        /// <summary>
        /// Each handler is removed before it is added, so a chart placed again on a later load
        /// still has exactly one copy of each handler.
        /// </summary>
        private void ResetChart(Chart chart)
        {
            chart.MouseMove -= new MouseEventHandler(Chart_MouseMove);
            chart.MouseMove += new MouseEventHandler(Chart_MouseMove);
            chart.MouseLeave -= new EventHandler(Chart_MouseLeave);
            chart.MouseLeave += new EventHandler(Chart_MouseLeave);
            // ClearEvent removes every MouseDoubleClick handler on the chart, including ones
            // attached outside this form, before the local one is added.
            ClearEvent(chart, "MouseDoubleClick");
            chart.MouseDoubleClick += new MouseEventHandler(ChartItem_MouseDoubleClick);
            chart.MouseClick -= new MouseEventHandler(AnalysisMyCharView_MouseClick);
            chart.MouseClick += new MouseEventHandler(AnalysisMyCharView_MouseClick);

            // All charts share the one context menu. Its handlers find the clicked chart through
            // SourceControl.
            chart.ContextMenuStrip = this.contextMenuStrip1;
            // SetWatermark changes this chart in place and returns the same instance.
            chart = SetWatermark(chart);
        }

        /// <summary>
        /// A watermark is drawn only when the user setting is on and the image file exists locally.
        /// Otherwise any background image is cleared and the background is set to white.
        /// </summary>
        public static Chart SetWatermark(Chart chart)
        {
            //水印开关开启且本地存在水印图像
            if (GalnoLin.entity.UserSettings.hasWatermark && File.Exists(GalnoLin.entity.RemoteUser.WatermarkImageURL))
            {
                // The path is used unscaled, so the watermark keeps its pixel size whatever the
                // chart's size.
                chart.BackImage = GalnoLin.entity.RemoteUser.WatermarkImageURL;
                chart.BackImageWrapMode = ChartImageWrapMode.Unscaled;
                chart.BackgroundImageLayout = ImageLayout.None;
            }
            else
            {
                chart.BackImage = "";
                chart.BackColor = Color.White;
            }
            return chart;
        }

        /// <summary>
        /// Shows a centred status image on a chart that has no series. Clicking the image requests
        /// a reload through reSetChart.
        /// </summary>
        private void SetEmptyChart(Chart chart)
        {
            chart.SuspendLayout();
            // Any earlier placeholder is removed by name first, so repeated calls leave only one.
            chart.Controls.RemoveByKey("chartpicture");
            PictureBox chartpb = new PictureBox();
            chartpb.Name = "chartpicture";
            // A non-null Tag shows the load-failed image. A null Tag shows the loading image.
            if (chart.Tag != null)
            {
                chartpb.Image = Properties.Resources.加载失败点击刷新;
            }
            else
            {
                chartpb.Image = Properties.Resources.加载中请稍后;
            }

            chartpb.Size = new Size(134, 91);
            // The image is centred in one grid cell: with a 400-pixel grid, 2 columns and
            // ItemHeight 300, the cell is 200 by 300, so the 134 by 91 image sits at (33, 104).
            Size single_size = new Size(tableLayoutPanel1.Width / tableLayoutPanel1.ColumnCount, ItemHeight);
            chartpb.Location = new Point((single_size.Width - chartpb.Width) / 2, (single_size.Height - chartpb.Height) / 2);
            chart.Controls.Add(chartpb);
            chartpb.BringToFront();
            ClearEvent(chartpb, "Click");
            // The handler reads the chart from the image's Parent at click time, so a placeholder
            // that has been detached does nothing.
            chartpb.Click += new EventHandler(delegate(object sender_3, EventArgs e_3)
            {
                if (chartpb.Parent != null)
                {
                    Chart chartparent = (Chart)chartpb.Parent;
                    // Only charts whose first title is docked at the top ask for a reload.
                    if (chartparent.Titles[0].Docking == Docking.Top)
                    {
                        reSetChart(chartparent.Titles[0].Text);
                    }
                }
            });
            // This closes the SuspendLayout above, then applies layout once for the added image.
            chart.ResumeLayout(false);
            chart.PerformLayout();
        }

        /// <summary>
        /// Swaps a rebuilt chart object into the grid at the position of the control with the same
        /// name, then reattaches its handlers and placeholder state.
        /// </summary>
        public void RelayoutSingleChart(string chartName)
        {
            // Dictionary keys are unique, so this selects at most one chart.
            var chartSet = myChartInforamtionCollection.Where(f => f.Key == chartName).Select(f => f.Value.XMLchart);

            if (chartSet.Count() > 0)
            {
                var chart = chartSet.First();
                // The index is -1 when the chart is not in the grid, for example when a search
                // filtered it out. Nothing is replaced in that case.
                int index = tableLayoutPanel1.Controls.IndexOfKey(chartName);
                if (index >= 0)
                {
                    tableLayoutPanel1.SuspendLayout();
                    // The old control is removed and the new one added at the end. SetChildIndex
                    // then moves it back to the old position in the control collection.
                    tableLayoutPanel1.Controls.RemoveByKey(chartName);
                    tableLayoutPanel1.Controls.Add(chart);
                    tableLayoutPanel1.Controls.SetChildIndex(chart, index);
                    chart.Dock = DockStyle.Fill;
                    ResetChart(chart);
                    // Same rule as RelayoutSize: drop placeholders when the chart has series,
                    // otherwise add one.
                    if (chart.Series.Count > 0)
                    {
                        for (int i = chart.Controls.Count - 1; i >= 0; i--)
                        {
                            if (chart.Controls[i].GetType().Equals(typeof(PictureBox)))
                            {
                                chart.Controls.Remove(chart.Controls[i]);
                            }
                        }
                    }
                    else
                    {
                        this.SetEmptyChart(chart);
                    }
                    tableLayoutPanel1.ResumeLayout(false);
                    tableLayoutPanel1.PerformLayout();
                }
            }
        }

        #region 鼠标事件

        /// <summary>
        /// Any mouse movement over a chart gives it a light grey background. MouseLeave turns it
        /// back to white.
        /// </summary>
        void Chart_MouseMove(object sender, MouseEventArgs e)
        {
            Chart chart = (Chart)sender;
            chart.BackColor = Color.FromArgb(250, 250, 250);
        }

        void Chart_MouseLeave(object sender, EventArgs e)
        {
            Chart chart = (Chart)sender;
            chart.BackColor = Color.White;
        }


        #endregion

        #region 图表的双击事件

        /// <summary>
        /// Opens the chart editor, loaded from the chart's Tag object: dates, formulas, title, axis
        /// units, legend position, auto-update flag and any saved annotation.
        /// </summary>
        protected void ChartItem_MouseDoubleClick(object sender, EventArgs e)
        {
            Chart chart = (Chart)sender;
            AnalysisChart analysischart = AnalysisChart.GetInstance();
            try
            {
                // Charts without series are ignored here. Their single click asks for a reload
                // instead.
                if (chart.Series.Count > 0)
                {
                    NorronorChartObject norronorChartobj = ((NorronorChartObject)chart.Tag);
                    // The dates are stored as eight-digit year-month-day text. A value in any
                    // other form throws, and the general catch below reports it.
                    DateTime a = DateTime.ParseExact(norronorChartobj.BeginTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    List<BaseFormula> bf_list = norronorChartobj.GetFormulaObject();

                    analysischart.CurMode = MyChartForm.ChartMode.Normal;
                    analysischart.ChartForm.BeginTime = a;
                    // An empty EndTime leaves the editor's current EndTime unchanged.
                    if (!string.IsNullOrEmpty(norronorChartobj.EndTime))
                    {
                        DateTime b = DateTime.ParseExact(norronorChartobj.EndTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        analysischart.ChartForm.EndTime = b;
                    }
                    // Each formula of the saved chart is added to the editor as its own item,
                    // labelled with a fixed source string.
                    foreach (var item in bf_list)
                    {
                        analysischart.OnInsertItem(this, new MyChart.CustomEventArgs<AnalysisTabCard.FORMULA_INFO>()
                        {
                            EventParameter = new AnalysisTabCard.FORMULA_INFO()
                            {
                                formula = item,
                                Name = item.FormulaName,
                                Unit = item.DataUnit,
                                Source = "示例"
                            }
                        });
                    }
                    analysischart.ChartForm.ChartName = norronorChartobj.GetTitle();
                    analysischart.ChartForm.LeftAxisUnit = norronorChartobj.GetUnitText(System.Windows.Forms.DataVisualization.Charting.AxisType.Primary);
                    analysischart.ChartForm.RightAxisUnit = norronorChartobj.GetUnitText(System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary);
                    if (!string.IsNullOrEmpty(norronorChartobj.LineDock))
                    {
                        analysischart.ChartForm.LegendLocation = norronorChartobj.LineDock;
                    }
                    analysischart.ChartForm.AutomaticallyUpdateMyChatData = norronorChartobj.AutomaticallyUpdateMyChatData;
                    // The annotation is found by the chart name just given to the editor, which is
                    // the title taken from the Tag object.
                    XmlElement xeAnnotane = SelectAnnotationFromXml(analysischart.ChartForm.ChartName);
                    if (xeAnnotane != null)
                    {
                        analysischart.ChartForm.NorronorChart = MyChartForm.ReadAnnotationFromXml(xeAnnotane, analysischart.ChartForm.NorronorChart, true);
                    }
                    // The editor opens as a modal dialog, so this handler returns only after it
                    // closes.
                    analysischart.ShowDialog();
                }
            }
            catch (GalnoLin.Common.NoPermissionException)
            {
                // A permission failure thrown by any step above ends here, with its own message.
                MessageBox.Show("无权限的数据项！\n如需帮助，请联系右上角的客服人员。");
            }
            catch (Exception)
            {
                MessageBox.Show("打开该图表过程中发生异常，请重新打开！", "消息提示");
                // After any other failure the editor's partly loaded state is cleared, so the next
                // open starts empty.
                analysischart.ChartForm.ClearAll();
            }
        }

        /// <summary>
        /// Reads Data/MyChartData.xml under the startup folder on every call. It returns the first
        /// Annotation under the first Info element whose Title attribute matches and that has one,
        /// or null. A missing file throws to the caller.
        /// </summary>
        protected XmlElement SelectAnnotationFromXml(string titlename)
        {
            string curPath = Application.StartupPath;
            curPath = Path.Combine(curPath, "Data", "MyChartData.xml");
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(curPath);
            foreach (XmlNode info in xmlDoc.SelectNodes("//Info"))
            {
                XmlElement infoElement = info as XmlElement;
                if (infoElement != null && infoElement.GetAttribute("Title") == titlename)
                {
                    XmlElement xe = (XmlElement)infoElement.SelectSingleNode(".//Annotation");
                    if (xe != null)
                    {
                        return xe;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 清理指定控件事件
        /// </summary>
        /// <param name="pControl">控件</param>
        /// <param name="pEventName">事件名</param>
        private void ClearEvent(Control pControl, string pEventName)
        {
            // A null control or an empty event name leaves everything unchanged.
            if (pControl == null)
            { return; }
            if (string.IsNullOrEmpty(pEventName))
            { return; }
            // Control keeps its handlers in a private EventHandlerList. Each list entry is keyed
            // by a static non-public field named "Event" plus the event name, for example
            // EventMouseDoubleClick (Mono names it the event name plus "Event").
            BindingFlags styleFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;           //初始化字段信息的枚举 反射的枚举类型
            BindingFlags eventFlag = BindingFlags.Static | BindingFlags.NonPublic;
            Type type = typeof(Control);
            // Events is a protected property of Control, so it can only be read through reflection
            // with non-public binding flags.
            PropertyInfo propertyInfo = type.GetProperty("Events", styleFlags);                 //调用Controls的Events属性
            EventHandlerList eventHandlerList = (EventHandlerList)propertyInfo.GetValue(pControl, null);   //使用此特定绑定约束，搜索的成员列表为 Control下的  Events属性
            FieldInfo fieldinfo = typeof(Control).GetField("Event" + pEventName, eventFlag) ?? typeof(Control).GetField(pEventName + "Event", eventFlag);   //调用Controls下的对应私有字段
            object eventKey = fieldinfo.GetValue(pControl);                         //获取该控件的事件值
            Delegate eventHandler = eventHandlerList[eventKey];                     //获取对应控件的委托实例           
            if (eventHandler == null)       //没有找到返回
            { return; }
            var eventInfo = type.GetEvent(pEventName);
            Delegate[] ds = eventHandler.GetInvocationList();                       //返回此委托实例的调用列表。
            foreach (Delegate d in ds)                                              //为什么要循环 因为可能不止一个事件
            { eventInfo.RemoveEventHandler(pControl, d); }                          //事件移除
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnalysisMyCharView_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click marks the chart as selected. If the chart has no series and its first
            // title is docked at the top, it also asks for a reload.
            Chart clickchart = (Chart)sender;
            if (e.Button == MouseButtons.Left)
            {
                SelectClickChart(clickchart);
                if (clickchart.Series.Count == 0)
                {
                    if (clickchart.Titles[0].Docking == Docking.Top)
                    {
                        reSetChart(clickchart.Titles[0].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the chart from the XML file and the dictionary and
        /// rebuilds the grid.
        /// </summary>
        protected void ChartItem_DeleteMyChartData(object sender, EventArgs e)
        {
            Chart chart = (Chart)sender;
            // The dictionary key is found by reference equality with the chart object that raised
            // the event.
            var chartset = myChartInforamtionCollection.Where(d => d.Value.XMLchart == chart).Select(d=>d.Key);

            string chartname = chartset.First();
            MessageBoxButtons messButton = MessageBoxButtons.OKCancel;
            DialogResult dr = MessageBox.Show("确定删除图表名称为：" + chartname + " 的图表么？", "删除图表", messButton);
            if (dr == DialogResult.OK)//如果点击“确定”按钮
            {
                DeleteXml(chartname);
                // The grid is rebuilt from the dictionary, which DeleteXml has just changed.
                LoadIntoMyChartViews(this, new EventArgs());
            }
            else//如果点击“取消”按钮
            {
                return;
            }
        }

        /// <summary>
        /// Removes every child of the ChartData root whose Title equals the name, saves the file,
        /// then drops the dictionary entry. A missing file changes nothing, and an XmlException
        /// leaves the dictionary unchanged.
        /// </summary>
        public void DeleteXml(string mychartdataname)
        {
            string curPath = Application.ExecutablePath;
            curPath = Path.GetDirectoryName(curPath);
            curPath = Path.Combine(curPath, "Data", "MyChartData.xml");
            if (File.Exists(curPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(curPath);
                    XmlElement rootElem = doc.DocumentElement;
                    // The file is changed only when its root element is ChartData. Otherwise
                    // nothing is saved, but the dictionary entry is still removed.
                    if (rootElem.Name.Equals("ChartData"))
                    {
                        foreach (XmlNode xn in rootElem.ChildNodes)
                        {
                            XmlElement xe = (XmlElement)xn;
                            if (xe.GetAttribute("Title") == mychartdataname)
                            {
                                xe.ParentNode.RemoveChild(xe);
                            }
                        }
                        doc.Save(curPath);
                    }
                    this.myChartInforamtionCollection.Remove(mychartdataname);
                }
                catch (XmlException) { }
            }
        }

        /// <summary>
        /// 导出图片
        /// </summary>
        /// <param name="sender"></param>
        public static void SaveChartToPicture(object sender, EventArgs e)
        {
            // Renders the chart without its second title and selection border, stamps a source
            // caption near the bottom right, and writes the image to the path the user picks.
            Chart chart = (Chart)sender;
            SaveFileDialog myFileDialog = new SaveFileDialog();

            myFileDialog.FileName = "NorronorImage";
            myFileDialog.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png";
            myFileDialog.RestoreDirectory = true;
            if (myFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The format follows the file's ending and falls back to Bmp. The temp file keeps
                // its .bmp name whichever format is chosen.
                ChartImageFormat format = ChartImageFormat.Bmp;
                if (myFileDialog.FileName.EndsWith("bmp")) format = ChartImageFormat.Bmp;
                else if (myFileDialog.FileName.EndsWith("jpg")) format = ChartImageFormat.Jpeg;
                else if (myFileDialog.FileName.EndsWith("png")) format = ChartImageFormat.Png;
                string curPath = Path.GetTempPath();
                string strPath = Path.Combine(curPath, "NorronorImage.bmp");
                string btnText = string.Empty;
                // The second title is blanked to a space while the image is drawn, then restored.
                // An empty original comes back as a space.
                if (chart.Titles.Count > 1)
                {
                    btnText = chart.Titles[1].Text;
                    chart.Titles[1].Text = " ";
                }
                // The border is hidden while the image is drawn, then restored to the solid blue
                // style that SelectClickChart uses for the selected chart.
                chart.BorderlineDashStyle = ChartDashStyle.NotSet;
                chart.SaveImage(strPath, format);
                if (chart.Titles.Count > 1) chart.Titles[1].Text = string.IsNullOrEmpty(btnText) ? " " : btnText;
                chart.BorderlineDashStyle = ChartDashStyle.Solid;
                chart.BorderlineWidth = 2;
                chart.BorderlineColor = Color.FromArgb(122, 157, 207);
                // Read with ReadWrite sharing, so the temp file stays open to other readers and
                // writers while the bitmap uses it.
                FileStream file = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Bitmap originalImage = new Bitmap(file);
                Graphics g = Graphics.FromImage(originalImage);
                string text = "来源：示例农业数据库";
                // The caption uses the second title's font when there is one, otherwise the first
                // title's font.
                Font font = chart.Titles[chart.Titles.Count > 1 ? 1 : 0].Font;
                SolidBrush solidBrush = new SolidBrush(Color.Black);
                // The caption sits 25 pixels above the bottom and starts width*6/100 + 145 pixels
                // from the right edge. An image 400 wide starts it at x = 400 - (24 + 145) = 231.
                PointF point = new PointF(originalImage.Width - (originalImage.Width * 6 / 100 + 130 + 15), originalImage.Height - 25);
                g.DrawString(text, font, solidBrush, point);
                originalImage.Save(myFileDialog.FileName);
                MessageBox.Show("保存成功！");
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 导出到Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void SaveChartToExcel(object sender, EventArgs e)
        {
            // Draws the same captioned image as the picture export, then opens a new Excel
            // workbook with the image placed on its first sheet.
            Chart chart = (Chart)sender;

            var btnText = string.Empty;
            if (chart.Titles.Count > 1)
            {
                btnText = chart.Titles[1].Text;
                chart.Titles[1].Text = " ";
            }
            var curPath = Path.GetTempPath();
            var strPath = Path.Combine(curPath, "NorronorImage.bmp");
            chart.BorderlineDashStyle = ChartDashStyle.NotSet;
            chart.SaveImage(strPath, ChartImageFormat.Bmp);
            if (chart.Titles.Count > 1) chart.Titles[1].Text = string.IsNullOrEmpty(btnText) ? " " : btnText;
            chart.BorderlineDashStyle = ChartDashStyle.Solid;
            chart.BorderlineWidth = 2;
            chart.BorderlineColor = Color.FromArgb(122, 157, 207);
            // The bytes are copied into memory so the bitmap does not hold the temp file, and the
            // stamped image can be saved back over it below.
            MemoryStream file = new MemoryStream(File.ReadAllBytes(strPath));
            Bitmap originalImage = new Bitmap(file);
            Graphics g = Graphics.FromImage(originalImage);
            string text = "来源：示例农业数据库";
            Font font = chart.Titles[chart.Titles.Count > 1 ? 1 : 0].Font;
            SolidBrush solidBrush = new SolidBrush(Color.Black);
            PointF point = new PointF(originalImage.Width - (originalImage.Width * 6 / 100 + 130 + 15), originalImage.Height - 25);
            g.DrawString(text, font, solidBrush, point);
            originalImage.Save(strPath);

            Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.Application();
            if (application == null) { return; }
            // The Excel calls run under en-US, and the thread's original culture is restored after
            // the picture is inserted.
            System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            Microsoft.Office.Interop.Excel.Workbooks workBooks = application.Workbooks;
            // The workbook is created from the single-worksheet template, and its first sheet
            // receives the image.
            Microsoft.Office.Interop.Excel.Workbook workbook = workBooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets.get__Default(1);//得到Workbook的指定sheet


            // The picture is embedded rather than linked and placed at (1, 1). Width and height of
            // -1 keep the image's own size.
            worksheet.Shapes.AddPicture(strPath, Microsoft.Office.Core.MsoTriState.msoFalse,
              Microsoft.Office.Core.MsoTriState.msoCTrue, 1, 1, -1, -1);
            // Excel is shown to the user, who takes over the workbook from here.
            application.Visible = true;
            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
            originalImage.Dispose();
        }

        /// <summary>
        /// 复制到剪切板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void SaveChartToClipboard(object sender, EventArgs e)
        {
            // Builds the same captioned image as the other exports but puts it on the clipboard.
            // It uses its own temp file name, so it does not share a file with the other two
            // exports.
            Chart chart = (Chart)sender;

            var btnText = string.Empty;
            if (chart.Titles.Count > 1)
            {
                btnText = chart.Titles[1].Text;
                chart.Titles[1].Text = " ";
            }
            var curPath = Path.GetTempPath();
            var strPath = Path.Combine(curPath, "NorronorClipboardImage.bmp");
            chart.BorderlineDashStyle = ChartDashStyle.NotSet;
            chart.SaveImage(strPath, ChartImageFormat.Bmp);
            if (chart.Titles.Count > 1) chart.Titles[1].Text = string.IsNullOrEmpty(btnText) ? " " : btnText;
            chart.BorderlineDashStyle = ChartDashStyle.Solid;
            chart.BorderlineWidth = 2;
            chart.BorderlineColor = Color.FromArgb(122, 157, 207);
            FileStream file = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Bitmap originalImage = new Bitmap(file);
            Graphics g = Graphics.FromImage(originalImage);
            string text = "来源：示例农业数据库";
            Font font = chart.Titles[chart.Titles.Count > 1 ? 1 : 0].Font;
            SolidBrush solidBrush = new SolidBrush(Color.Black);
            PointF point = new PointF(originalImage.Width - (originalImage.Width * 6 / 100 + 130 + 15), originalImage.Height - 25);
            g.DrawString(text, font, solidBrush, point);
            // SetDataObject without the copy flag does not keep the data after the application
            // exits.
            Clipboard.SetDataObject(originalImage);
        }

        /// <summary>
        /// The box is read live, so each load filters by whatever text is in it at that moment.
        /// </summary>
        private string searchText
        {
            get 
            {
                return this.textBox1.Text;
            }
        }

       /// <summary>
       /// A search is a full reload of the grid with the current text.
       /// </summary>
       public void button1_Click(object sender, EventArgs e)
        {
            this.LoadIntoMyChartViews(sender, e);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box searches just like the button.
            if (e.KeyCode == Keys.Return)
            {
                button1_Click(sender, e);
            }
        }

        #endregion

        private void 查看详情ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           // SourceControl is the chart the menu was opened on. Each menu item sends that chart to
           // the same method used by double-click, export or delete.
           var menu = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Chart myChart = menu.SourceControl as Chart;
            this.ChartItem_MouseDoubleClick(myChart, new EventArgs());
        }

        private void 导出为图片ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Chart myChart = menu.SourceControl as Chart;
            SaveChartToPicture(myChart, new EventArgs());
        }

        private void 导出到ExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Chart myChart = menu.SourceControl as Chart;
            SaveChartToExcel(myChart, new EventArgs());
        }

        private void 导出到剪贴板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Chart myChart = menu.SourceControl as Chart;
            SaveChartToClipboard(myChart, new EventArgs());
        }

        private void 从我的图库删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            Chart myChart = menu.SourceControl as Chart;
            ChartItem_DeleteMyChartData(myChart, new EventArgs());
        }

        /// <summary>
        /// Clears the border style on every chart in the dictionary, shown or not, then gives the
        /// chosen chart the solid blue border.
        /// </summary>
        private void SelectClickChart(Chart obj)
        {
            foreach (var item in myChartInforamtionCollection.Values)
            {
                item.XMLchart.BorderlineDashStyle = ChartDashStyle.NotSet;
            }
            obj.BorderlineDashStyle = ChartDashStyle.Solid;
            obj.BorderlineWidth = 2;
            obj.BorderlineColor = Color.FromArgb(122, 157, 207);
        }

        /// <summary>
        /// Opening the menu with a right click also marks that chart as selected.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            var chart = (sender as ContextMenuStrip).SourceControl as Chart;
            this.SelectClickChart(chart);
        }
    }
}
