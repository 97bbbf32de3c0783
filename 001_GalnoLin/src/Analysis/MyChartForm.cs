/*
 * Hosts a chart in which every added series gets its own tab holding a DataPropertyForm, and that
 * form's events change the series' chart type, axis side, visibility, moving-average lines and
 * legend name. Each series' data lives in a DataTable of Chart_DataSet named after the series.
 * button3_Click rebinds every series to the rows between the two date pickers and raises
 * UpdateEvent. The zoom and pan buttons, the arrow keys and the "latest data" box all work by
 * moving the pickers and then calling button3_Click. Mouse handlers draw the cross-hair with its
 * axis readouts and stretch annotations for the tool named in PaintingAnnotationName; annotations
 * can be written to XML and read back. Image exports render through one temporary file, and
 * ClearAll returns every piece of state to its start value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using GalnoLin.Controls;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.IO;
using GalnoLin.entity;
using System.Xml;
using System.Collections;
using GalnoLin.Analysis.MyChart;
using GalnoLin.Data;


namespace GalnoLin.Analysis
{
    public partial class MyChartForm : UserControl
    {
        /// <summary>
        /// One Font instance is shared by both Y-axis titles and the chart title, so changing its
        /// fields would change all three at once.
        /// </summary>
        protected Font title_font = new Font("宋体", 12f);
        /// <summary>
        /// Backing field for Mode. Write through the Mode property so the save button and date
        /// panel follow the change. It starts as None, but the constructor never sets Mode, so
        /// those controls keep their designer state until Mode is first assigned or ClearAll sets
        /// Normal.
        /// </summary>
        protected ChartMode m_mode = ChartMode.None;
        /// <summary>
        /// Backing field for TimeType. The property setter lets the granularity only get finer
        /// (Year to Month to Day) unless it is reset to None.
        /// </summary>
        protected TimeUpdate time_type = TimeUpdate.None;
        /// <summary>
        /// Holds one DataTable per series, each named after the series. Column 0 is the X value and
        /// column 1 the Y value. Many handlers decide that the chart is time-based by checking that
        /// Tables[0].Columns[0] is a DateTime column.
        /// </summary>
        protected DataSet chart_dataset = new DataSet();
        /// <summary>
        /// 设置绘图线条的粗细
        /// </summary>
        protected int drawWidth = 2;
        /// <summary>
        /// When false, ResetChartArea hides the axis readout labels and OnMouseMove hides the
        /// cross-hair instead of drawing it.
        /// </summary>
        protected bool enableChartCrossLine = true;
        /// <summary>
        /// Extremes of the left-axis data, refilled by MaximumValueCalculation from every series on
        /// the primary axis. NaN means there is no data, and then every comparison against it is
        /// false, so the axis-setting handlers reject all non-empty input.
        /// </summary>
        protected double chartMaxYvalue = Double.NaN, chartMinYvalue = Double.NaN;
        /// <summary>
        /// Same as the left-axis extremes, but taken from series on the secondary (right) Y axis.
        /// </summary>
        protected double chartMaxY2value = Double.NaN, chartMinY2value = Double.NaN;
        /// <summary>
        /// 声明toolStrip抖动弹出窗体
        /// </summary>
        protected ToolStripDropDown toolStripDropDown = new ToolStripDropDown();
        /// <summary>
        /// Earliest and latest X values seen across tables, as OLE Automation dates (whole days).
        /// SetChartAreaXvalue only ever widens them. The zoom and pan code clamps the picker range
        /// to them.
        /// </summary>
        protected double chartMaxXvalue = Double.NaN, chartMinXvalue = Double.NaN;
        /// <summary>
        /// Name of the active drawing tool ("Line", "ArrowLine", "Rectangle", "Ellipse",
        /// "Horizontal", "Vertical", "Text", "Erase"), or "" when no tool is active. The same
        /// strings are stored as each annotation's Tag and become the XML element names, so they
        /// must stay in step with InstantiationAnnotation(string).
        /// </summary>
        protected string PaintingAnnotationName = "";

        /// <summary>
        /// True while the erase tool is active. Text labels created by AddLabelMenuEvent check it
        /// on click, and RemoveAnnotation runs only in the erase tool's path.
        /// </summary>
        protected bool isErase;
        /// <summary>
        /// Set once the text dialog returns OK. It lets the next PaintAnnotation call place the
        /// text annotation exactly once, after which it is cleared.
        /// </summary>
        protected bool isLableInsert;
        /// <summary>
        /// Mouse position inside a draggable label when the left button went down. Later moves are
        /// measured relative to it.
        /// </summary>
        protected Point movePoint;
        /// <summary>
        /// True only for the duration of button3_Click. It stops the tab-close handler from running
        /// ClearAll when the rebinding loop removes series.
        /// </summary>
        protected bool bUpdateTime;
        /// <summary>
        /// Pixel where the current annotation drag began. Line, rectangle and ellipse shapes are
        /// anchored here.
        /// </summary>
        protected Point point_start;
        /// <summary>
        /// Pixel of the latest mouse position during a drag. Horizontal and vertical lines follow
        /// this point alone.
        /// </summary>
        protected Point point_end;
        /// <summary>
        /// True between a mouse-down that created an annotation and the next left mouse-up. While
        /// it is set, OnMouseMove resizes the shape and chart1_AnnotationPositionChanging pins its
        /// position.
        /// </summary>
        protected bool IsPaintingAnnotation;
        /// <summary>
        /// The annotation currently being drawn. It is null when the active tool creates no shape,
        /// as with erase.
        /// </summary>
        protected Annotation SelectedAnnotation;

        /// <summary>
        /// Construction order matters here. InitializeComponent must run before any control is
        /// used. The chart title must exist before the handlers below read Titles[0]. The
        /// tool-strip hosts are inserted in a fixed order that decides their positions.
        /// </summary>
        public MyChartForm()//
        {
            InitializeComponent();

            // 设置图表轴的标题字体
            chart1.ChartAreas[0].AxisY.TitleFont = title_font;
            chart1.ChartAreas[0].AxisY2.TitleFont = title_font;
            chart1.ChartAreas[0].AxisX.Title = " ";

            // 初始化设置图表的标题
            if (chart1.Titles.Count < 1)
            {
                // Titles.Add returns the new Title, so its font is set in the same statement. All
                // later code addresses the title as Titles[0], so exactly this one title is relied
                // on.
                chart1.Titles.Add(textBox1.TitleText).Font = title_font;
            }
            else chart1.Titles[0].Text = textBox1.TitleText;
            // The chart title is kept invisible on screen, because textBox1 shows the name.
            // SetChartSavingImageProperties turns it black only while an image is being rendered.
            chart1.Titles[0].ForeColor = Color.White;
            //
            SetChartAxis();//
            // Keeps the chart title in step with textBox1. ChartName writes TitleText, so renaming
            // the chart through that property also lands here.
            textBox1.TitleTextChanged += (object sender, EventArgs e) =>
            {
                if (chart1.Titles.Count < 1)
                {
                    chart1.Titles.Add(textBox1.TitleText).Font = title_font;
                }
                else chart1.Titles[0].Text = textBox1.TitleText;
                chart1.Titles[0].ForeColor = Color.Transparent;
            };
            textBox3.TextChanged += (object sender, EventArgs e) =>
            {
                return;
            };
            // 设置默认的图例位置
            comboBox1.SelectedIndex = 0;
            // Runs when a series tab is closed. The tab's Name equals its series name (set in
            // InsertSeries), so that name is the key for the series, its DataTable and the
            // chartItemsClear notification. Auxiliary lines are removed through the
            // DataPropertyForm found among the page's controls.
            tabControl1.TabPageClose += (object sender_prop, EventArgs e) =>
            {
                // The handler receives the closing TabPage as its sender rather than the tab
                // control.
                TabPage tabPage = (TabPage)sender_prop;
                //移除线条
                chart1.Series.Remove(chart1.Series[tabPage.Name]);
                //移除数据列
                if (Chart_DataSet.Tables.Contains(tabPage.Name))
                {
                    Chart_DataSet.Tables.Remove(Chart_DataSet.Tables[tabPage.Name]);
                }
                //执行除去事件
                chartItemsClear(tabPage.Name, new EventArgs());
                //除去辅助线
                foreach (Control c in tabPage.Controls)
                {
                    DataPropertyForm dataProperty = c as DataPropertyForm;
                    if (dataProperty != null)
                    {
                        // The average, min, max and MA lines are removed whether or not each one
                        // is currently shown on the chart.
                        chart1.Series.Remove(dataProperty.AdditionalInfo.average);
                        chart1.Series.Remove(dataProperty.AdditionalInfo.min);
                        chart1.Series.Remove(dataProperty.AdditionalInfo.max);
                        for (int i = 0; i < dataProperty.AdditionalInfo.ma.Length; i++)
                        {
                            chart1.Series.Remove(dataProperty.AdditionalInfo.ma[i]);
                            // Clearing the slot drops the form's reference to the removed MA
                            // series. OnMaChanged would rebuild it from scratch if it were asked
                            // for again.
                            dataProperty.AdditionalInfo.ma[i] = null;
                        }
                    }
                }
                //除去标签页
                tabControl1.TabPages.Remove(tabPage);
                // Removing the last series resets the whole control, except during button3_Click,
                // which removes series on purpose while it rebinds.
                if (chart1.Series.Count == 0 && !this.bUpdateTime)
                {
                    this.ClearAll();
                }
            };
            // 初始化bricImageCombobox的数据
            SetNorronorImageCombobox();
            // 初始化toolStrip的绘图线条颜色色板
            SetNorronorDrawLineColor();
            // 初始化toolStrip的图表十字线颜色色板
            SetNorronorMyChartCrossLineColor();
            // 初始化toolStrip的图表坐标轴设置抖动窗体
            InsertNorronorChartAxisAttribute();
            // 清空图表坐标轴
            ClearAxisLabel();
        }

        /// <summary>
        /// 图表时间范围更新事件
        /// </summary>
        public event EventHandler UpdateEvent;

        /// <summary>
        /// 图标改变事件
        /// </summary>
        public event EventHandler chartChanged;

        /// <summary>
        /// 图表保存事件
        /// </summary>
        public event EventHandler chartSaveEvent;

        /// <summary>
        /// 图表清除事件
        /// </summary>
        public event EventHandler chartItemsClear;

        /// <summary>
        /// 指定线条图形类型
        /// </summary>
        public void SetLineType(SeriesChartType scType)
        {
            // Changes only the series whose Tag equals LineFlag.Data. Every other series keeps its
            // chart type.
            foreach (Series s in chart1.Series)
            {
                if ((s.Tag != null) && s.Tag.Equals(LineFlag.Data))
                {
                    s.ChartType = scType;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void SetData(DataTable ds)
        {
            // Rebuilds the chart from one table. It clears the areas too, so afterwards
            // ChartAreas[0] is the fresh area named after the table and no longer carries the axis
            // setup from InitializeComponent. The title is taken from the table name.
            chart1.Series.Clear();
            chart1.ChartAreas.Clear();
            InitFromDataTable(ds);
            chart1.DataSource = ds;
            textBox1.TitleText = ds.TableName;
        }

        /// <summary>
        /// Setting Mode switches the save-to-library button and the date panel together. Only
        /// Normal enables both; Pie, FalsityYear and every other value disable both.
        /// </summary>
        public ChartMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                switch (m_mode)
                {
                    case ChartMode.Pie:
                        CanSaveToMyChart = false;
                        CanChangeDate = false;
                        break;
                    case ChartMode.Normal:
                        CanSaveToMyChart = true;
                        CanChangeDate = true;
                        break;
                    case ChartMode.FalsityYear:
                        CanSaveToMyChart = false;
                        CanChangeDate = false;
                        break;
                    default:
                        CanSaveToMyChart = false;
                        CanChangeDate = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebinds an existing series with column 0 as X and column 1 as Y. If no series has that
        /// name, the series is left untouched.
        /// </summary>
        public void ResetSeriesDatas(string seriesName, DataTable data)
        {
            Series s = chart1.Series[seriesName];
            if (s != null)
            {
                s.Points.DataBind(data.AsEnumerable(), data.Columns[0].ColumnName, data.Columns[1].ColumnName, string.Empty);
            }
        }

        /// <summary>
        /// 添加一个数据序列
        /// </summary>
        public bool InsertSeries(Series line, DataPropertyForm prop, bool bUpdate = false)
        {
            // Accepts the series only when both arguments are non-null and fewer than 15 tabs are
            // open. If either condition fails, the else branch shows the 15-series message, even
            // when the real cause is a null argument.
            if ((line != null) && (prop != null) && (tabControl1.TabCount < 15))
            {
                //判断是否出现曲线命名相同的情况
                foreach (Series s in chart1.Series)
                {
                    // A duplicate name is refused without any message. Names are the keys for
                    // tabs, tables and auxiliary series, so two series with one name could not be
                    // told apart.
                    if (s.Name == line.Name) return false;
                }
                //
                line.YAxisType = AxisType.Primary;

                // This links the form back to its series. button3_Click and UpdateChartData find a
                // tab's series through page.Tag, which holds the form, and then form.Tag, which
                // holds the series.
                prop.Tag = line;

                // Mode decides how the new series is drawn. Pie gets percentage labels and the
                // library's own tooltips; every other mode gets a line and the shared date tooltip
                // handler.
                switch (Mode)
                {
                    case ChartMode.Pie:
                        line.ChartType = SeriesChartType.Pie;
                        prop.PropertyChartType = SeriesChartType.Pie;
                        line.Label = "#VALX #PERCENT";
                        line.ToolTip = "#VALX，#VALY{0.##}";
                        prop.HideCheckBoxForPie();
                        // Pie points use line.ToolTip, so the custom handler that formats X values
                        // as dates is detached.
                        chart1.GetToolTipText -= chart_GetToolTipText;
                        break;
                    case ChartMode.FalsityYear:
                        line.ChartType = SeriesChartType.Line;
                        prop.PropertyChartType = SeriesChartType.Line;
                        line.LegendText = line.Name;
                        // The time granularity comes from GetTimeType's single instance.
                        // TimeType's setter may ignore a coarser value, so the label format
                        // reflects the finest granularity seen so far.
                        TimeType = GetTimeType.GetInstance().Timeupdate;
                        chart1.ChartAreas[0].AxisX.LabelStyle.Format = DateFormat(Mode, TimeType);
                        // The handler is removed before it is added, so inserting many series
                        // still leaves exactly one subscription.
                        chart1.GetToolTipText -= chart_GetToolTipText;
                        chart1.GetToolTipText += chart_GetToolTipText;
                        break;
                    case ChartMode.None:
                    default:
                        line.ChartType = SeriesChartType.Line;
                        prop.PropertyChartType = SeriesChartType.Line;
                        line.LegendText = line.Name;
                        TimeType = GetTimeType.GetInstance().Timeupdate;
                        chart1.ChartAreas[0].AxisX.LabelStyle.Format = DateFormat(Mode, TimeType);
                        chart1.GetToolTipText -= chart_GetToolTipText;
                        chart1.GetToolTipText += chart_GetToolTipText;
                        break;
                }

                // The series is added to the chart before its tab is built, so the tab's handlers
                // can rely on it being in chart1.Series.
                chart1.Series.Add(line);

                // Each series gets a tab whose Tag is the property form and whose Name is the
                // series name. Close, rename and rebind all look the tab up by that name.
                TabPage t = new TabPage();
                t.Text = line.Name;
                t.ForeColor = Color.FromArgb(102, 102, 102);
                t.UseVisualStyleBackColor = true;
                t.Margin = new Padding(0);
                tabControl1.Controls.Add(t);
                t.Controls.Add(prop);
                t.Tag = prop;
                prop.Dock = DockStyle.Fill;
                tabControl1.SelectedTab = t;
                // The Name is assigned after the tab is added and selected. No code between these
                // lines looks the tab up by name, so the later assignment does no harm.
                t.Name = line.Name;

                // Extra lines requested by the form are named "<series>-<option text>". They go on
                // the same side the form currently reports, and unchecking removes the same Series
                // object again.
                prop.OnPropertyOptionChanged += (object sender, CheckDataPropertyEventArgs<Series> e) =>
                {
                    if (e.Checked)
                    {
                        e.EventParameter.ChartType = SeriesChartType.Line;
                        e.EventParameter.BorderWidth = 2;
                        e.EventParameter.Name = line.Name + "-" + sender.ToString();
                        e.EventParameter.LegendText = line.LegendText + "-" + sender.ToString();
                        if (prop.AxisDirection == SeriesAxisDirection.Left)
                            e.EventParameter.YAxisType = AxisType.Primary;
                        else
                            e.EventParameter.YAxisType = AxisType.Secondary;
                        chart1.Series.Add(e.EventParameter);
                    }
                    else
                    {
                        chart1.Series.Remove(e.EventParameter);
                    }
                };
                // The form asks for its unit, and the answer is read from the current title of the
                // left or right Y axis.
                prop.seriesUnit += (SeriesAxisDirection AxisDirection) =>
                {
                    if (AxisDirection == SeriesAxisDirection.Left)
                    {
                        prop.AxisYUnit = chart1.ChartAreas[0].AxisY.Title;
                    }
                    else
                    {
                        prop.AxisYUnit = chart1.ChartAreas[0].AxisY2.Title;
                    }
                };
                // A true parameter means "hide": the series is disabled and dropped from the
                // legend. False restores both.
                prop.OnShowStateChanged += (object sender, CustomEventArgs<bool> e) =>
                {
                    line.IsVisibleInLegend = !e.EventParameter;
                    if (e.EventParameter)
                    {
                        line.Enabled = false;
                    }
                    else
                    {
                        line.Enabled = true;
                    }
                };
                // Each MA period has a fixed slot and colour. For example, 20 days uses slot 2 and
                // purple, and 120 days uses slot 5. Any other period falls to slot 0 with
                // Color.Empty.
                prop.OnMaChanged += (object sender, CustomEventArgs<DataPropertyForm.MAEventArgs> e) =>
                {
                    int day = e.EventParameter.days;
                    int maLineID = 0;
                    Color maLineColor = Color.Empty;
                    switch (day)
                    {
                        case 5:
                            maLineID = 0;
                            maLineColor = Color.Black;
                            break;
                        case 10:
                            maLineID = 1;
                            maLineColor = Color.Yellow;
                            break;
                        case 20:
                            maLineID = 2;
                            maLineColor = Color.Purple;
                            break;
                        case 30:
                            maLineID = 3;
                            maLineColor = Color.MediumPurple;
                            break;
                        case 60:
                            maLineID = 4;
                            maLineColor = Color.Green;
                            break;
                        case 120:
                            maLineID = 5;
                            maLineColor = Color.GreenYellow;
                            break;
                        default:
                            break;
                    }

                    // The MA series is built lazily from the series in prop.Tag the first time it
                    // is asked for. It is named like "Price-MA20" and shares the parent's Y axis.
                    // If MaLines returns null, nothing is shown.
                    if (prop.AdditionalInfo.ma[maLineID] == null)
                    {
                        prop.AdditionalInfo.ma[maLineID] = MaLines.MakeMaLines((Series)prop.Tag, day);
                        if (prop.AdditionalInfo.ma[maLineID] != null)
                        {
                            prop.AdditionalInfo.ma[maLineID].Name = string.Format("{1}-MA{0}", e.EventParameter.days, line.Name);
                            prop.AdditionalInfo.ma[maLineID].LegendText = string.Format("{1}-MA{0}", e.EventParameter.days, line.LegendText);
                            prop.AdditionalInfo.ma[maLineID].ChartType = SeriesChartType.Line;
                            prop.AdditionalInfo.ma[maLineID].YAxisType = line.YAxisType;
                            prop.AdditionalInfo.ma[maLineID].BorderWidth = 2;
                        }
                    }

                    if (prop.AdditionalInfo.ma[maLineID] != null)
                    {
                        if (e.EventParameter.bShow)
                        {
                            prop.AdditionalInfo.ma[maLineID].Color = maLineColor;
                            prop.AdditionalInfo.ma[maLineID].YAxisType = line.YAxisType;
                            // Removing before re-adding keeps the MA series in the collection only
                            // once. It also moves the series to the end, so it is drawn on top.
                            if (chart1.Series.Contains(prop.AdditionalInfo.ma[maLineID]))
                            {
                                chart1.Series.Remove(prop.AdditionalInfo.ma[maLineID]);
                            }
                            chart1.Series.Add(prop.AdditionalInfo.ma[maLineID]);
                        }
                        else
                        {
                            chart1.Series.Remove(prop.AdditionalInfo.ma[maLineID]);
                        }
                    }
                };
                // Stacked types need every stacked series to have the same number of points.
                // StackedChartCount remembers that number. For example, with one 12-point series
                // stacked, a 10-point series is refused and the form is reset to the current type.
                prop.OnSetChartTypeChanged += (object sender, CustomEventArgs<SeriesChartType> e) =>
                  {
                      // 记录一下之前有堆积图柱状图
                      if (e.EventParameter.Equals(SeriesChartType.StackedColumn) ||
                      e.EventParameter.Equals(SeriesChartType.StackedArea))
                      {
                          //判断是否已经存在格式
                          var chartss = chart1.Series.AsEnumerable();
                          IEnumerable<Series> sd = chartss.Where(d =>
                          {
                              if (!d.Equals(line) && (d.ChartType == SeriesChartType.StackedColumn || d.ChartType == SeriesChartType.StackedArea))
                              {
                                  return true;
                              }
                              else
                              {
                                  return false;
                              }
                          });
                          // If no other series is stacked, the remembered count is cleared, so
                          // this series may set a new count.
                          if (sd.Count() == 0)
                          {
                              StackedChartCount = 0;
                          }
                          if (StackedChartCount == 0 || StackedChartCount == line.Points.Count)
                          {
                              this.StackedChartCount = line.Points.Count;
                          }
                          else
                          {
                              MessageBox.Show("要做的堆积图坐标点数不相等");
                              // Puts the form's displayed type back to the line's current type, so
                              // the form and the chart still agree after the refusal.
                              prop.PropertyChartType = line.ChartType;
                              return;
                          }
                      }
                      // When this series leaves a stacked type and no other stacked series
                      // remains, the count is reset. Without this, an old count would block the
                      // next stack.
                      if (line.ChartType == SeriesChartType.StackedArea || line.ChartType == SeriesChartType.StackedColumn)
                      {
                          //判断是否已经存在格式
                          var chartss = chart1.Series.AsEnumerable();
                          IEnumerable<Series> sd = chartss.Where(d =>
                          {
                              if (!d.Equals(line) && (d.ChartType == SeriesChartType.StackedColumn || d.ChartType == SeriesChartType.StackedArea))
                              {
                                  return true;
                              }
                              else
                              {
                                  return false;
                              }
                          });
                          if (sd.Count() == 0)
                          {
                              StackedChartCount = 0;
                          }
                      }

                      // Leaving pie removes the percentage point labels. The new type applied on
                      // the next lines would otherwise still show them.
                      if (line.ChartType == SeriesChartType.Pie)
                      {
                          line.Label = "";
                          line.ToolTip = "#VALX，#VALY{0.##}";
                      }
                      line.ChartType = e.EventParameter;
                      prop.PropertyChartType = e.EventParameter;
                      if (e.EventParameter == SeriesChartType.Pie)
                      {
                          line.Label = "#VALX #PERCENT";
                          line.ToolTip = "#VALX，#VALY{0.##}";
                      }
                      // ResetSeries reorders the collection so areas are drawn first and lines
                      // last after a type change.
                      ResetSeries();
                  };
                // Renaming is allowed only for time-based charts and only when no series already
                // has the new legend text. The form gets true or false back, telling it whether to
                // accept the name.
                prop.onSeriesLegendChanged += (string old_name, string new_name) =>
                {
                    if (Chart_DataSet.Tables[0].Columns[0].DataType.Equals(typeof(DateTime)))
                    {
                        IEnumerable<Series> a1 = chart1.Series.AsEnumerable().Where(d => d.LegendText == new_name);
                        if (a1.Count() > 0)
                        {
                            MessageBox.Show("您修改的曲线名称已存在！");
                            return false;
                        }
                        else
                        {
                            // The series is looked up by line.Name, which never changes. Only
                            // legend text, tab text and column names are renamed, so the keys stay
                            // stable.
                            if (ChartSeriesNameChanged(line.Name, new_name))
                            {
                                ChartSeriesNameChanged_AuxiliaryLineInfo(line.Name, new_name);
                                return true;
                            }
                            return false;
                        }
                    }
                    return false;
                };

                // Moving a series to the other Y axis also moves its MA, min, max and average
                // lines, so they stay on the same scale. Axes and per-axis extremes are then
                // recomputed.
                prop.OnSeriesAxisDirChanged += (object sender, CustomEventArgs<SeriesAxisDirection> e) =>
                {
                    AxisType axisType;
                    if (e.EventParameter == SeriesAxisDirection.Left)
                    {
                        axisType = AxisType.Primary;
                    }
                    else
                    {
                        axisType = AxisType.Secondary;
                    }
                    line.YAxisType = axisType;
                    if (prop.AdditionalInfo.ma.Count() > 0)
                    {
                        foreach (var ma in prop.AdditionalInfo.ma)
                        {
                            if (ma != null)
                            {
                                ma.YAxisType = axisType;
                            }
                        }
                    }
                    if (prop.AdditionalInfo.min != null)
                        prop.AdditionalInfo.min.YAxisType = axisType;
                    if (prop.AdditionalInfo.max != null)
                        prop.AdditionalInfo.max.YAxisType = axisType;
                    if (prop.AdditionalInfo.average != null)
                        prop.AdditionalInfo.average.YAxisType = axisType;
                    ResetChartArea();//图表区域改变
                    MaximumValueCalculation();
                };
                prop.LineName = line.Name;
                line.Color = prop.LineColor;
                prop.LineWidth = 2;

                // The form is told the chart mode so it can adjust its own options, for example
                // hiding checkboxes for pie charts as earlier in this method.
                prop.SetMode(Mode);

                // The export context menu is attached only once data exists. ClearAll detaches it
                // again.
                chart1.ContextMenuStrip = this.contextMenuStrip1;

                // The readout labels become children of chart1, so the Location values that
                // OnMouseMove computes from chart pixel positions land in the right place.
                chart1.Controls.Add(label_Y);
                chart1.Controls.Add(label_X);
                chart1.Controls.Add(label_Y2);
                label_X.Visible = true;
                label_Y.Visible = true;
                // The Y extremes must include the new series before any axis maximum, minimum or
                // interval entry can pass validation.
                MaximumValueCalculation();//计算图表轴数据

                return true;
            }
            else
            {
                // Any failed condition from the first test ends here, including null arguments.
                MessageBox.Show("最多只能添加15组数据！");
                return false;
            }
        }

        /// <summary>
        /// 堆积图坐标点数，如果要插入年份图则为0
        /// </summary>
        public int StackedChartCount
        {
            // Reset to 0 by ClearAll and button3_Click, and set by OnSetChartTypeChanged.
            get { return stackedChartCount; }
            set { stackedChartCount = value; }
        }

        /// <summary>
        /// 堆积图坐标点数
        /// </summary>
        protected int stackedChartCount = 0;

        /// <summary>
        /// 重置图表区域
        /// </summary>
        public void ResetChartArea()
        {
            // Recomputes the axis scales and decides which readout labels may appear. The X label
            // is shown whenever the cross-hair is enabled. The Y or Y2 label is shown only if some
            // enabled series with points uses that axis. Any exception from the rescale is
            // ignored.
            if (chart1.Series.Count > 0)
            {
                try
                {
                    chart1.ChartAreas[0].RecalculateAxesScale();
                }
                catch { }
                if (!enableChartCrossLine)
                {
                    ClearAxisLabel();
                    return;
                }
                label_X.Visible = true;
                label_Y.Visible = false;
                label_Y2.Visible = false;
                foreach (Series s in chart1.Series)
                {
                    if (s.Enabled && s.Points.Count > 0)
                    {
                        if (s.YAxisType == AxisType.Primary)
                        {
                            label_Y.Visible = true;
                        }
                        else if (s.YAxisType == AxisType.Secondary)
                        {
                            label_Y2.Visible = true;
                        }
                    }
                }
            }
            else
            {
                ClearAxisLabel();
            }
        }



        /// <summary>
        /// 执行清除操作，是否保存图表由调用者自行判断
        /// </summary>
        public void ClearAll()
        {
            // Returns the control to its start state. Series and tabs go first, then names, units,
            // dates, legend, tools, colours, axis settings, extremes and annotations. Callers that
            // want to keep the chart must save it before calling.
            chart1.Series.Clear();//移除图表Series
            // Tabs are disposed from the last one back, so each index still refers to a page that
            // has not been removed yet.
            for (int idx = tabControl1.TabPages.Count - 1; idx >= 0; idx--)
            {
                DataPropertyForm dataProperty = tabControl1.TabPages[idx].Tag as DataPropertyForm;
                if (dataProperty != null)
                {
                    dataProperty.AdditionalInfo = DataPropertyForm.AuxiliaryLineInfo.Empty;
                    for (int i = 0; i < dataProperty.AdditionalInfo.ma.Length; i++)
                    {
                        dataProperty.AdditionalInfo.ma[i] = null;
                    }
                }
                // Disposing a page removes it from the tab control. The auxiliary references were
                // cleared just before.
                tabControl1.TabPages[idx].Dispose();//移除控件
            }
            ChartName = "";
            ChartSource = "";
            LeftAxisUnit = "";
            RightAxisUnit = "";
            TimeType = TimeUpdate.None;
            ClearAxisLabel();
            Invalidate();
            // chartItemsClear is invoked without a null check, so a handler must be attached
            // before ClearAll or a tab close runs.
            chartItemsClear(this, new EventArgs());//
            // The range start is reset to a fixed early date and the end to now, so the next
            // rebinding covers all data.
            BeginTime = DateTime.ParseExact("19490101", "yyyyMMdd", CultureInfo.CurrentCulture);
            EndTime = DateTime.Now;
            this.comboBox1.SelectedIndex = 0;
            Chart_DataSet.Tables.Clear();
            // Counts down so each removal does not shift controls that have not been visited yet.
            // This removes the readout labels and any text labels added to the chart.
            for (int i = this.chart1.Controls.Count - 1; i > 0; i--)
            {
                if (this.chart1.Controls[i].GetType().Equals(typeof(System.Windows.Forms.Label)))
                {
                    this.chart1.Controls.Remove(this.chart1.Controls[i]);
                }
            }
            this.chart1.ContextMenuStrip = null;
            StackedChartCount = 0;
            // Setting Normal re-enables the save button and the date panel through the Mode
            // setter.
            this.Mode = ChartMode.Normal;
            HideTheCrossLineOfChart();
            ResetToolScriptButtons();
            checkBox2.Checked = false;
            chart1.Legends[0].LegendItemOrder = LegendItemOrder.Auto;
            MyChartCrossLineColor = Color.Red;
            this.drawColor = Color.Red;
            this.drawWidth = 2;
            // The width items are "1" to "5" at indexes 0 to 4, so width 2 selects index 1.
            norronorCustomCombobox1.SelectedIndex = drawWidth - 1;
            EnableChartCrossLine = true;
            // 初始化图表坐标轴设置，将图表坐标轴设置内容清空
            IntializationChartAxis();
            // 清空图表极值
            ClearChartMYvalue();
            // 清空图表X轴极值
            ClearChartAxisXValue();
            // Annotations are cleared last, which also resets the tool name and drawing flags.
            ClearAnnotations();
        }



        /// <summary>
        /// 暂时不明确用途
        /// </summary>
        protected void InitChart(DataTable ds)
        {
            // Only clears the series; the table argument is not read.
            chart1.Series.Clear();
        }

        /// <summary>
        /// 调用自定义曲线的的主程序
        /// </summary>
        public Series AddSeries(DataTable dt, string xMember, string yMember)
        {
            // Binds X and Y from the table's DefaultView, so any filter or sort on that view
            // applies. The series is added to the chart with no tab and no entry in Chart_DataSet.
            Series s = new Series();
            s.Points.DataBindXY(dt.DefaultView, xMember, dt.DefaultView, yMember);
            chart1.Series.Add(s);
            return s;
        }


        /// <summary>
        /// 根据数据表初始化图表区域与线条
        /// </summary>
        protected void InitFromDataTable(DataTable ds)
        {
            //首先添加图表的数据显示区域
            ChartArea ca = new ChartArea(ds.TableName);
            // Creates one area named after the table and one series per column after the first.
            // For example, columns Date, A and B give series "A" and "B", both using Date as X.
            Series s = null;
            chart1.ChartAreas.Add(ca);
            int dscount = ds.Columns.Count;
            //添加Series
            Dictionary<string, Series> ser_dict = new Dictionary<string, Series>();
            for (int i = 1; i < dscount; i++)
            {
                s = new Series(ds.Columns[i].ColumnName);
                s.XValueMember = ds.Columns[0].ColumnName;
                s.YValueMembers = ds.Columns[i].ColumnName;
                chart1.Series.Add(s);
                ser_dict.Add(ds.Columns[i].ColumnName, s);
            }
            BindingSource bs = new BindingSource();
            bs.DataSource = ds;
        }


        private void OnSetLineTypeButton(Object sender, EventArgs e)
        {
        }

        private void OnShowLineCheckBoxCheckedChanged(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the text dialog at the clicked point, flipped so it stays over the chart. It
        /// returns the dialog only when the user presses OK, and null otherwise.
        /// </summary>
        protected LableDialog InsertLableTextInChart(Point pt)
        {
            //创建图表编辑区的标签信息窗口------------------------
            LableDialog lableDialog = new LableDialog();
            lableDialog.LabelTextColor = drawColor;
            lableDialog.ShowInTaskbar = false;
            //让 lableFrom  这个窗体在 正确的位置显示出来----------- 
            Point screenPt = chart1.PointToScreen(pt);
            // For example, with an 800-pixel chart and a 300-pixel dialog, a click at X 600 would
            // reach 900, so the dialog opens 300 pixels further left on screen.
            if ((pt.X + lableDialog.Width) > chart1.Width)
            {
                screenPt = new Point(screenPt.X - lableDialog.Width, screenPt.Y);
            }
            if ((pt.Y + lableDialog.Height) > chart1.Height)
            {
                screenPt = new Point(screenPt.X, screenPt.Y - lableDialog.Height);
            }
            lableDialog.Location = new Point(screenPt.X, screenPt.Y);
            //弹出窗口 好让用户设置要输的标题
            lableDialog.ShowDialog(chart1);
            if (lableDialog.DialogResult == DialogResult.OK)
            {
                return lableDialog;
            }
            return null;
        }

        /// <summary>
        /// Places a draggable Label at a data position. X and the primary Y are converted to chart
        /// pixels, and the data position is kept in the label's Tag.
        /// </summary>
        protected void InsertLableTextInChart(string text, double x, double y, Color textcolor, float textfontsize)
        {
            double pointX = chart1.ChartAreas[0].AxisX.ValueToPixelPosition(x);
            double pointY = chart1.ChartAreas[0].AxisY.ValueToPixelPosition(y);

            System.Windows.Forms.Label lable = new Label();
            lable.AutoSize = true;
            lable.Text = text;
            lable.BackColor = Color.Transparent;
            lable.Tag = new ChartPostion { X = x, Y = y };
            lable.AutoSize = true;
            lable.ForeColor = textcolor;
            lable.Font = new Font("宋体", textfontsize, GraphicsUnit.Point);
            lable.Cursor = Cursors.SizeAll;
            // The label moves relative to where it was grabbed, not by jumping its corner to the
            // pointer.
            lable.MouseDown += (object sender, MouseEventArgs e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    movePoint = e.Location;
                }
            };
            lable.MouseMove += (object sender2, MouseEventArgs e2) =>
            {
                if (e2.Button == MouseButtons.Left)
                {
                    Point pointChange = lable.Location;
                    pointChange.Offset(e2.Location.X - movePoint.X, e2.Location.Y - movePoint.Y);
                    // The allowed area keeps the whole label inside the chart. A move that would
                    // push any edge out is ignored, not clamped.
                    Rectangle area = new Rectangle(0, 0, chart1.Width - lable.Width, chart1.Height - lable.Height);
                    if (area.Contains(pointChange))
                    {
                        lable.Location = pointChange;
                    }
                }
                // e2.Location is relative to the label, so adding the label's position gives chart
                // coordinates. The cross-hair then keeps tracking while the pointer is over the
                // label.
                MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, (lable.Location.X + e2.Location.X), (lable.Location.Y + e2.Location.Y), 1);
                OnMouseMove(chart1, me);
            };
            chart1.Controls.Add(lable);
            lable.Location = new Point((int)pointX, (int)pointY);
            //设置标签的点击擦除事件
            AddLabelMenuEvent(lable);
        }

        /// <summary>
        /// A label clicked while the erase tool is active is removed from the chart. At other times
        /// clicks do nothing.
        /// </summary>
        protected void AddLabelMenuEvent(Label target)
        {
            if (target != null)
            {
                target.Click += (sender, e) =>
                {
                    Label label = sender as Label;
                    if (isErase)
                    {
                        chart1.Controls.Remove(label);
                    }
                };
            }
        }

        /// <summary>
        /// 处理图表上的鼠标左击事件
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Giving the chart focus is what lets ProcessCmdKey's chart1.Focused test pass, so
            // keyboard zoom and pan work after a click.
            chart1.Select();
        }


        /// <summary>
        /// 处理图表上的鼠标按下事件
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // A left press only starts an annotation when a tool is active. With no tool, the
            // library's own selection and dragging apply.
            if (e.Button == MouseButtons.Left)
            {
                if (PaintingAnnotationName != "")
                {
                    InstantiationAnnotation(e);
                }
            }
        }

        /// <summary>
        /// 处理图表上的鼠标松开事件，结束绘制
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The shape keeps its last size. Only the stretching stops.
                IsPaintingAnnotation = false;
            }
        }

        /// <summary>
        /// 处理图表上的鼠标移动事件
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Draws the cross-hair, updates the three axis readouts and labels the nearest point
            // of each series. It also resizes an annotation being drawn. Any exception, such as
            // from a missing table, is ignored.
            System.Drawing.PointF point3 = new System.Drawing.PointF((float)e.X, (float)e.Y);
            try
            {
                // Only time-based charts with at least one series get the cross-hair. Any other
                // chart just hides the readouts.
                if (chart1.Series.Count > 0 && this.Chart_DataSet.Tables[0].Columns[0].DataType.Equals(typeof(DateTime)))
                {
                    // The cross-hair follows the pointer only over the plot, points, point labels,
                    // annotations or legend items. Anywhere else it is hidden.
                    if (this.enableChartCrossLine &&
                        ((chart1.HitTest(e.X, e.Y).ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.PlottingArea) ||
                        (chart1.HitTest(e.X, e.Y).ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint) ||
                        (chart1.HitTest(e.X, e.Y).ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPointLabel) ||
                        (chart1.HitTest(e.X, e.Y).ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.Annotation) ||
                        (chart1.HitTest(e.X, e.Y).ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.LegendItem)))
                    {
                        // Annotation resizing happens only inside the regions above. Outside them,
                        // or with the cross-hair switched off, a shape being drawn stops following
                        // the pointer.
                        if (IsPaintingAnnotation)
                        {
                            PaintAnnotation(e);
                        }
                        // The pointer is converted to axis values. X is an OLE Automation date,
                        // and both Y axes are read at the same pixel row.
                        double xDateTime = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                        double yValue1 = chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                        double yValue2 = chart1.ChartAreas[0].AxisY2.PixelPositionToValue(e.Y);
                        chart1.ChartAreas[0].CursorX.SetCursorPixelPosition(point3, true);
                        chart1.ChartAreas[0].CursorY.SetCursorPixelPosition(point3, true);

                        chart1.ChartAreas[0].CursorX.LineColor = this.MyChartCrossLineColor;
                        chart1.ChartAreas[0].CursorY.LineColor = this.MyChartCrossLineColor;
                        chart1.ChartAreas[0].CursorX.LineWidth = 1;
                        chart1.ChartAreas[0].CursorY.LineWidth = 1;
                        double sub = 0;
                        // Y readouts are shown as whole numbers. The X readout uses the same date
                        // format as the axis labels.
                        label_Y.Text = yValue1.ToString("f0");
                        label_Y2.Text = yValue2.ToString("f0");
                        label_X.Text = DateTime.FromOADate(xDateTime).ToString(DateFormat(Mode, TimeType));
                        // Tolerance in days for matching points to the pointer. Monthly data
                        // matches within 15 days, yearly within 182, and daily data needs the
                        // exact rounded day.
                        switch (TimeType)
                        {
                            case TimeUpdate.Month:
                                sub = 15;
                                break;
                            case TimeUpdate.Year:
                                sub = 182;
                                break;
                            case TimeUpdate.Day:
                            default:
                                break;
                        }
                        label_Y.Font = chart1.ChartAreas[0].AxisY.LabelStyle.Font;
                        label_Y2.Font = chart1.ChartAreas[0].AxisY2.LabelStyle.Font;
                        label_X.Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
                        // The left readout sits 15 pixels left of the plot's left edge, at the
                        // pointer's height.
                        Point pointY = new Point(Convert.ToInt32(chart1.ChartAreas[0].AxisX.ValueToPixelPosition(chart1.ChartAreas[0].AxisX.Minimum) - label_Y.Width - 15), e.Y);
                        label_Y.Location = pointY;

                        // The X readout is centred on the pointer, 8 pixels below the axis
                        // minimum's pixel position.
                        Point pointX = new Point(e.X - label_X.Width / 2, Convert.ToInt32(chart1.ChartAreas[0].AxisY.ValueToPixelPosition(chart1.ChartAreas[0].AxisY.Minimum) + 8));
                        label_X.Location = pointX;

                        // The right readout sits 15 pixels right of the plot's right edge.
                        Point pointY2 = new Point(Convert.ToInt32(chart1.ChartAreas[0].AxisX.ValueToPixelPosition(chart1.ChartAreas[0].AxisX.Maximum) + 15), e.Y);
                        label_Y2.Location = pointY2;

                        // The X value is rounded to a whole day. For example, 45000.6 becomes
                        // 45001, and for monthly data points from 44986 to 45016 match.
                        double xValue = Convert.ToDouble(xDateTime.ToString("f0"));
                        foreach (System.Windows.Forms.DataVisualization.Charting.Series s in chart1.Series)
                        {
                            //移除曲线上坐标点的的文本
                            s.Label = null;
                            //根据鼠标位置显示Chart坐标点的线
                            var points = s.Points.AsEnumerable();
                            // Where(...).Count() and First() each run the filter again over all
                            // points. That is a full scan per series on every mouse move.
                            IEnumerable<System.Windows.Forms.DataVisualization.Charting.DataPoint> queryResult = points.Where(d =>
                            {
                                if (d.XValue >= xValue - sub && d.XValue <= xValue + sub)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            });
                            if (queryResult.Count() > 0)
                            {
                                //清空之前的值
                                var dt = (System.Windows.Forms.DataVisualization.Charting.DataPoint)s.Tag;
                                if (dt != null)
                                {
                                    dt.Label = null;
                                }
                                //赋予新的值
                                System.Windows.Forms.DataVisualization.Charting.DataPoint d1 = queryResult.First();
                                // The first matching point gets its Y value with two decimals as
                                // its label.
                                d1.Label = d1.YValues[0].ToString("f2");
                                s.Tag = d1;
                            }
                        }
                    }
                    else
                    {
                        // HideTheCrossLineOfChart only makes the cursor lines transparent; the
                        // readout labels keep their last text.
                        HideTheCrossLineOfChart();
                    }
                }
                else
                {
                    // Non-time charts and empty charts get no readouts at all.
                    ClearAxisLabel();
                }
            }
            catch { }
        }

        /// <summary>
        /// 重置图表绘图工具栏按钮
        /// </summary>
        private void ResetToolScriptButtons()
        {
            // Puts every drawing-tool icon back to its idle image. PaintingAnnotationName is
            // deliberately left alone, so callers can still tell which tool was active.
            toolStripButton1.Image = GalnoLinRC.erase_1;
            toolStripButton_line.Image = GalnoLinRC.line_1;
            toolStripButton_arrow.Image = GalnoLinRC.arrow_1;
            toolStripButton_rectangle.Image = GalnoLinRC.rect_1;
            toolStripButton_ellipse.Image = GalnoLinRC.ellipse_1;
            toolStripButton_parallelline.Image = GalnoLinRC.parallelline_1;
            toolStripButton_verticalline.Image = GalnoLinRC.verticalline_1;
            toolStripButton_remark.Image = GalnoLinRC.color_1;
            // 将是否插入文本设置为假
            isLableInsert = false;
        }

        /// <summary>
        /// 处理图表上划线按钮，这是个按钮组
        /// </summary>
        private void OnChartSublineClick(Object sender, EventArgs e)
        {
            // The tools do nothing on an empty chart.
            if (chart1.Series.Count == 0) return;
            string text = string.Empty;
            // Because only the icons are reset, pressing the active tool again turns it off, while
            // pressing a different tool switches to that tool.
            ResetToolScriptButtons();
            ToolStripButton source = (ToolStripButton)sender;
            // Each branch follows the same toggle. If the tool is not already active, it turns off
            // erasing, shows the pressed icon and records the tool name. Otherwise it restores the
            // idle icon and clears the name and drawing flag.
            if (sender.Equals(toolStripButton_line))
            {
                //绘制线条
                if (PaintingAnnotationName != "Line")
                {
                    isErase = false;
                    source.Image = GalnoLinRC.line_2;
                    PaintingAnnotationName = "Line";
                }
                else
                {
                    source.Image = GalnoLinRC.line_1;
                    // Only the line tool also forgets SelectedAnnotation when it is turned off.
                    SelectedAnnotation = null;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_arrow))
            {
                //绘制箭头
                if (PaintingAnnotationName != "ArrowLine")
                {
                    isErase = false;
                    source.Image = GalnoLinRC.arrow_2;
                    PaintingAnnotationName = "ArrowLine";
                }
                else
                {
                    source.Image = GalnoLinRC.arrow_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_rectangle))
            {
                //绘制矩形
                if (PaintingAnnotationName != "Rectangle")
                {
                    source.Image = GalnoLinRC.rect_2;
                    isErase = false;
                    PaintingAnnotationName = "Rectangle";
                }
                else
                {
                    source.Image = GalnoLinRC.rect_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_ellipse))
            {
                //绘制椭圆
                if (PaintingAnnotationName != "Ellipse")
                {
                    source.Image = GalnoLinRC.ellipse_2;
                    isErase = false;
                    PaintingAnnotationName = "Ellipse";
                }
                else
                {
                    source.Image = GalnoLinRC.ellipse_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_parallelline))
            {
                //绘制平行线，趋势线
                if (PaintingAnnotationName != "Horizontal")
                {
                    source.Image = GalnoLinRC.parallelline_2;
                    isErase = false;
                    PaintingAnnotationName = "Horizontal";
                }
                else
                {
                    source.Image = GalnoLinRC.parallelline_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_verticalline))
            {
                if (PaintingAnnotationName != "Vertical")
                {
                    source.Image = GalnoLinRC.verticalline_2;
                    isErase = false;
                    PaintingAnnotationName = "Vertical";
                }
                else
                {
                    source.Image = GalnoLinRC.verticalline_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton_remark))
            {
                if (PaintingAnnotationName != "Text")
                {
                    source.Image = GalnoLinRC.color_2;
                    isErase = false;
                    PaintingAnnotationName = "Text";
                }
                else
                {
                    source.Image = GalnoLinRC.color_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
                return;
            }
            if (sender.Equals(toolStripButton1))
            {
                if (PaintingAnnotationName != "Erase")
                {
                    // Erasing sets isErase, so clicks on text labels remove them, in addition to
                    // removing annotations through RemoveAnnotation.
                    isErase = true;
                    source.Image = GalnoLinRC.erase_2;
                    PaintingAnnotationName = "Erase";
                }
                else
                {
                    isErase = false;
                    source.Image = GalnoLinRC.erase_1;
                    PaintingAnnotationName = "";
                    IsPaintingAnnotation = false;
                }
            }
        }

        /// <summary>
        /// Tab页销毁时间点
        /// </summary>
        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            TabPage page = tabControl1.SelectedTab;
        }

        /// <summary>
        /// Tab页被激活时间点
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            TabPage page = tabControl1.SelectedTab;//这个属性是当前Tab的指针信息
        }

        #region 设置图线
        /// <summary>
        /// 大小改变
        /// </summary>
        private void MyChartForm_SizeChanged(object sender, EventArgs e)
        {

            // The header table and tool strip take the full width, and the chart gets the height
            // left over. For example, a 421-pixel client area minus 150 for the header and 26 for
            // the strip leaves 245 for the chart.
            Rectangle r = this.ClientRectangle;
            tableLayoutPanel1.Size = new Size(r.Width, tableLayoutPanel1.Height);
            toolStrip1.Size = new Size(r.Width, toolStrip1.Height);
            // A zero or negative height (or zero width) leaves the chart's size unchanged.
            int height = r.Height - this.tableLayoutPanel1.Height - this.toolStrip1.Height;
            if ((height > 0) && (r.Width > 0))
            {
                chart1.Size = new Size(r.Width, height);
            }
        }

        /// <summary>
        /// The date pickers themselves hold the range. Zoom, pan and rebinding read and write them
        /// through BeginTime and EndTime.
        /// </summary>
        public DateTime BeginTime
        {
            get { return this.dateTimePicker1.Value; }
            set { this.dateTimePicker1.Value = value; }
        }

        public DateTime EndTime
        {
            get { return this.dateTimePicker2.Value; }
            set { this.dateTimePicker2.Value = value; }
        }

        /// <summary>
        /// The granularity can only get finer. For example, Month followed by Year stays Month,
        /// Month followed by Day becomes Day, and Day followed by Month stays Day. None is always
        /// accepted, and from None any value is taken.
        /// </summary>
        public TimeUpdate TimeType
        {
            get { return time_type; }
            set
            {
                if (this.time_type == TimeUpdate.None)
                    this.time_type = value;
                else if (this.time_type == TimeUpdate.Year && (value == TimeUpdate.Day || value == TimeUpdate.Month))
                    this.time_type = value;
                else if (this.time_type == TimeUpdate.Month && value == TimeUpdate.Day)
                    this.time_type = value;
                else if (value == TimeUpdate.Day || value == TimeUpdate.None)
                    this.time_type = value;
            }
        }


        /// <summary>
        /// Writing ChartName sets textBox1.TitleText, which also updates the chart title through
        /// TitleTextChanged.
        /// </summary>
        public string ChartName
        {
            get { return this.textBox1.TitleText; }
            set { textBox1.TitleText = value; }
        }

        /// <summary>
        /// Stored in a hidden text box, so the value is kept but never shown.
        /// </summary>
        public string ChartSource
        {
            get { return this.textBox3.Text; }
            set { this.textBox3.Text = value; }
        }

        /// <summary>
        /// The value is the text of the selected legend position. The SelectedIndexChanged handler
        /// matches that same text to place the legend.
        /// </summary>
        public string LegendLocation
        {
            get { return this.comboBox1.SelectedItem.ToString(); }
            set { this.comboBox1.SelectedItem = value; }

        }

        public string LeftAxisUnit
        {
            get { return this.norronorChartAxisAttribute1.AxisLeftUnit; }
            set { this.norronorChartAxisAttribute1.AxisLeftUnit = value; }
        }
        public string RightAxisUnit
        {
            get { return norronorChartAxisAttribute1.AxisRightUnit; }
            set { norronorChartAxisAttribute1.AxisRightUnit = value; }
        }



        //定义图表存储的数据集
        public DataSet Chart_DataSet
        {
            // The setter swaps in a whole new DataSet. Handlers read tables from it by series
            // name, so the new set must follow the same naming.
            get { return this.chart_dataset; }
            set { this.chart_dataset = value; }
        }


        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// 设置图例位置
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every legend is docked to area 0 at the chosen side. Only "bottom" uses a wide
            // layout; the others are tall. All get a fully transparent background.
            string str = comboBox1.SelectedItem.ToString();
            switch (str)
            {
                case "左侧内部":
                    foreach (Legend legdn in chart1.Legends)
                    {
                        legdn.Docking = Docking.Left;
                        legdn.IsDockedInsideChartArea = true;
                        legdn.DockedToChartArea = chart1.ChartAreas[0].Name;
                        legdn.TableStyle = LegendTableStyle.Tall;
                        legdn.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    break;
                case "右侧外部":
                    foreach (Legend legdn in chart1.Legends)
                    {
                        legdn.Docking = Docking.Right;
                        legdn.DockedToChartArea = chart1.ChartAreas[0].Name;
                        legdn.IsDockedInsideChartArea = false;
                        legdn.TableStyle = LegendTableStyle.Tall;
                        legdn.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    break;
                case "右侧内部":
                    foreach (Legend legdn in chart1.Legends)
                    {
                        legdn.Docking = Docking.Right;
                        legdn.DockedToChartArea = chart1.ChartAreas[0].Name;
                        legdn.IsDockedInsideChartArea = true;
                        legdn.TableStyle = LegendTableStyle.Tall;
                        legdn.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    break;
                case "左侧外部":
                    foreach (Legend legdn in chart1.Legends)
                    {
                        legdn.Docking = Docking.Left;
                        legdn.DockedToChartArea = chart1.ChartAreas[0].Name;
                        legdn.IsDockedInsideChartArea = false;
                        legdn.TableStyle = LegendTableStyle.Tall;
                        legdn.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    break;
                case "底部":
                    foreach (Legend legdn in chart1.Legends)
                    {
                        legdn.Docking = Docking.Bottom;
                        legdn.DockedToChartArea = chart1.ChartAreas[0].Name;
                        legdn.IsDockedInsideChartArea = false;
                        legdn.TableStyle = LegendTableStyle.Wide;
                        legdn.BackColor = Color.FromArgb(0, 0, 0, 0);
                    }

                    break;
            }
        }

        #region 菜单操作
        /// <summary>
        /// 将图表和数据导出成图片以及excel文件
        /// </summary>
        public void SaveChartToPicture(object sender, EventArgs e)
        {
            // Exports only when at least one tab exists. The chart is rendered into the temporary
            // file, the normal look is restored, a source caption is drawn on top, and the result
            // is written in the format chosen by the file extension.
            if (tabControl1.TabCount > 0)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = "NorronorImage";
                saveFileDialog.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png";
                saveFileDialog.RestoreDirectory = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    ChartImageFormat imageFormat = ChartImageFormat.Bmp;
                    // The format follows the file name's ending. A name ending otherwise keeps
                    // Bmp.
                    if (saveFileDialog.FileName.EndsWith("bmp"))
                    {
                        imageFormat = ChartImageFormat.Bmp;
                    }
                    else if (saveFileDialog.FileName.EndsWith("jpg"))
                    {
                        imageFormat = ChartImageFormat.Jpeg;
                    }
                    else if (saveFileDialog.FileName.EndsWith("png"))
                    {
                        imageFormat = ChartImageFormat.Png;
                    }
                    // SetChartSavingImageProperties must run before SaveImage, and
                    // SetChartDefaultProperties right after. Otherwise the hidden title and any
                    // watermark would stay on screen or be missing from the image.
                    string tempPath = SetChartSavingImageProperties();
                    chart1.SaveImage(tempPath, imageFormat);
                    SetChartDefaultProperties();
                    Bitmap img = AddLogoToImage(tempPath);
                    // Maps the chart library's format enum to the matching System.Drawing format
                    // for the final save.
                    img.Save(saveFileDialog.FileName, imageFormat == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : (imageFormat == ChartImageFormat.Png ? ImageFormat.Png : ImageFormat.Bmp));
                    img.Dispose();
                    MessageBox.Show(@"          保存成功！          ", "消息提示");
                }
            }
            else
            {
                MessageBox.Show("没有要保存的数据！");
            }
        }

        //在excel中另存为图片
        public void SaveChartToExcel(object sender, EventArgs e)
        {
            // Renders the captioned chart to the temporary bitmap, then starts Excel, adds a
            // one-sheet workbook and places the picture at the sheet's top-left before showing
            // Excel.
            if (tabControl1.TabCount > 0)
            {
                string tempPath = SetChartSavingImageProperties();
                chart1.SaveImage(tempPath, ChartImageFormat.Bmp);
                SetChartDefaultProperties();
                Bitmap img = AddLogoToImage(tempPath);
                img.Save(tempPath);
                //构造Excel，建立新的 Excel application
                Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                if (excel == null)
                {
                    return;
                }
                else
                {
                    // The thread culture is set to en-US before the workbook calls are made.
                    CultureInfo currentCI = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    Microsoft.Office.Interop.Excel.Workbooks books = excel.Workbooks;
                    Microsoft.Office.Interop.Excel._Workbook workbook = books.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                    Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                    // Passing -1 for width and height makes Excel keep the picture's own size.
                    sheet.Shapes.AddPicture(tempPath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, 1, 1, -1, -1);
                    excel.Visible = true;
                    img.Dispose();
                }
            }
            else
            {
                MessageBox.Show("没有要保存的数据！");
            }
        }
        /// <summary>
        /// 保存图表到剪贴板
        /// </summary>
        public void SaveChartToClipboard(object sender, EventArgs e)
        {
            // Copies the captioned chart image to the clipboard. Unlike the other exports, it does
            // not check for open tabs first.
            string tempPath = SetChartSavingImageProperties();
            chart1.SaveImage(tempPath, ChartImageFormat.Bmp);
            SetChartDefaultProperties();
            Bitmap img = AddLogoToImage(tempPath);
            Clipboard.SetDataObject(img);
        }

        /// <summary>
        /// 导出Excel数据
        /// </summary>
        public void SaveChartToExcelAsData(object sender, EventArgs e)
        {
            // A permission value of 0 blocks data export before any table work starts.
            if (RemoteUser.exportpermission == 0)
            {
                MessageBox.Show("您好，您没有导出数据的权限。\n如需帮助，请联系客服人员。");
                return;
            }
            if (tabControl1.TabCount > 0)
            {
                // Each series table is cut to the picker range and merged into one result. Column
                // names decide which columns the tables share.
                DataTable result = new DataTable();
                foreach (DataTable dt in this.Chart_DataSet.Tables)
                {
                    DataTable merge = NorronorTableData.GetDataTableFromDateTime(BeginTime, EndTime, dt);
                    result.Merge(merge);
                }
                SaveFileDialog save = new SaveFileDialog();
                save.DefaultExt = "xls";
                save.Filter = "Excel文件|*.xls|Excel文件|*.xlsx";
                // 将图表名称的 [ ] 替换为 ( )，防止无法保存的情况
                save.FileName = ChartName.Replace("[", "(").Replace("]", ")");
                save.RestoreDirectory = true;
                save.Title = "导出数据";
                if (save.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(save.FileName))
                {
                    // Time-based modes get their date column rewritten to match the chosen
                    // granularity before saving.
                    if (Mode == ChartMode.Normal || Mode == ChartMode.FalsityYear)
                    {
                        result = NorronorTableData.SetDateTimeColumn(result, Mode, TimeType);
                    }
                    // The file name with its extension is passed as the sheet name.
                    bool bRet = DataSearch_Form.SaveDataTableToExcel(result, save.FileName, Path.GetFileName(save.FileName), null, null);
                    if (bRet)
                    {
                        MessageBox.Show("数据导出成功", "成功");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 设置保存图片的属性
        /// </summary>
        private string SetChartSavingImageProperties()
        {
            // Prepares the chart for rendering and returns the temporary path to render into. The
            // path is a fixed name in the temp folder, so every export overwrites the same file.
            string appPath = Path.GetTempPath();
            string tempPath = Path.Combine(appPath, "NorronorImage.bmp");

            HideTheCrossLineOfChart();
            // The title is normally transparent. It is made black so the exported image carries
            // the chart name.
            chart1.Titles[0].ForeColor = Color.Black;

            // The watermark is drawn as the chart's back image only when the setting is on and the
            // image file exists.
            if (UserSettings.hasWatermark && File.Exists(RemoteUser.WatermarkImageURL))
            {
                chart1.BackColor = Color.White;
                chart1.BackImage = RemoteUser.WatermarkImageURL;
                chart1.BackImageTransparentColor = Color.White;
            }
            return tempPath;
        }

        /// <summary>
        ///设置图表默认属性
        /// </summary>
        private void SetChartDefaultProperties()
        {
            // Hides the title again and lets SetCopyright clear the back image and restore the
            // on-screen background.
            chart1.Titles[0].ForeColor = Color.Transparent;
            SetCopyright();
        }

        /// <summary>
        /// 清除图表
        /// </summary>
        private void cleardataButton_Click(object sender, EventArgs e)
        {
            // Clearing needs at least one tab and an OK from the user.
            if (tabControl1.TabCount > 0)
            {
                MessageBoxButtons messButton = MessageBoxButtons.OKCancel;
                DialogResult dr = MessageBox.Show("确定要清除所有图表么？", "清除所有图表", messButton);
                if (dr == DialogResult.OK)
                {
                    this.ClearAll();
                }
            }
        }

        /// <summary>
        /// 设置版权
        /// </summary>
        private void SetCopyright()
        {
            // With a watermark, the chart becomes transparent and the control's own background
            // shows the marker image through it. Without one, the chart is white and the control
            // has no background image.
            chart1.BackImage = "";
            if (UserSettings.hasWatermark && File.Exists(RemoteUser.WatermarkImageURL))
            {
                chart1.BackColor = Color.Transparent;
                this.BackgroundImage = Properties.Resources.NorronorMarker;
            }
            else
            {
                chart1.BackColor = Color.White;
                this.BackgroundImage = null;
            }
        }

        /// <summary>
        /// 在图片上添加来源标识
        /// </summary>
        private Bitmap AddLogoToImage(string bricimage)
        {
            // Opens the rendered file with ReadWrite sharing, builds a Bitmap from it, and draws
            // the source caption near the bottom-right. The caller owns and disposes the returned
            // bitmap.
            FileStream fs = new FileStream(bricimage, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Bitmap img = new Bitmap(fs);
            Graphics g = Graphics.FromImage(img);
            string title = "来源：布瑞克农业数据库";
            Font font = new Font("宋体", 12, GraphicsUnit.Point);
            System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(Color.Black);
            // The caption starts 300 pixels left of the right edge and 30 above the bottom. For an
            // 800×400 image that is (500, 370).
            System.Drawing.PointF drawPoint = new System.Drawing.PointF(img.Width - 300, img.Height - 30);
            g.DrawString(title, font, drawBrush, drawPoint);
            return img;
        }

        /// <summary>
        /// 保存图表到“我的图表”
        /// </summary>
        private void savemychartButton_Click(object sender, EventArgs e)
        {
            // Only time-based charts can be saved to the library, and only when every series has
            // points.
            if (tabControl1.TabCount > 0 && this.Chart_DataSet.Tables[0].Columns[0].DataType.Equals(typeof(DateTime)))
            {
                foreach (Series s in chart1.Series)
                {
                    if (s.Points.Count <= 0)
                    {
                        MessageBox.Show("当前保存图表数据不完整，请保存完整图表");
                        return;
                    }
                }
                // chartSaveEvent is invoked without a null check, so a handler must be attached
                // before the button is used.
                chartSaveEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// 显示图表菜单
        /// </summary>
        private void savechartButton_MouseDown(object sender, MouseEventArgs e)
        {
            // A new export menu is built on every press and shown at the click point. The four
            // items call the same handlers as the context menu.
            ToolStripMenuItem[] temp = new ToolStripMenuItem[]{
                new ToolStripMenuItem("导出为图片",null,SaveChartToPicture),
                new ToolStripMenuItem("导出到excel",null,SaveChartToExcel),
                new ToolStripMenuItem("导出到剪贴板",null,SaveChartToClipboard),
                new ToolStripMenuItem("导出数据",null,SaveChartToExcelAsData),
            };

            ContextMenuStrip toolstri = new ContextMenuStrip();
            toolstri.Items.AddRange(temp);
            // Assigning the menu to the button also lets a right-click on the button show it
            // again.
            savechartButton.ContextMenuStrip = toolstri;//当用户点击时出现
            toolstri.Show(savechartButton, e.Location);
        }

        /// <summary>
        /// 绘图线条色板颜色
        /// </summary>
        public Color drawColor
        {
            // The drawing colour is not kept in a field; it is always read from the colour swatch.
            get
            {
                return this.DrawLineColor.SelectedColor;
            }
            set
            {
                this.DrawLineColor.SelectedColor = value;
            }
        }

        private void norronorCustomCombobox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The width items are the text "1" to "5", so the selected text is the width in
            // pixels.
            drawWidth = Convert.ToInt32(norronorCustomCombobox1.SelectedItem.ToString());
        }

        private void toolStripTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only '1' to '9' and Backspace. '0' is refused too, because the test rejects
            // any character at or below '0'.
            if (((e.KeyChar <= '0') || (e.KeyChar >= ':')) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Hides the tool-strip tip. For the zoom and pan buttons (MergeIndex 3), it also restores
        /// the idle icon, so a pressed icon does not stick when the pointer leaves while the button
        /// is held.
        /// </summary>
        private void toolStripButton_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip_fortoolstrip.Hide(this.toolStrip1);
            this.toolTip_fortoolstrip.Active = false;
            ToolStripButton b = (ToolStripButton)sender;
            if (b.MergeIndex == 3)
            {
                chartScaling_MouseUp(sender);
            }
        }

        /// <summary>
        /// The tip shows the hovered button's Text, which is set in InitializeComponent.
        /// </summary>
        private void toolStripButton_MouseEnter(object sender, EventArgs e)
        {
            ToolStripButton p_ToolStripButton = (ToolStripButton)sender;
            this.toolTip_fortoolstrip.Active = true;
            this.toolTip_fortoolstrip.Show(p_ToolStripButton.Text, this.toolStrip1);
        }

        /// <summary>
        /// 删除某一图表数据并移除相应的图表线
        /// </summary>
        /// <param name="dataForm"></param>
        public void DeleteChartData(DataPropertyForm dataForm)
        {
            // The form is passed to the tab control's ClosePageByTag. Each page's Tag holds its
            // DataPropertyForm, as InsertSeries sets it.
            tabControl1.ClosePageByTag(dataForm);
        }

        /// <summary>
        /// 修改某一图表数据并改变相应的图表线
        /// </summary>
        /// <param name="dataForm"></param>
        public void UpdateChartData(DataPropertyForm dataForm, Series line)
        {
            // Replaces the series stored under line.Name with the given one and points the form at
            // it. Nothing happens if either argument is null.
            if (dataForm != null && line != null)
            {
                dataForm.Tag = line;
                chart1.Series[line.Name] = line;
            }
        }


        public void ResetSeries()
        {
            // Rebuilds the collection in drawing order: areas (1), then columns (2), then
            // everything else (3). Later series are drawn on top, so lines stay visible over
            // columns and areas.
            Dictionary<Series, int> tempSeries = new Dictionary<Series, int>();
            foreach (Series s in chart1.Series)
            {
                switch (s.ChartType)
                {
                    case SeriesChartType.Column:
                        tempSeries.Add(s, 2);
                        break;
                    case SeriesChartType.Area:
                        tempSeries.Add(s, 1);
                        break;
                    default:
                        tempSeries.Add(s, 3);
                        break;
                }
            }
            chart1.Series.Clear();
            // orderby is a stable sort, so series within the same group keep their previous order.
            var result = from s in tempSeries orderby s.Value select s;
            foreach (KeyValuePair<Series, int> s in result)
            {
                chart1.Series.Add(s.Key);
            }
        }

        /// <summary>
        /// 改变鼠标指向曲线时的提示文本
        /// </summary>
        void chart_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // For a hovered point, the tooltip lists its date and, for each series, the Y value of
            // the first point with exactly the same X.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                string toolTip = "时间：";
                toolTip += DateTime.FromOADate(dp.XValue).ToString(DateFormat(Mode, TimeType));
                double yvalue = dp.XValue;
                // Every series is scanned, including auxiliary lines. Their values appear under
                // their own legend text when they share the X value.
                foreach (Series si in this.chart1.Series)
                {
                    foreach (DataPoint dpi in si.Points)
                    {
                        if (dpi.XValue == dp.XValue)
                        {
                            toolTip += "\n" + si.LegendText + "：" + dpi.YValues[0].ToString("f2");
                            break;
                        }
                    }
                }
                e.Text = toolTip;
            }
        }

        /// <summary>
        /// 鼠标离开图表
        /// </summary>
        private void chart1_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the chart hides the readouts and removes the point labels that OnMouseMove
            // remembered in each series' Tag.
            ClearAxisLabel();
            if (chart1.Series.Count > 0 && this.Chart_DataSet.Tables[0].Columns[0].DataType.Equals(typeof(DateTime)))
            {
                foreach (Series s in chart1.Series)
                {
                    s.Label = null;
                    DataPoint dt = (DataPoint)s.Tag;
                    if (dt != null)
                    {
                        dt.Label = null;
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标进入图表
        /// </summary>
        private void chart1_MouseEnter(object sender, EventArgs e)
        {
            // Entering the chart rescales the axes and decides which readouts may appear before
            // the first mouse move.
            ResetChartArea();
        }

        /// <summary>
        /// 手工更改时间控件的值
        /// </summary>
        private void OnDateTimeChanaged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 更改图表日期
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Rebinds every series to the picker range. It needs a time-based chart with series
            // and an UpdateEvent subscriber. bUpdateTime is set for the whole run, so tab closes
            // triggered along the way do not call ClearAll.
            if (chart1.Series.Count > 0 && this.Chart_DataSet.Tables[0].Columns[0].DataType.Equals(typeof(DateTime)) && UpdateEvent != null)
            {
                bUpdateTime = true;
                stackedChartCount = 0;
                DateTime beginTime = BeginTime;
                DateTime endTime = EndTime;
                // A start date after the end date changes nothing, although the stacked count has
                // already been reset.
                if (beginTime <= endTime)
                {
                    // The loop counts down because series without a table are removed as it goes.
                    for (int i = chart1.Series.Count - 1; i >= 0; i--)
                    {
                        Series s = chart1.Series[i];
                        DataTable table = Chart_DataSet.Tables[s.Name];
                        if (table != null)
                        {
                            foreach (TabPage page in tabControl1.TabPages)
                            {
                                DataPropertyForm a = (DataPropertyForm)page.Tag;
                                // The tab whose form points at this series is found by reference,
                                // not by name.
                                if (((Series)a.Tag).Equals(s))
                                {
                                    // Only the date parts of the picker values are used, so times
                                    // of day do not cut off the first or last day.
                                    DataTable newtable = NorronorTableData.GetDataTableFromDateTime(beginTime.Date, endTime.Date, table);
                                    s.Points.DataBind(newtable.AsEnumerable(), newtable.Columns[0].ColumnName, newtable.Columns[1].ColumnName, "");
                                    // AdditionalInfo is replaced with fresh max, min and average
                                    // lines for the new range and empty MA slots.
                                    a.AdditionalInfo = CalculationMaLines(newtable);
                                }
                            }
                        }
                        else
                        {
                            // Series with no table of their own, such as MA, min, max, average and
                            // option lines, are dropped from the chart here.
                            this.chart1.Series.RemoveAt(i);
                        }
                    }
                    // The axis interval is chosen again from the new point counts before
                    // subscribers are told about the update.
                    SettingChartAxisXInterval();
                    UpdateEvent(sender, e);
                }
                bUpdateTime = false;
            }
        }

        /// <summary>
        /// Renames the series' display only: the tab text, its form, column 1 of its table and the
        /// legend text. The tab and the series keep their Name, so lookups by the old key still
        /// work. It always returns true.
        /// </summary>
        protected bool ChartSeriesNameChanged(string old_name, string new_name)
        {
            // The tab is found by its Name, which stays the original series name even after
            // earlier renames.
            if (tabControl1.TabPages[old_name] != null)
            {
                ((DataPropertyForm)tabControl1.TabPages[old_name].Tag).LineName = new_name;
                tabControl1.TabPages[old_name].Text = new_name;
                // The table is also looked up by the old name, so its TableName must still match
                // the series Name.
                Chart_DataSet.Tables[old_name].Columns[1].ColumnName = new_name;
                ChartSeriesNameChanged_AuxiliaryLineInfo(old_name, new_name);//修改辅助信息中的数据名
            }
            int count = chart1.Series.Where(o => o.Name == old_name).Count();
            if (count > 0)
            {
                // The count check avoids using the name indexer when no series has that name.
                chart1.Series[old_name].LegendText = new_name;
            }
            return true;
        }

        /// <summary>
        /// Renames the legend text of the auxiliary lines. Slots 0 to 5 hold MA5, MA10, MA20, MA30,
        /// MA60 and MA120, the same order OnMaChanged uses. Any exception, for example a missing
        /// tab or a null line, is ignored.
        /// </summary>
        protected void ChartSeriesNameChanged_AuxiliaryLineInfo(string old_name, string new_name)
        {
            try
            {
                DataPropertyForm dataForm = (DataPropertyForm)tabControl1.TabPages[old_name].Tag;
                if (dataForm.AdditionalInfo.ma.Count() > 0)
                {
                    for (int i = 0; i < dataForm.AdditionalInfo.ma.Count(); i++)
                    {
                        if (dataForm.AdditionalInfo.ma[i] != null)
                        {
                            // The suffix comes from the slot index, not from the series' current
                            // name.
                            switch (i)
                            {
                                case 0:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA5";
                                    break;
                                case 1:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA10";
                                    break;
                                case 2:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA20";
                                    break;
                                case 3:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA30";
                                    break;
                                case 4:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA60";
                                    break;
                                case 5:
                                    dataForm.AdditionalInfo.ma[i].LegendText = new_name + "-MA120";
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                // Min, max and average lines get a new legend only if their series has a non-empty
                // Name.
                if (!string.IsNullOrEmpty(dataForm.AdditionalInfo.max.Name))
                {
                    dataForm.AdditionalInfo.max.LegendText = new_name + "-最大值";
                }
                if (!string.IsNullOrEmpty(dataForm.AdditionalInfo.min.Name))
                {
                    dataForm.AdditionalInfo.min.LegendText = new_name + "-最小值";
                }
                if (!string.IsNullOrEmpty(dataForm.AdditionalInfo.average.Name))
                {
                    dataForm.AdditionalInfo.average.LegendText = new_name + "-平均值";
                }
            }
            catch
            { }
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle borderRectangle = e.ClipRectangle;
            ControlPaint.DrawBorder(e.Graphics, borderRectangle, Color.FromArgb(205, 205, 205), ButtonBorderStyle.Solid);
        }
        public bool AutomaticallyUpdateMyChatData
        {
            get { return this.checkBox2.Checked; }
            set { this.checkBox2.Checked = value; }
        }

        /// <summary>
        /// 图表随时间自动更新
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the box moves the end date to today and rebinds, but only if the end date is
            // not already today. Unticking does nothing.
            if (checkBox2.Checked)
            {
                DateTime endTime = EndTime;
                if (endTime.Date != DateTime.Now.Date)
                {
                    EndTime = DateTime.Now;
                    button3_Click(this, new EventArgs());
                }
            }
        }

        #region NorronorImageCombobox的创建
        /// <summary>
        /// Fills the width list with five images and five items whose indexes match ("1" at index
        /// 0). It then hosts the combobox in the tool strip.
        /// </summary>
        private void SetNorronorImageCombobox()
        {
            imageList1.Images.Add(GalnoLinRC.线宽1);
            imageList1.Images.Add(GalnoLinRC.线宽2);
            imageList1.Images.Add(GalnoLinRC.线宽3);
            imageList1.Images.Add(GalnoLinRC.线宽4);
            imageList1.Images.Add(GalnoLinRC.线宽5);
            norronorCustomCombobox1.Items.Add("1");
            norronorCustomCombobox1.Items.Add("2");
            norronorCustomCombobox1.Items.Add("3");
            norronorCustomCombobox1.Items.Add("4");
            norronorCustomCombobox1.Items.Add("5");
            // Width 2 selects index 1, so the combobox starts in step with drawWidth.
            norronorCustomCombobox1.SelectedIndex = drawWidth - 1;
            ToolStripControlHost t = new ToolStripControlHost(norronorCustomCombobox1);
            t.AutoSize = false;
            t.Margin = new Padding(1, 0, 3, 0);
            t.Size = new Size(34, 22);
            t.MergeIndex = 1;
            // The width combobox goes right after the note button. SetNorronorDrawLineColor later
            // inserts at the same index, so the colour swatch ends up before it.
            this.toolStrip1.Items.Insert(this.toolStrip1.Items.IndexOf(toolStripButton_remark) + 1, t);
        }

        private void norronorCustomCombobox1_MouseEnter(object sender, EventArgs e)
        {
            norronorCustomCombobox1.HollImage = GalnoLinRC.线宽选中;
        }

        private void norronorCustomCombobox1_MouseLeave(object sender, EventArgs e)
        {
            norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
        }

        private void norronorCustomCombobox1_DropDownClosed(object sender, EventArgs e)
        {
            norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
        }

        private void norronorCustomCombobox1_MouseMove(object sender, MouseEventArgs e)
        {
            norronorCustomCombobox1.HollImage = GalnoLinRC.线宽选中;
        }

        private void textBox_OnlyData_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts '0' to '9', '.' and Backspace. It does not limit how many dots are typed.
            if (((e.KeyChar < '0') || ((e.KeyChar >= ':'))) && (e.KeyChar != (char)Keys.Back) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion

        #region 设置图表十字线颜色
        public Color MyChartCrossLineColor
        {
            get { return this.chartCrossLineColor.SelectedColor; }
            set { chartCrossLineColor.SelectedColor = value; }
        }
        #endregion

        #region 设置十字线可视光状态
        /// <summary>
        /// The setter also swaps the toggle button's icon, so the icon always shows the current
        /// state.
        /// </summary>
        public bool EnableChartCrossLine
        {
            get { return enableChartCrossLine; }
            set
            {
                enableChartCrossLine = value;
                if (enableChartCrossLine) toolStripenableMyChartCrossline.Image = GalnoLinRC.十字线显示;
                else toolStripenableMyChartCrossline.Image = GalnoLinRC.十字线隐藏;
            }
        }
        #endregion

        #region 创建图表操作颜色色板
        /// <summary>
        /// The cross-hair colour swatch is placed right after the cross-hair toggle. MergeIndex 2
        /// matches that button's group.
        /// </summary>
        private void SetNorronorMyChartCrossLineColor()
        {
            ToolStripControlHost t = new ToolStripControlHost(chartCrossLineColor);
            t.AutoSize = false;
            t.Margin = new Padding(1, 0, 0, 0);
            t.Size = new Size(19, 19);
            t.MergeIndex = 2;
            this.toolStrip1.Items.Insert(this.toolStrip1.Items.IndexOf(toolStripenableMyChartCrossline) + 1, t);
        }

        /// <summary>
        /// Uses MergeIndex 1, the same group as the drawing tools.
        /// </summary>
        public void SetNorronorDrawLineColor()
        {
            ToolStripControlHost t = new ToolStripControlHost(DrawLineColor);
            t.AutoSize = false;
            t.Margin = new Padding(1, 0, 0, 0);
            t.Size = new Size(19, 19);
            t.MergeIndex = 1;
            this.toolStrip1.Items.Insert(this.toolStrip1.Items.IndexOf(toolStripButton_remark) + 1, t);
        }

        #endregion

        private void toolStripenableMyChartCrossline_Click(object sender, EventArgs e)
        {
            EnableChartCrossLine = !enableChartCrossLine;
        }

        private void HideTheCrossLineOfChart()
        {
            // Turns off user cursor interaction and makes both cursor lines transparent.
            // OnMouseMove sets the colour again the next time the cross-hair is shown.
            chart1.ChartAreas[0].CursorX.IsUserEnabled = false;
            chart1.ChartAreas[0].CursorY.IsUserEnabled = false;
            chart1.ChartAreas[0].CursorX.LineColor = Color.Transparent;
            chart1.ChartAreas[0].CursorY.LineColor = Color.Transparent;
        }

        /// <summary>
        ///计算均值与均线
        /// </summary>
        public DataPropertyForm.AuxiliaryLineInfo CalculationMaLines(DataTable newtable)
        {
            // Builds the horizontal max, min and average lines for one table, each a two-point
            // series from the earliest to the latest date. The six MA slots start as null.
            DataPropertyForm.AuxiliaryLineInfo info = new DataPropertyForm.AuxiliaryLineInfo();
            info.max = new Series();
            info.min = new Series();
            info.average = new Series();
            info.ma = new Series[6];
            for (int i = 0; i < info.ma.Length; i++)
            {
                info.ma[i] = null;
            }

            // An empty table returns the three series with no points.
            if (newtable.Rows.Count > 0)
            {
                //时间格式要调节
                DateTime dtmin = newtable.AsEnumerable().Min(o => Convert.ToDateTime(o[newtable.Columns[0].ColumnName]));
                double ymin = newtable.AsEnumerable().Min(o => Convert.ToDouble(o[newtable.Columns[1].ColumnName]));
                DateTime dtmax = newtable.AsEnumerable().Max(o => Convert.ToDateTime(o[newtable.Columns[0].ColumnName]));
                double ymax = newtable.AsEnumerable().Max(o => Convert.ToDouble(o[newtable.Columns[1].ColumnName]));
                double yaver = newtable.AsEnumerable().Average(o => Convert.ToDouble(o[newtable.Columns[1].ColumnName]));
                // For example, values 3, 7 and 5 give a max line at 7, a min line at 3 and an
                // average line at 5, each spanning the table's first to last date.
                info.max.Points.AddXY(dtmin, ymax);
                info.max.Points.AddXY(dtmax, ymax);
                info.min.Points.AddXY(dtmin, ymin);
                info.min.Points.AddXY(dtmax, ymin);
                info.average.Points.AddXY(dtmin, yaver);
                info.average.Points.AddXY(dtmax, yaver);
            }
            return info;
        }

        /// <summary>
        /// This property can only be written; it just enables or disables the save-to-library
        /// button.
        /// </summary>
        public bool CanSaveToMyChart
        {
            set
            {
                if (value)
                {
                    savemychartButton.Enabled = true;
                }
                else
                {
                    savemychartButton.Enabled = false;
                }
            }
        }
        /// <summary>
        /// This property can only be written; it shows or hides the whole date panel, including the
        /// pickers, the refresh button and the "latest data" box.
        /// </summary>
        public bool CanChangeDate
        {
            set
            {
                if (value)
                {
                    this.panel_Date.Visible = true;
                }
                else
                {
                    this.panel_Date.Visible = false;
                }
            }
        }

        /// <summary>
        /// 图表坐标轴的一些设置
        /// </summary>
        private void IntializationChartAxis()
        {
            // Blanks every unit, interval, max and min field of the axis settings control.
            norronorChartAxisAttribute1.AxisLeftUnit = "";
            norronorChartAxisAttribute1.AxisLeftInterval = "";
            norronorChartAxisAttribute1.AxisLeftMax = "";
            norronorChartAxisAttribute1.AxisLeftMin = "";
            norronorChartAxisAttribute1.AxisRightUnit = "";
            norronorChartAxisAttribute1.AxisRightInterval = "";
            norronorChartAxisAttribute1.AxisRightMax = "";
            norronorChartAxisAttribute1.AxisRightMin = "";
        }

        /// <summary>
        /// 以下的方法是将图表坐标轴设置的各类事件与图表的设置连接起来
        /// </summary>
        private void SetChartAxis()
        {
            // Connects the axis settings control to the chart. Units become the axis titles.
            // Interval, max and min entries are checked against the data extremes before they are
            // applied. The max and min handlers return true when the value is taken.
            norronorChartAxisAttribute1.AxisLeftUnitChanged += (object sender, EventArgs e) =>
            {
                ChartArea k = chart1.ChartAreas[0];
                if (k != null)
                {
                    k.AxisY.Title = sender.ToString();
                }
            };
            norronorChartAxisAttribute1.AxisRightUnitChanged += (object sender, EventArgs e) =>
            {
                ChartArea k = chart1.ChartAreas[0];
                if (k != null)
                {
                    k.AxisY2.Title = sender.ToString();
                }
            };
            norronorChartAxisAttribute1.AxisLeftIntervalChanged += (object sender, EventArgs e) =>
            {
                // An empty interval sets 0, so the axis goes back to choosing its own interval.
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    // Accepts a positive integer without a leading zero, or a decimal with one or
                    // two fractional digits. For example, "5" and "0.25" pass, while "05" and
                    // "1.234" fail.
                    Regex regex = new Regex(@"^(([1-9]\d*)|([0-9]+\.[0-9]{1,2}))$");//double正则验证 
                    // The interval must be smaller than the absolute data maximum. For example,
                    // with a maximum of 120, "50" is applied and "200" is ignored.
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) < Math.Abs(chartMaxYvalue))
                    {
                        this.chart1.ChartAreas[0].AxisY.Interval = Convert.ToDouble(sender.ToString());
                    }
                }
                else
                {
                    this.chart1.ChartAreas[0].AxisY.Interval = 0;
                }
            };
            norronorChartAxisAttribute1.AxisRightIntervalChanged += (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    Regex regex = new Regex(@"^(([1-9]\d*)|([0-9]+\.[0-9]{1,2}))$");//double正则验证 
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) < Math.Abs(chartMaxY2value))
                    {
                        this.chart1.ChartAreas[0].AxisY2.Interval = Convert.ToDouble(sender.ToString());
                    }
                }
                else
                {
                    this.chart1.ChartAreas[0].AxisY2.Interval = 0;
                }
            };
            norronorChartAxisAttribute1.AxisLeftMaxChanged += (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    // Accepts an optional minus sign, digits, and an optional dot followed by more
                    // digits, as in "-3.5" or "12.". Exponents and a leading ".5" do not match.
                    Regex regex = new Regex(@"^[-]?\d+[.]?\d*$");//double正则验证 
                    // The new maximum must exceed the lowest data value. For example, with data
                    // from 10 to 80, "5" is refused and "100" is allowed.
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) > chartMinYvalue)
                    {
                        // It must also stay above a minimum that has already been set. A NaN
                        // minimum means the axis chooses its own.
                        if (chart1.ChartAreas[0].AxisY.Minimum.Equals(double.NaN) || (chart1.ChartAreas[0].AxisY.Minimum < Convert.ToDouble(sender.ToString())))
                        {
                            this.chart1.ChartAreas[0].AxisY.Maximum = Convert.ToDouble(sender.ToString());
                            return true;
                        }
                    }
                }
                else
                {
                    // An empty entry sets NaN, so the axis maximum goes back to automatic.
                    this.chart1.ChartAreas[0].AxisY.Maximum = double.NaN;
                    return true;
                }
                return false;
            };
            norronorChartAxisAttribute1.AxisRightMaxChanged += (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    Regex regex = new Regex(@"^[-]?\d+[.]?\d*$");//double正则验证 
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) > chartMinY2value)
                    {
                        if (chart1.ChartAreas[0].AxisY2.Minimum.Equals(double.NaN) || (chart1.ChartAreas[0].AxisY2.Minimum < Convert.ToDouble(sender.ToString())))
                        {
                            this.chart1.ChartAreas[0].AxisY2.Maximum = Convert.ToDouble(sender.ToString());
                            return true;
                        }
                    }
                }
                else
                {
                    this.chart1.ChartAreas[0].AxisY2.Maximum = double.NaN;
                    return true;
                }
                return false;
            };
            norronorChartAxisAttribute1.AxisLeftMinChanged += (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    Regex regex = new Regex(@"^[-]?\d+[.]?\d*$");//double正则验证 
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) < chartMaxYvalue)
                    {
                        if (chart1.ChartAreas[0].AxisY.Maximum.Equals(double.NaN) || (chart1.ChartAreas[0].AxisY.Maximum > Convert.ToDouble(sender.ToString())))
                        {
                            this.chart1.ChartAreas[0].AxisY.Minimum = Convert.ToDouble(sender.ToString());
                            return true;
                        }
                    }
                }
                else
                {
                    this.chart1.ChartAreas[0].AxisY.Minimum = double.NaN;
                    return true;
                }
                return false;
            };
            norronorChartAxisAttribute1.AxisRightMinChanged += (object sender, EventArgs e) =>
            {
                if (!string.IsNullOrEmpty(sender.ToString().Trim()))
                {
                    Regex regex = new Regex(@"^[-]?\d+[.]?\d*$");//double正则验证 
                    if (regex.IsMatch(sender.ToString()) && Convert.ToDouble(sender.ToString()) < chartMaxY2value)
                    {
                        if (chart1.ChartAreas[0].AxisY2.Maximum.Equals(double.NaN) || (chart1.ChartAreas[0].AxisY2.Maximum > Convert.ToDouble(sender.ToString())))
                        {
                            this.chart1.ChartAreas[0].AxisY2.Minimum = Convert.ToDouble(sender.ToString());
                            return true;
                        }
                    }
                }
                else
                {
                    this.chart1.ChartAreas[0].AxisY2.Minimum = double.NaN;
                    return true;
                }
                return false;
            };
        }
        /// <summary>
        /// NaN marks "no data yet" for all four Y extremes.
        /// </summary>
        private void ClearChartMYvalue()
        {
            chartMaxYvalue = double.NaN;
            chartMinYvalue = double.NaN;
            chartMaxY2value = double.NaN;
            chartMinY2value = double.NaN;
        }
        /// <summary>
        /// 图表轴极值的计算
        /// </summary>
        private void MaximumValueCalculation()
        {
            // Recomputes the Y extremes from scratch. Every series with points counts, including
            // auxiliary lines, and each one adds to its own axis. For example, left series ranging
            // 2–9 and 5–20 give a left minimum of 2 and a maximum of 20.
            ClearChartMYvalue();
            foreach (Series s in chart1.Series)
            {
                if (s.Points.Count > 0)
                {
                    // Any axis type other than Primary counts towards the right-axis extremes.
                    if (s.YAxisType == AxisType.Primary)
                    {
                        //计算左轴的极值
                        double maxY1 = s.Points.FindMaxByValue().YValues[0];
                        double minY1 = s.Points.FindMinByValue().YValues[0];
                        if (chartMaxYvalue.Equals(Double.NaN) || chartMaxYvalue < maxY1) chartMaxYvalue = maxY1;
                        if (chartMinYvalue.Equals(Double.NaN) || chartMinYvalue > minY1) chartMinYvalue = minY1;
                    }
                    else
                    {
                        //计算右轴的极值
                        double maxY2 = s.Points.FindMaxByValue().YValues[0];
                        double minY2 = s.Points.FindMinByValue().YValues[0];
                        if (chartMaxY2value.Equals(Double.NaN) || chartMaxY2value < maxY2) chartMaxY2value = maxY2;
                        if (chartMinY2value.Equals(Double.NaN) || chartMinY2value > minY2) chartMinY2value = minY2;
                    }
                }
            }
        }
        /// <summary>
        /// 在弹窗上插入坐标轴设置窗体
        /// </summary>
        private void InsertNorronorChartAxisAttribute()
        {
            // Hosts the axis settings panel in a drop-down without margins or padding. The
            // drop-down is shown and hidden once during construction.
            ToolStripControlHost t = new ToolStripControlHost(panel_ChartAxisAttribute);
            t.Margin = Padding.Empty;
            t.Padding = Padding.Empty;
            t.AutoSize = false;
            toolStripDropDown.Padding = Padding.Empty;
            toolStripDropDown.Items.Add(t);
            // For Mono: its ToolStripControlHost neither moves the hidden panel from its designer location nor shows it
            panel_ChartAxisAttribute.Location = Point.Empty;
            panel_ChartAxisAttribute.Visible = true;
            // Closing the drop-down restores the trigger label's normal background, undoing the
            // highlight set when it opened.
            toolStripDropDown.Closed += (object sender, ToolStripDropDownClosedEventArgs e1) =>
            {
                label_ChartAxisAttribute.BackColor = Color.FromArgb(241, 241, 241);
            };
            // Showing and then hiding the drop-down once during construction lets later hovers
            // reuse it.
            DropDownNorronorChartAxisAttribute();
            toolStripDropDown.Hide();
        }
        /// <summary>
        /// 执行弹窗
        /// </summary>
        private void DropDownNorronorChartAxisAttribute()//执行弹窗
        {
            // The drop-down opens just below the trigger label, in coordinates of the label's
            // parent panel.
            toolStripDropDown.Show(this.label_ChartAxisAttribute.Parent, new Point(this.label_ChartAxisAttribute.Location.X, this.label_ChartAxisAttribute.Location.Y + label_ChartAxisAttribute.Height));
            toolStripDropDown.Focus();
        }
        /// <summary>
        /// 坐标轴鼠标悬浮时两事件一齐执行
        /// </summary>
        private void label_ChartAxisAttribute_MouseEnter(object sender, EventArgs e)
        {
            // Used for both hover and click, so either action opens the drop-down and highlights
            // the label.
            DropDownNorronorChartAxisAttribute();
            label_ChartAxisAttribute.BackColor = Color.FromArgb(211, 224, 244);
        }
        /// <summary>
        /// 设置坐标轴的单边框形状
        /// </summary>
        private void label_ChartAxisAttribute_Paint(object sender, PaintEventArgs e)
        {
            Rectangle borderRectangle = e.ClipRectangle;
            ControlPaint.DrawBorder(e.Graphics, borderRectangle, Color.FromArgb(205, 205, 205), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Zooms or pans by moving the picker range and rebinding. The button picks which
        /// ChartScaling subclass computes the new range with factor 0.2. The result is clamped to
        /// the known data extremes.
        /// </summary>
        private void ChartScaling_Click(object sender, EventArgs e)
        {
            ChartScaling chartScaling = new ChartScaling();
            if (sender.Equals(toolStripButton_enLarge))
            {
                chartScaling = new ChartScaling_enlarge();
            }
            else if (sender.Equals(toolStripButton_narrow))
            {
                chartScaling = new ChartScaling_narrow();
            }
            else if (sender.Equals(toolStripButton_toLeft))
            {
                chartScaling = new ChartScaling_toleft();
            }
            else if (sender.Equals(toolStripButton_toRight))
            {
                chartScaling = new ChartScaling_toright();
            }
            // Both variables first get the end date. The next line then overwrites the minimum
            // with the begin date.
            double XmaxtimeOA, Xmintimeoa = XmaxtimeOA = (EndTime).ToOADate();
            Xmintimeoa = (BeginTime).ToOADate();
            // Panning right at the data's end, or left at its start, does nothing.
            if ((sender.Equals(toolStripButton_toRight) && XmaxtimeOA >= chartMaxXvalue) || (sender.Equals(toolStripButton_toLeft) && Xmintimeoa <= chartMinXvalue))
            {
                return;
            }
            // The range is passed by ref, and the scaling object writes the new bounds back into
            // it.
            chartScaling.ScalingCalculation(ref Xmintimeoa, ref XmaxtimeOA, 0.2);
            BeginTime = DateTime.FromOADate(Xmintimeoa).Date;
            EndTime = DateTime.FromOADate(XmaxtimeOA).Date;
            // Bounds beyond the data are clamped. For example, a new start before the earliest
            // data date becomes that date. If the extremes are still NaN, these tests are false
            // and nothing is clamped.
            if (Xmintimeoa <= chartMinXvalue)
            {
                BeginTime = DateTime.FromOADate(chartMinXvalue).Date;
            }
            if (XmaxtimeOA >= chartMaxXvalue)
            {
                EndTime = DateTime.FromOADate(chartMaxXvalue).Date;
            }
            // Rebinding applies the new range and raises UpdateEvent, just as the refresh button
            // does.
            button3_Click(this, new EventArgs());
        }
        /// <summary>
        /// Applies one scaling step and rebinds. If the X axis bounds did not change, it steps
        /// again from the already-moved range.
        /// </summary>
        private void MoveChartSeries(ChartScaling scaling, double min, double max)
        {
            double temp_min = min;
            double temp_max = max;
            scaling.ScalingCalculation(ref temp_min, ref temp_max, 0.2);
            BeginTime = DateTime.FromOADate(temp_min).Date;
            EndTime = DateTime.FromOADate(temp_max).Date;
            if (temp_min <= chartMinXvalue)
            {
                BeginTime = DateTime.FromOADate(chartMinXvalue).Date;
            }
            if (temp_max >= chartMaxXvalue)
            {
                EndTime = DateTime.FromOADate(chartMaxXvalue).Date;
            }
            double right = chart1.ChartAreas[0].AxisX.Maximum;
            double left = chart1.ChartAreas[0].AxisX.Minimum;
            button3_Click(this, new EventArgs());
            // Recursion goes on for as long as the rebinding leaves the X axis minimum and maximum
            // exactly where they were.
            if (chart1.ChartAreas[0].AxisX.Maximum == right && chart1.ChartAreas[0].AxisX.Minimum == left)
            {
                MoveChartSeries(scaling, temp_min, temp_max);
            }
        }
        private void toolStripButton_MouseUp(object sender, MouseEventArgs e)
        {
            chartScaling_MouseUp(sender);
        }

        /// <summary>
        /// Shows the pressed icon while the mouse is held. MouseUp, or leaving the button, restores
        /// the idle icon.
        /// </summary>
        private void toolStripButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender.Equals(toolStripButton_enLarge))
            {
                this.toolStripButton_enLarge.Image = GalnoLinRC.图表放大按下;
            }
            else if (sender.Equals(toolStripButton_narrow))
            {
                this.toolStripButton_narrow.Image = GalnoLinRC.图表缩小按下;
            }
            else if (sender.Equals(toolStripButton_toLeft))
            {
                this.toolStripButton_toLeft.Image = GalnoLinRC.图表左移按下;
            }
            else if (sender.Equals(toolStripButton_toRight))
            {
                this.toolStripButton_toRight.Image = GalnoLinRC.图表右移按下;
            }
        }
        /// <summary>
        /// Restores the idle icon of whichever zoom or pan button is passed in. Any other sender is
        /// ignored.
        /// </summary>
        private void chartScaling_MouseUp(object sender)
        {
            if (sender.Equals(toolStripButton_enLarge))
            {
                this.toolStripButton_enLarge.Image = GalnoLinRC.图表放大默认;
            }
            else if (sender.Equals(toolStripButton_narrow))
            {
                this.toolStripButton_narrow.Image = GalnoLinRC.图表缩小默认;
            }
            else if (sender.Equals(toolStripButton_toLeft))
            {
                this.toolStripButton_toLeft.Image = GalnoLinRC.图表左移默认;
            }
            else if (sender.Equals(toolStripButton_toRight))
            {
                this.toolStripButton_toRight.Image = GalnoLinRC.图表右移默认;
            }
        }

        /// <summary>
        /// While the chart has focus, minus, Down and Subtract zoom out, plus, Up and Add zoom in,
        /// and Left and Right pan.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (chart1.Focused)
            {
                Keys key = keyData;
                switch (key)
                {
                    case Keys.OemMinus:
                        ChartScaling_Click(toolStripButton_narrow, new EventArgs());
                        break;
                    case Keys.Down:
                        ChartScaling_Click(toolStripButton_narrow, new EventArgs());
                        break;
                    case Keys.Subtract:
                        ChartScaling_Click(toolStripButton_narrow, new EventArgs());
                        break;
                    case Keys.Oemplus:
                        ChartScaling_Click(toolStripButton_enLarge, new EventArgs());
                        break;
                    case Keys.Up:
                        ChartScaling_Click(toolStripButton_enLarge, new EventArgs());
                        break;
                    case Keys.Add:
                        ChartScaling_Click(toolStripButton_enLarge, new EventArgs());
                        break;
                    case Keys.Separator:
                        break;
                    case Keys.Left:
                        ChartScaling_Click(toolStripButton_toLeft, new EventArgs());
                        break;
                    case Keys.Oemcomma:
                        break;
                    case Keys.Right:
                        ChartScaling_Click(toolStripButton_toRight, new EventArgs());
                        break;
                    default:
                        break;
                }
                // Every key is reported as handled while the chart is focused, including unmapped
                // ones, so none of them reaches other handlers.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Focuses the chart so keyboard zoom works at once, and applies the background for the
        /// current watermark setting.
        /// </summary>
        private void MyChartForm_Load(object sender, EventArgs e)
        {
            chart1.Select();
            // 设置版权
            SetCopyright();
        }

        /// <summary>
        /// Maps mode and granularity to the date format used by axis labels, readouts and tooltips.
        /// Normal shows the year. Pie, None and other modes fall back to full dates.
        /// </summary>
        private string DateFormat(ChartMode mode, TimeUpdate timetype)
        {
            string minStep = string.Empty;
            switch (mode)
            {
                case ChartMode.Normal:
                    switch (timetype)
                    {
                        case TimeUpdate.Day:
                            minStep = "yyyy-MM-dd";
                            break;
                        case TimeUpdate.Month:
                            minStep = "yyyy-MM";
                            break;
                        case TimeUpdate.Year:
                            minStep = "yyyy";
                            break;
                        default:
                            minStep = "yyyy-MM-dd";
                            break;
                    }
                    break;
                // FalsityYear leaves the year out of the format. Every granularity other than
                // Month uses month and day.
                case ChartMode.FalsityYear:
                    switch (timetype)
                    {
                        case TimeUpdate.Month:
                            minStep = "MM";
                            break;
                        case TimeUpdate.Day:
                            minStep = "MM-dd";
                            break;
                        default:
                            minStep = "MM-dd";
                            break;
                    }
                    break;
                default:
                    minStep = "yyyy-MM-dd";
                    break;
            }
            return minStep;
        }

        public enum DrawTime
        {
            Begin, //第一次绘制
            Moving,//拖动
            End,   //完成绘制
        }

        public delegate void DrawEvent(Point pt, DrawTime drawT);

        /// <summary>
        /// 声明一个存储X值得结构体
        /// </summary>
        public struct ChartPostion
        {
            public double X;
            public double Y;
        }

        /// <summary>
        /// SetLineType changes only series whose Tag equals Data.
        /// </summary>
        public enum LineFlag
        {
            Data,
            User
        }

        /// <summary>
        /// FalsityMonth is handled by no switch in this class, so it always takes the default
        /// branches.
        /// </summary>
        public enum ChartMode
        {
            Normal,
            Pie,
            None,
            FalsityYear,
            FalsityMonth,
            // 同比：各年数据共用一条不带年份的X轴，显示方式与FalsityYear相同
            YearOnYearBasis = FalsityYear,
        }

        /// <summary>
        /// If any series has 8 or more points, the axis chooses its own interval. Otherwise every
        /// single unit of the current granularity gets a label. For example, 5 monthly points give
        /// one label per month.
        /// </summary>
        public void SettingChartAxisXInterval()
        {
            foreach (Series s in chart1.Series)
            {
                // The method returns at the first series with enough points, so the loop only
                // checks whether any such series exists.
                if (s.Points.Count >= 8)
                {
                    chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
                    chart1.ChartAreas[0].AxisX.Interval = Double.NaN;
                    return;
                }
            }
            // A fixed interval of 1 is combined with the unit type chosen below.
            chart1.ChartAreas[0].AxisX.Interval = 1;
            switch (Mode)
            {
                case ChartMode.Normal:
                    switch (TimeType)
                    {
                        case TimeUpdate.Day:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Days;
                            break;
                        case TimeUpdate.Month:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Months;
                            break;
                        case TimeUpdate.Year:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Years;
                            break;
                        default:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
                            break;
                    }
                    break;
                case ChartMode.FalsityYear:
                    switch (TimeType)
                    {
                        case TimeUpdate.Month:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Months;
                            break;
                        case TimeUpdate.Day:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Days;
                            break;
                        default:
                            chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
                            break;
                    }
                    break;
                default:
                    chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
                    break;
            }
        }

        /// <summary>
        /// 图表线条数据头尾日期判断
        /// </summary>
        public void SetChartAreaXvalue(DataTable datatable)
        {
            // Widens the stored X extremes to cover the table's column 0, which must convert to
            // DateTime. An empty table leaves them unchanged.
            if (datatable.Rows.Count > 0)
            {
                double minValue, maxValue;
                DateTime minvalue = datatable.AsEnumerable().Min(o => Convert.ToDateTime(o[0]));
                minValue = minvalue.ToOADate();
                maxValue = datatable.AsEnumerable().Max(o => Convert.ToDateTime(o[0])).ToOADate();
                //把两个值存着方便比较
                if (chartMaxXvalue.Equals(Double.NaN) || chartMaxXvalue < maxValue) chartMaxXvalue = maxValue;
                if (chartMinXvalue.Equals(Double.NaN) || chartMinXvalue > minValue) chartMinXvalue = minValue;
            }
        }
        /// <summary>
        /// ClearAll calls this, so the next series can set fresh extremes.
        /// </summary>
        public void ClearChartAxisXValue()
        {
            chartMaxXvalue = Double.NaN;
            chartMinXvalue = Double.NaN;
        }
        /// <summary>
        /// Gives callers the chart itself. The setter only replaces the field; the chart shown on
        /// the control stays the same.
        /// </summary>
        public Chart NorronorChart
        {
            get { return this.chart1; }
            set { this.chart1 = value; }
        }

        /// <summary>
        /// 清除坐标轴字体
        /// </summary>
        private void ClearAxisLabel()
        {
            // Hides all three readouts and empties their text.
            label_Y.Visible = false;
            label_Y2.Visible = false;
            label_X.Visible = false;
            label_Y.Text = "";
            label_X.Text = "";
            label_Y2.Text = "";
        }
        /// <summary>
        /// 实例化注释
        /// </summary>
        protected void InstantiationAnnotation(MouseEventArgs e)
        {
            // Creates the annotation for the active tool. Text first asks for its content. Erase
            // creates nothing and removes the annotation under the pointer. Any created shape is
            // configured, added and sized to the press point before dragging starts.
            SelectedAnnotation = InstantiationAnnotation(PaintingAnnotationName);
            // The text dialog runs inside mouse-down. isLableInsert tells PaintAnnotation to place
            // the text once at the press point and then end the tool.
            if (PaintingAnnotationName == "Text")
            {
                LableDialog lableDialog = InsertLableTextInChart(e.Location);
                if (lableDialog != null)
                {
                    PaintAnnotation((TextAnnotation)SelectedAnnotation, lableDialog.LableText, lableDialog.LabelTextColor, new Font("宋体", lableDialog.LabelTextFontSize, GraphicsUnit.Point));
                    toolStripButton_remark.Image = GalnoLinRC.color_1;
                    isLableInsert = true;
                }
            }
            else if (PaintingAnnotationName == "Erase")
            {
                // With erase, SelectedAnnotation is null, so the block below is skipped and
                // nothing new is added.
                RemoveAnnotation(e);
            }
            // point_start must be set before PaintAnnotation runs, because line, rectangle and
            // ellipse sizes are measured from it.
            if (SelectedAnnotation != null)
            {
                point_start = e.Location;
                IsPaintingAnnotation = true;
                MyChartForm.SettingAnnotation(SelectedAnnotation, this.drawColor, this.drawWidth, PaintingAnnotationName, chart1, true);
                chart1.Annotations.Add(SelectedAnnotation);
                PaintAnnotation(e);
            }
        }
        /// <summary>
        /// 设置绘图属性
        /// </summary>
        protected static void SettingAnnotation(Annotation anno, Color lineColor, int lineWidth, string annoName, Chart chart, bool enableEditing)
        {
            // Tying the annotation to area 0's axes, with IsSizeAlwaysRelative false, makes X, Y,
            // Width and Height data values rather than percentages. The tool name is stored in Tag
            // for saving.
            anno.AxisX = chart.ChartAreas[0].AxisX;
            anno.AxisY = chart.ChartAreas[0].AxisY;
            anno.ClipToChartArea = chart.ChartAreas[0].Name;
            // With this false, Width and Height are read in axis units, the same units
            // PaintAnnotation computes.
            anno.IsSizeAlwaysRelative = false;
            anno.AnchorAlignment = ContentAlignment.MiddleCenter;
            if (enableEditing)
            {
                anno.AllowMoving = true;
                anno.AllowResizing = true;
                anno.AllowSelecting = true;
            }
            else
            {
                anno.AllowMoving = false;
                anno.AllowResizing = false;
                anno.AllowSelecting = false;
            }
            anno.BackColor = Color.Transparent;
            anno.LineColor = lineColor;
            anno.LineWidth = lineWidth;
            // WriteAnnotationToXml uses this Tag as the element name, and InstantiationAnnotation
            // maps it back when reading.
            anno.Tag = annoName;
        }
        /// <summary>
        /// 根据名称实例化批注
        /// </summary>
        public static Annotation InstantiationAnnotation(string annotationName)
        {
            // Returns a new annotation for a tool name. "ArrowLine" is a LineAnnotation with an
            // arrow end cap. "Erase" and any unknown name return null.
            Annotation anno = null;
            switch (annotationName)
            {
                case "Line":
                    anno = new LineAnnotation();
                    break;
                case "ArrowLine":
                    anno = new LineAnnotation();
                    LineAnnotation la = (LineAnnotation)anno;
                    la.EndCap = LineAnchorCapStyle.Arrow;
                    break;
                case "Rectangle":
                    anno = new RectangleAnnotation();
                    break;
                case "Ellipse":
                    anno = new EllipseAnnotation();
                    break;
                case "Horizontal":
                    anno = new HorizontalLineAnnotation();
                    break;
                case "Vertical":
                    anno = new VerticalLineAnnotation();
                    break;
                case "Text":
                    anno = new TextAnnotation();
                    break;
                case "Erase":
                default:
                    break;
            }
            return anno;
        }
        /// <summary>
        /// 绑定注释的属性
        /// </summary>
        public static void BindingAnnotation(Annotation annotation, double x, double y, double width, double height)
        {
            // Copies position and size straight onto the annotation, in whatever units
            // SettingAnnotation set up.
            annotation.X = x;
            annotation.Y = y;
            annotation.Width = width;
            annotation.Height = height;
        }
        /// <summary>
        /// 存储注释到文件
        /// </summary>
        public XmlElement WriteAnnotationToXml()
        {
            // Returns null when the chart has no annotations. Otherwise it returns an element
            // owned by a new XmlDocument, which the caller must import before appending it to
            // another document.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement ele = null;
            if (chart1.Annotations.Count > 0)
            {
                ele = xmlDoc.CreateElement("Annotation");
                foreach (Annotation anno in chart1.Annotations)
                {
                    // The element name is the tool name from Tag, so only annotations created
                    // through SettingAnnotation can be written.
                    XmlElement ele1 = xmlDoc.CreateElement(anno.Tag.ToString());
                    // Numbers are written with the current culture, and ReadAnnotationFromXml
                    // parses them the same way, so both must run under the same culture.
                    ele1.SetAttribute("X", anno.X.ToString());
                    ele1.SetAttribute("Y", anno.Y.ToString());
                    ele1.SetAttribute("Width", anno.Width.ToString());
                    ele1.SetAttribute("Height", anno.Height.ToString());
                    ele1.SetAttribute("Color", System.Drawing.ColorTranslator.ToHtml(anno.LineColor));
                    ele1.SetAttribute("LineWidth", anno.LineWidth.ToString());
                    switch (anno.Tag.ToString())
                    {
                        case "Text":
                            ele1.SetAttribute("ForeText", ((TextAnnotation)anno).Text);
                            ele1.SetAttribute("ForeColor", System.Drawing.ColorTranslator.ToHtml(((TextAnnotation)anno).ForeColor));
                            ele1.SetAttribute("FontSize", ((TextAnnotation)anno).Font.Size.ToString());
                            break;
                        default:
                            break;
                    }
                    ele.AppendChild(ele1);
                }
            }
            return ele;
        }
        /// <summary>
        /// 从文件中提取数据绘制注释
        /// </summary>
        public static Chart ReadAnnotationFromXml(XmlElement elem, Chart chart, bool enableEditing)
        {
            // Rebuilds annotations from child elements and adds them to the given chart. X, Y and
            // LineWidth must be present and numeric, or Convert throws. Unknown element names are
            // skipped.
            foreach (XmlElement ele in elem.ChildNodes)
            {
                string name = ele.Name;
                double x = Convert.ToDouble(ele.GetAttribute("X"));
                double y = Convert.ToDouble(ele.GetAttribute("Y"));
                double width = Double.NaN;
                // A missing or unreadable Width or Height parses to 0, because TryParse sets its
                // output to 0 when it fails.
                Double.TryParse(ele.GetAttribute("Width"), out width);
                double height = Double.NaN;
                Double.TryParse(ele.GetAttribute("Height"), out height);
                System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(ele.GetAttribute("Color"));
                int lineWidth = Convert.ToInt32(ele.GetAttribute("LineWidth"));
                // The element name selects the annotation type, which reverses the Tag naming used
                // when writing.
                Annotation a = InstantiationAnnotation(name);
                if (a != null)
                {
                    SettingAnnotation(a, color, lineWidth, name, chart, enableEditing);
                    BindingAnnotation(a, x, y, width, height);
                    switch (name)
                    {
                        case "Text":
                            string text = ele.GetAttribute("ForeText");
                            Color color1 = System.Drawing.ColorTranslator.FromHtml(ele.GetAttribute("ForeColor"));
                            double fontSize = Convert.ToDouble(ele.GetAttribute("FontSize"));
                            PaintAnnotation((TextAnnotation)a, text, color1, new Font("宋体", (float)fontSize, GraphicsUnit.Point));
                            break;
                        default:
                            break;
                    }
                    chart.Annotations.Add(a);
                }
            }
            return chart;
        }
        /// <summary>
        /// 更改文本批注上的文本内容
        /// </summary>
        protected static void PaintAnnotation(TextAnnotation anno, string annoText, Color annoForeColor, Font annoFont)
        {
            // Sets the text, colour and font of a text annotation. Both the dialog path and the
            // XML reader use it.
            anno.Text = annoText;
            anno.ForeColor = annoForeColor;
            anno.Font = annoFont;
        }
        /// <summary>
        /// 移出注释
        /// </summary>
        protected void RemoveAnnotation(MouseEventArgs e)
        {
            // Removes the annotation under the pointer, if any. A click on anything else does
            // nothing.
            if (chart1.HitTest(e.X, e.Y).ChartElementType == ChartElementType.Annotation)
            {
                Annotation anno = (Annotation)chart1.HitTest(e.X, e.Y).Object;
                chart1.Annotations.Remove(anno);
            }
        }
        /// <summary>
        /// 清除所有的注释
        /// </summary>
        private void ClearAnnotations()
        {
            // Also ends any active tool and drawing state, so the cleared chart starts with no
            // tool selected.
            chart1.Annotations.Clear();
            PaintingAnnotationName = "";
            IsPaintingAnnotation = false;
            isLableInsert = false;
        }
        /// <summary>
        /// 绘制注释
        /// </summary>
        protected void PaintAnnotation(MouseEventArgs e)
        {
            // Sizes SelectedAnnotation from the drag, in data units. The switch uses the runtime
            // type name, so a subclass of these annotation types would match no case.
            point_end = e.Location;
            double xCoordinate = Double.NaN;
            double yCoordinate = Double.NaN;
            double width = Double.NaN;
            double height = Double.NaN;
            // Width and height are end minus start in axis values. They become negative when
            // dragging left, and also for Y when dragging upward on screen.
            switch (SelectedAnnotation.GetType().Name)
            {
                case "LineAnnotation":
                    {
                        xCoordinate = chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        yCoordinate = chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        // For example, a drag from day 100 to day 130 on X and from value 40 down
                        // to 25 on Y gives a width of 30 and a height of -15.
                        width = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_end.X) - this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        height = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_end.Y) - this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        break;
                    }
                case "EllipseAnnotation":
                    {
                        double newX = chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        double newY = chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        xCoordinate = newX;
                        yCoordinate = newY;
                        width = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_end.X) - this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        height = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_end.Y) - this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        break;
                    }
                case "RectangleAnnotation":
                    {
                        double newX = chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        double newY = chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        xCoordinate = newX;
                        yCoordinate = newY;
                        width = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_end.X) - this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                        height = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_end.Y) - this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                        break;
                    }
                case "HorizontalLineAnnotation":
                    {
                        // A horizontal line spans the whole X range at the pointer's Y value. Its
                        // height is the fixed value 100.
                        xCoordinate = this.chart1.ChartAreas[0].AxisX.Minimum;
                        yCoordinate = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_end.Y);
                        width = this.chart1.ChartAreas[0].AxisX.Maximum - this.chart1.ChartAreas[0].AxisX.Minimum;
                        height = 100;
                        break;
                    }
                case "VerticalLineAnnotation":
                    {
                        // A vertical line sits at the pointer's X value and spans the whole Y
                        // range, with a width of 1.
                        xCoordinate = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_end.X);
                        yCoordinate = this.chart1.ChartAreas[0].AxisY.Minimum;
                        width = 1;
                        height = this.chart1.ChartAreas[0].AxisY.Maximum - this.chart1.ChartAreas[0].AxisY.Minimum;
                        break;
                    }
                case "TextAnnotation":
                    {
                        // Text is placed only once, at the press point, after which the tool turns
                        // itself off.
                        if (isLableInsert)
                        {
                            xCoordinate = chart1.ChartAreas[0].AxisX.PixelPositionToValue(point_start.X);
                            yCoordinate = chart1.ChartAreas[0].AxisY.PixelPositionToValue(point_start.Y);
                            width = Double.NaN;
                            height = Double.NaN;
                            isLableInsert = false;
                            PaintingAnnotationName = "";
                            IsPaintingAnnotation = false;
                        }
                        break;
                    }
                default:
                    break;
            }
            // The computed values are applied even when a case left them as NaN.
            MyChartForm.BindingAnnotation(SelectedAnnotation, xCoordinate, yCoordinate, width, height);
        }

        /// <summary>
        /// 画图控制移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chart1_AnnotationPositionChanging(object sender, AnnotationPositionChangingEventArgs e)
        {
            // While a shape is being stretched, the library's own drag is held at the current
            // position, so only PaintAnnotation changes the shape's size.
            if (IsPaintingAnnotation)
            {
                e.NewLocationX = e.Annotation.X;
                e.NewLocationY = e.Annotation.Y;
            }
        }
    }
}
