/*
 * Builds the analysis page: an embedded HTML menu on the left and, on the right, either the
 * analysis tool view or the "my charts" view. Chart layouts come from two XML files, loaded as
 * placeholder entries first and then filled in on worker threads, with each finished chart handed
 * back to the UI thread for relayout. The views and the worker threads share each view's chart
 * collection, and the my-charts collection is locked around reads and writes. Page width decides
 * how many chart columns both views use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Windows.Forms.DataVisualization.Charting;


using GalnoLin.Data;
using GalnoLin.Analysis.MyChart;
using GalnoLin.Analysis.Formula;
using GalnoLin.Analysis.Interfaces;


namespace GalnoLin.Analysis
{
    [ComVisibleAttribute(true)]
    public partial class AnalysisDefaultPage : Form
    {
        /// <summary>
        /// The analysis tool view, hosted inside panel1 by SwitchToIndexView; its
        /// DataAnalysisCollection is filled by LoadNorronorFx and updated by the loading threads.
        /// </summary>
        protected AnalysisToolView indexView = new AnalysisToolView();

        protected IndustryIndexView industryView = new IndustryIndexView();
        /// <summary>
        /// The "my charts" view, hosted inside panel1 by SwitchToMyChartData; its
        /// myChartInforamtionCollection is read and written by worker threads under a lock on that
        /// collection.
        /// </summary>
        protected AnalysisMyCharView inmychartdataView = new AnalysisMyCharView();

        //所有框图的Xml路径
        private string xmlpath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Data", "NorronorFxData.xml");
        protected List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Loading threads started by LoadNorronorFx(variety, theme), named variety + theme; the
        /// name blocks a second load of the same pair, and each thread removes itself when done.
        /// Always locked before use.
        /// </summary>
        private List<Thread> threadList = new List<Thread>();

        public event EventHandler<CustomEventArgs<BaseFormula>> onEditChartEvent;
        public AnalysisDefaultPage()
        {
            // Setting ObjectForScripting to this class, which is COM-visible, lets the page's
            // script reach its public members through window.external.
            InitializeComponent();

            webBrowser1.ObjectForScripting = this;
        }

        /// <summary>
        /// 当前选择的品种名称
        /// </summary>
        public string selectedvarietyname;
        /// <summary>
        /// 当前选择的主题名称
        /// </summary>
        public string selectedthemename;
        /// <summary>
        /// Last worker thread started for a variety and theme; threadList keeps track of all of
        /// them.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Worker thread that fills every my-charts entry, started by LoadNorronorMyChartData().
        /// </summary>
        private Thread thread_mychart;
        public void SwitchToIndexView()
        {
            // A Form must have TopLevel turned off before it can be added to another control's
            // Controls, or WinForms throws.
            if (indexView.TopLevel)
            {
                indexView.TopLevel = false;
            }

            indexView.Parent = panel1;

            // Clearing first means panel1 only ever shows one view at a time.
            this.panel1.Controls.Clear();
            this.panel1.Controls.Add(indexView);
            this.indexView.Dock = DockStyle.Fill;
            this.indexView.Visible = true;

            // Hooked only while the delegate is null, so switching views again and again does not
            // add the same handler twice.
            if (indexView.Addmap_items == null)
            {
                indexView.Addmap_items+=new AnalysisToolView.AddMapItems(LoadNorronorFx);
            }
            if (indexView.reSetNorronorFxChart == null)
            {
                indexView.reSetNorronorFxChart += new AnalysisToolView.ReSetNorronorFxChart(ReLoadNorronorFxData);
            }
        }
        /// <summary>
        /// Same hosting steps as SwitchToIndexView, but this view's charts are pushed into it again
        /// on every switch.
        /// </summary>
        public void SwitchToMyChartData()
        {
            if (inmychartdataView.TopLevel)
            {
                inmychartdataView.TopLevel = false;
            }

            inmychartdataView.Parent = panel1;

            this.panel1.Controls.Clear();
            this.panel1.Controls.Add(inmychartdataView);
            this.inmychartdataView.Dock = DockStyle.Fill;
            this.inmychartdataView.Visible = true;
            if (inmychartdataView.reSetChart==null)
            {
                inmychartdataView.reSetChart += new AnalysisMyCharView.ReSetChart(ReloadNorronorMyChartData);
            }
            inmychartdataView.LoadIntoMyChartViews(this, new EventArgs());
        }


        private void AnalysisDefaultPage_Load(object sender, EventArgs e)
        {
            string filename = Application.ExecutablePath;
            filename = Path.GetDirectoryName(filename);
            filename = Path.Combine(filename, "Data", "UI", "html_menu", "datafxcl.html");

            filename = filename.Replace('\\', '/');
            filename = "file:///" + filename.Replace(':', '|');

            webBrowser1.Url = new Uri(filename);

            // Both views recompute the column count whenever they are resized, because that is
            // when they relayout.
            indexView.SizeChanged += new System.EventHandler((sender_size, e_size) =>
            {
                JustNorronorFxColumnCount();
            });

            inmychartdataView.SizeChanged+=new System.EventHandler((sender_size,e_size)=>{
                JustNorronorFxColumnCount();
            });

            // Hooked after Url is set; the menu click it performs can only run once the document
            // has loaded.
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);  
        }

        /// <summary>
        /// Finds the first li whose class is exactly "m_li cur1" and clicks its first h2, so the
        /// page starts with that menu item selected. If no li matches, nothing is clicked.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            var lis = webBrowser1.Document.GetElementsByTagName("li");
            foreach (HtmlElement n in lis)
            {
                if (n.GetAttribute("className").Equals("m_li cur1"))
                {
                    n.GetElementsByTagName("h2")[0].InvokeMember("click");
                    break;
                }
            }
        }
        /// <summary>
        /// Maps a menu label to a view; any other text, null or empty, leaves the panel unchanged.
        /// </summary>
        public void ShowItem(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (name == "布瑞克分析")
                {
                    SwitchToIndexView();
                }
                else if (name == "我的图库")
                {
                    SwitchToMyChartData();
                }
            }
        }
        private void AnalysisDefaultPage_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Write-only; sets the same count on both views so they stay in step.
        /// </summary>
        public int ColumnCount
        {
            set
            {
                this.indexView.ColumnCount = value;
                this.inmychartdataView.ColumnCount = value;
            }
        }

        /// <summary>
        /// Picks columns from the page width: up to 1500 gives 2, up to 2100 gives 3, wider gives
        /// 4; a width of 1800 gives 3. Then it calls each view's button1_Click so it relayouts with
        /// the new count.
        /// </summary>
        private void JustNorronorFxColumnCount()
        {
            if (this.Size.Width <= 1500)
            {
                this.ColumnCount = 2;
            }
            else if (this.Width <= 2100)
            {
                this.ColumnCount = 3;
            }
            else
            {
                this.ColumnCount = 4;
            }

            if (indexView != null)
                indexView.button1_Click(indexView, new EventArgs());

            if (inmychartdataView != null)
                inmychartdataView.button1_Click(inmychartdataView, new EventArgs());
        }

        #region 加载BricFx

        /// <summary>
        /// Fixes the item height at 300, then reads the chart definitions from the
        /// NorronorFxData.xml file beside the executable. A missing file throws from the FileStream
        /// constructor.
        /// </summary>
        public void LoadNorronorFx()
        {
            indexView.ItemHeight = 300;

            FileStream fs = new FileStream(xmlpath, FileMode.Open, FileAccess.Read);
            LoadNorronorFx(fs);
            fs.Close();
            return;
        }


        /// <summary>
        /// 从数据流中加载数据
        /// </summary>
        /// <param name="s"></param>
        public void LoadNorronorFx(Stream s)
        {
            // A null stream leaves DataAnalysisCollection as it was.
            if (s != null)
            {
                XmlDocument document = new XmlDocument();
                document.Load(s);
                XmlElement root = document.DocumentElement;

                // Builds variety Name → theme Name → chart list from a three-level XML tree
                // (variety, theme, chart). Dictionary.Add throws on a repeated variety name, or a
                // repeated theme name within one variety.
                var itemsCollection = new Dictionary<string, Dictionary<string, AnalysisToolView.SupplyAndDemandItem>>();

                foreach (XmlElement variety in root.ChildNodes)
                {
                    var varietyItem = new Dictionary<string, AnalysisToolView.SupplyAndDemandItem>();

                    foreach (XmlElement theme in variety.ChildNodes)
                    {
                        AnalysisToolView.SupplyAndDemandItem item = new AnalysisToolView.SupplyAndDemandItem();
                        item.infoText = theme.GetAttribute("Title");
                        List<AnalysisToolView.ChartInformation> charList = new List<AnalysisToolView.ChartInformation>();
                        foreach (XmlElement chart in theme.ChildNodes)
                        {
                            // Only the title and text are set at this stage; the series are built
                            // later by LoadVarietyInfoItem, once the chart's Series collection is
                            // still empty.
                            NorronorChartObject bct = new NorronorChartObject();
                            bct.SetInformation(chart.GetAttribute("Title"), chart.GetAttribute("Text"));
                            charList.Add(new AnalysisToolView.ChartInformation() { XMLInformation = chart, XMLchart = bct.OwnerChart, XmlChartName = chart.GetAttribute("Title") });
                        }

                        item.XMLCharts = charList;
                        varietyItem.Add(theme.GetAttribute("Name"), item);
                    }
                    itemsCollection.Add(variety.GetAttribute("Name"), varietyItem);
                }


                // Replaces the whole collection at once, so the view never sees a half-built tree.
                indexView.DataAnalysisCollection = itemsCollection;
            }
        }



        /// <summary>
        /// 在图库中选出指定品种和主题，由此载入
        /// </summary>
        public void ShowNorronorFx(string variety, string theme)
        {
            indexView.ShowTheme(variety, theme);
        }

        /// <summary>
        /// 开启一个线程载入指定品种和主题的数据
        /// </summary>
        public void LoadNorronorFx(string variety, string theme)
        {
            // Recorded so the worker thread can tell whether its pair is still the one on screen
            // before pushing relayouts.
            selectedvarietyname = variety;
            selectedthemename = theme;
            VarietyAndTheme vat = new VarietyAndTheme { Variety = variety, Theme = theme };
            thread = new Thread(new ParameterizedThreadStart(LoadVarietyAndTheme));
            string threadname = variety + theme;
            lock (threadList)
            {
                // At most 16 threads can run at once (the check allows up to 15 already in the
                // list), and a pair already loading is skipped; in either case the new Thread
                // object is never started.
                if (threadList.Count <= 15 && threadList.FirstOrDefault(o => o.Name == threadname) == null)
                {
                    thread.Name = variety + theme;
                    threadList.Add(thread);
                    thread.Start(vat);
                }
            }
        }

        /// <summary>
        /// 在线程中加载市场指数中指定品种和主题的数据
        /// </summary>
        /// <param name="sender"></param>
        public void LoadVarietyAndTheme(object sender)
        {
            // Runs on a worker thread. Throws KeyNotFoundException if the variety or theme is not
            // in DataAnalysisCollection.
            string threadname = Thread.CurrentThread.Name;
            VarietyAndTheme vat = (VarietyAndTheme)sender;
            var result = indexView.DataAnalysisCollection[vat.Variety][vat.Theme];

            //当前流程是：由上到下，由左到右依次加载每一个图表。
            MethodInvoker del = null;
            // Charts load in list order, which the view shows top to bottom and left to right.
            for (int i = 0; i < result.XMLCharts.Count; i++)
            {
                // Only charts with no series are built, so a pair that was fully loaded before
                // costs nothing but the relayout calls.
                if (result.XMLCharts[i].XMLchart.Series.Count <= 0)
                {

                    var xmlchart = new AnalysisToolView.ChartInformation();
                    xmlchart.XMLInformation = result.XMLCharts[i].XMLInformation;
                    xmlchart.XmlChartName = result.XMLCharts[i].XmlChartName;
                    xmlchart.XMLchart = LoadVarietyInfoItem(xmlchart.XMLInformation);


                    // Writes into the same list that result.XMLCharts refers to, so the relayout
                    // below reads the new entry.
                    indexView.DataAnalysisCollection[vat.Variety][vat.Theme].XMLCharts[i] = xmlchart;
                }

                // If the user has moved to another pair, loading goes on but that pair's charts
                // are not relaid out on screen.
                if (selectedvarietyname == vat.Variety && selectedthemename == vat.Theme)
                {
                    if (del == null)
                    {
                        // The delegate is built once but reads i when it runs; Invoke waits for
                        // the UI thread, so it always sees the current i.
                        del = new MethodInvoker(() => { LoadSingleChart(result.XMLCharts[i].XmlChartName); });
                    }
                    this.Invoke(del);
                }
            }
            // Removing the thread frees its name and one of the slots used by the limit in
            // LoadNorronorFx.
            lock (threadList)
            {
                threadList.Remove(Thread.CurrentThread);
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke; the object parameter carries the chart name.
        /// </summary>
        private void LoadSingleChart(object sender)
        {
            string chartName = (string)sender;
            indexView.RelayoutSingleChart(chartName);

        }

        /// <summary>
        ///载入指定品种和主题的图表对象
        /// </summary>
        /// <param name="xmlChart"></param>
        /// <returns></returns>
        public Chart LoadVarietyInfoItem(XmlElement xmlChart)
        {
            // Returns null when xmlChart is null; otherwise builds a full chart from one chart
            // element's child nodes.
            Chart newchart = null;
            if (xmlChart != null)
            {
                NorronorChartObject chartObject = new NorronorChartObject();


                //项目标题与文本
                XmlAttribute title = xmlChart.GetAttributeNode("Title");
                XmlAttribute text = xmlChart.GetAttributeNode("Text");



                //项目库线语
                if (xmlChart.GetAttributeNode("LineDock") != null)
                {
                    XmlAttribute linedock = xmlChart.GetAttributeNode("LineDock");
                    chartObject.LineDock = linedock.Value;
                }


                // Annotation children are read straight onto the chart. Any other child is a data
                // group, and the first group that fails to load clears the whole object and stops
                // the loop.
                foreach (XmlElement lineItem in xmlChart.ChildNodes)
                {
                    if (lineItem.Name == "Annotation")
                    {
                        chartObject.OwnerChart = MyChartForm.ReadAnnotationFromXml(lineItem, chartObject.OwnerChart,false);
                        continue;
                    }

                    //获取对应的表格
                    if (!LoadComputItems(lineItem, ref chartObject))
                    {
                        //失败则清空
                        chartObject.Clear();
                        break;
                    }
                }

                // Title and Text are read from the element with no null check, so both attributes
                // must be present.
                chartObject.SetInformation(title.Value, text.Value);
                chartObject.OwnerChart.Tag = chartObject;


                /*重新为图表绘制提供支持*/
                Dictionary<Series,int> tempDic = new Dictionary<Series,int>();
                // Ranks series so areas come first (1), columns next (2) and all other types last
                // (3). Series later in the collection are drawn over earlier ones, so areas stay
                // behind bars and lines.
                foreach (Series s in chartObject.OwnerChart.Series)
                {
                    switch (s.ChartType)
                    {
                        case SeriesChartType.Area:
                        {
                            tempDic.Add(s, 1);
                            break;
                        }
                        case SeriesChartType.Column:
                        {
                            tempDic.Add(s, 2);
                            break;
                        }
                        default:
                        {
                            tempDic.Add(s, 3);
                            break;
                        }
                    }
                }
                // The series are removed and added back in ranked order. OrderBy keeps the
                // original order within each rank, so two line series keep their order.
                chartObject.OwnerChart.Series.Clear();

                var sortedresult = tempDic.OrderBy(s => s.Value);
                foreach(var s in sortedresult)
                {
                    chartObject.OwnerChart.Series.Add(s.Key);
                }
                newchart = chartObject.OwnerChart;
                // The chart is named after its title; RelayoutSingleChart and the my-charts
                // collection look charts up by that title.
                newchart.Name = title.Value;
            }
            return newchart;
            
        }

        /// <summary>
        /// 载入公式项
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public bool LoadComputItems(XmlNode xmlNode, ref NorronorChartObject norronorCO)
        {
            // Returns true only when every series in this group loads without an exception;
            // otherwise returns false and chartObject may hold the series added before the
            // failure.
            bool res = false;
            if (xmlNode != null)
            {
                IComputObject item = null;
                NorronorTableData.TableOP op1 = null;
                LineProperty chartArg = LineProperty.Empty;


                //载入时间和最后时间
                DateTime t = DateTime.Now;
                // Today as a yyyymmdd integer (year*10000 + month*100 + day), so dates compare as
                // plain numbers against timeBegin.
                int timeEnd = t.Year * 10000 + t.Month * 100 + t.Day;
                // timeBegin is required: it is dereferenced here and parsed as an integer for
                // every Insert below.
                XmlAttribute timeBegin = xmlNode.Attributes["timeBegin"];
                norronorCO.BeginTime = timeBegin.Value;
                if (xmlNode.Attributes["timeEnd"] != null)
                {
                    XmlAttribute timeEnd_attr = xmlNode.Attributes["timeEnd"];
                    norronorCO.EndTime = timeEnd_attr.Value;

                    // An explicit end date is used as given, and "0" also marks the chart for
                    // automatic updating. With no timeEnd at all, the chart is also updated
                    // automatically, and the end defaults to today.
                    timeEnd = int.Parse(timeEnd_attr.Value);
                    if (timeEnd_attr.Value == "0")
                    {
                        norronorCO.AutomaticallyUpdateMyChatData = true;
                    }
                }
                else
                {
                    norronorCO.AutomaticallyUpdateMyChatData = true;

                }

                // Any exception while reading the series is swallowed, and only res being false
                // reports it.
                try
                {
                    //载入组合对象
                    if (xmlNode.Name.Equals("ComputObject"))
                    {
                        // Only "Dec" and "Div" pick an operator; any other OP value leaves op1
                        // null.
                        XmlAttribute opInfo = xmlNode.Attributes["OP"];
                        if (opInfo.Value.Equals("Dec"))
                        {
                            op1 = new NorronorTableData.TableOP(NorronorTableData.Dec_OP);
                        }
                        else if (opInfo.Value.Equals("Div"))
                        {
                            op1 = new NorronorTableData.TableOP(NorronorTableData.Div_OP);
                        }
                        foreach (XmlNode item2 in xmlNode.ChildNodes)
                        {
                            // Each child needs exactly two operand elements; otherwise
                            // LoadComputTable returns null, and that null is passed on to Insert.
                            item = LoadComputTable(item2, op1);
                            chartArg = LoadChartArgs(item2);
                            // The line properties are applied only when Insert accepts the series.
                            if (norronorCO.Insert(item, int.Parse(timeBegin.Value), timeEnd, chartArg.name))
                            {
                                norronorCO.SetLineProperty(chartArg.name, chartArg);
                            }
                        }
                    }
                    else
                    {
                        foreach (XmlNode item1 in xmlNode.ChildNodes)
                        {
                            // A plain group's child wraps the table element, so its first child is
                            // what LoadSingleTable reads, while the wrapper holds the line
                            // attributes.
                            item = LoadSingleTable(item1.FirstChild);
                            chartArg = LoadChartArgs(item1);
                            norronorCO.Insert(item, int.Parse(timeBegin.Value), timeEnd, chartArg.name);
                            norronorCO.SetLineProperty(chartArg.name, chartArg);
                        }

                    }
                    res = true;
                }
                catch
                {
                }
            }
            return res;
        }

        /// <summary>
        /// 修改图表时更新图表数据
        /// </summary>
        public void ReLoadNorronorFxData(string variety, string theme, string chart_name)
        {
            // Queued on the UI thread with BeginInvoke so the caller does not wait. The nested
            // Invoke below runs from that same thread, so it runs at once.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                var xmlChart = from d in this.indexView.DataAnalysisCollection[variety][theme].XMLCharts
                               where d.XmlChartName == chart_name
                               select d;

                // A chart that already has series is not rebuilt; the call then only relayouts it.
                // An unknown chart name also skips the rebuild.
                if (xmlChart.Count() > 0 && xmlChart.First().XMLchart.Series.Count == 0)
                {
                    var chartImageItem = new AnalysisToolView.ChartInformation();
                    chartImageItem.XMLInformation = xmlChart.First().XMLInformation;
                    chartImageItem.XmlChartName = xmlChart.First().XmlChartName;
                    chartImageItem.XMLchart = LoadVarietyInfoItem(chartImageItem.XMLInformation);

                    var list = this.indexView.DataAnalysisCollection[variety][theme].XMLCharts;
                    // The list is indexed by position, so the new entry replaces the old one in
                    // place and the chart keeps its slot in the layout.
                    int index = list.FindIndex(o => o.XmlChartName == chart_name);

                
                    this.indexView.DataAnalysisCollection[variety][theme].XMLCharts[index] = chartImageItem;
                }

                this.Invoke(new MethodInvoker(() =>
                {
                    this.indexView.RelayoutSingleChart(chart_name);
                }));
            }));
        }

        /// <summary>
        /// 载入表格
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public IComputObject LoadSingleTable(XmlNode xmlNode)
        {
            // Reads a table id from the element's text and a column name from its Column
            // attribute. If the text is not a text node, the id stays 0, and a null node returns
            // null.
            IComputObject temp = null;
            if (xmlNode != null)
            {
                XmlNode nodevalue = xmlNode.FirstChild;
                XmlAttribute attr_Column = xmlNode.Attributes["Column"];

                int id = 0;
                if (nodevalue.NodeType == XmlNodeType.Text)
                {
                    id = int.Parse(nodevalue.Value);
                }
                temp = new SingleComput
                {

                    id = id,
                    name = attr_Column.Value
                };
            }
            return temp;

        }

        /// <summary>
        /// 载入公式表格
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static IComputObject LoadComputTable(XmlNode xmlNode, NorronorTableData.TableOP op)
        {
            // Builds a two-operand object: the first child is the left side and the second the
            // right side, each with a text id and a Column attribute. With any other child count,
            // or a non-text value, it returns null.
            ComputObject temp = null;
            if (xmlNode != null)
            {
                int ca = xmlNode.ChildNodes.Count;
                if (ca == 2)
                {
                    //左侧
                    XmlAttribute attr_Column1 = xmlNode.ChildNodes[0].Attributes["Column"];
                    XmlNode nodevalue1 = xmlNode.ChildNodes[0].FirstChild;

                    //右侧
                    XmlAttribute attr_Column2 = xmlNode.ChildNodes[1].Attributes["Column"];
                    XmlNode nodevalue2 = xmlNode.ChildNodes[1].FirstChild;

                    if (nodevalue1.NodeType == XmlNodeType.Text && nodevalue2.NodeType == XmlNodeType.Text)
                    {
                        int id1 = int.Parse(nodevalue1.Value);
                        int id2 = int.Parse(nodevalue2.Value);

                        temp = new ComputObject
                        {
                            id_left = id1,
                            id_right = id2,
                            columnName_Left = attr_Column1.Value,
                            columnName_Right = attr_Column2.Value,
                            op = op
                        };
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// 载入图表属性
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static LineProperty LoadChartArgs(XmlNode xmlNode)
        {
            // Returns LineProperty.Empty for a null node. Name, type, axis, color and unit are set
            // only when Name, Type, Unit and AxisY are all present.
            LineProperty chartArg = LineProperty.Empty;
            if (xmlNode != null)
            {
                XmlAttribute attr_Name = xmlNode.Attributes["Name"];
                XmlAttribute attr_Type = xmlNode.Attributes["Type"];
                XmlAttribute attr_Unit = xmlNode.Attributes["Unit"];
                XmlAttribute attr_AxisY = xmlNode.Attributes["AxisY"];
                XmlAttribute attr_Color = xmlNode.Attributes["Color"];

                if (attr_Name != null && attr_Type != null && attr_Unit != null && attr_AxisY != null)
                {
                    //图表名称
                    chartArg.name = attr_Name.Value;

                    #region 属性

                    //线条类型
                    if (attr_Type.Value.Equals("线状图"))
                    {
                        chartArg.lineType = SeriesChartType.Line;
                    }
                    else if (attr_Type.Value.Equals("柱状图"))
                    {
                        chartArg.lineType = SeriesChartType.Column;
                    }
                    else if (attr_Type.Value.Equals("堆积图"))
                    {
                        chartArg.lineType = SeriesChartType.StackedArea;
                    }
                    else if (attr_Type.Value.Equals("点状图"))
                    {
                        chartArg.lineType = SeriesChartType.Point;
                    }
                    else if (attr_Type.Value.Equals("扇形图"))
                    {
                        chartArg.lineType = SeriesChartType.Pie;
                    }
                    else if (attr_Type.Value.Equals("柱状堆积图"))
                    {
                        chartArg.lineType = SeriesChartType.StackedColumn;
                    }
                    else if (attr_Type.Value.Equals("面积图"))
                    {
                        chartArg.lineType = SeriesChartType.Area;
                    }

                    //线条所属坐标
                    if (attr_AxisY.Value.Equals("Primary"))
                    {
                        chartArg.yType = AxisType.Primary;
                    }
                    else if (attr_AxisY.Value.Equals("Secondary"))
                    {
                        chartArg.yType = AxisType.Secondary;
                    }

                    if (xmlNode.Attributes["Color"] != null)
                    {
                        // A color containing '[' is not parsed, and the default color is kept; any
                        // other value goes through ColorTranslator.FromHtml.
                        if (!attr_Color.Value.Contains("["))
                        {
                            chartArg.color = System.Drawing.ColorTranslator.FromHtml(attr_Color.Value);
                        }
                    }
                        

                    //线条单位
                    chartArg.unit = attr_Unit.Value;

                    #endregion

                }

                // MALines and IsHide are read even when the required attributes are missing, and
                // are stored as the raw strings.
                if (xmlNode.Attributes["MALines"] != null)
                {
                    chartArg.malines = xmlNode.Attributes["MALines"].Value;
                }

                if (xmlNode.Attributes["IsHide"] != null)
                {
                    chartArg.isHide = xmlNode.Attributes["IsHide"].Value;
                }


            }
            return chartArg;
        }


        #endregion

        #region 加载MyChart

        /// <summary>
        /// Creates a placeholder entry for each element in MyChartData.xml, keyed by Title, then
        /// starts a thread to build their series. A repeated Title throws from Add.
        /// </summary>
        public void LoadNorronorMyChartData()
        {
            inmychartdataView.ItemHeight = 300;

            string xmlpath = Application.ExecutablePath;
            xmlpath = Path.Combine(Path.GetDirectoryName(xmlpath), "Data", "MyChartData.xml");
            XmlDocument document = new XmlDocument();
            document.Load(xmlpath);
            XmlElement root = document.DocumentElement;

            foreach (XmlElement chart in root.ChildNodes)
            {
                NorronorChartObject bct = new NorronorChartObject();
                bct.SetInformation(chart.GetAttribute("Title"), chart.GetAttribute("Text"));


                inmychartdataView.myChartInforamtionCollection.Add(chart.GetAttribute("Title"), new AnalysisToolView.ChartInformation() { XMLInformation = chart, XMLchart = bct.OwnerChart, XmlChartName = chart.GetAttribute("Title") });
            }
            thread_mychart = new Thread(new ParameterizedThreadStart(LoadNorronorMyChartData));
            thread_mychart.Start();
        }

        /// <summary>
        /// 开启一个线程载入我的图表中每一个图表元素
        /// </summary>
        /// <param name="sender"></param>
        public void LoadNorronorMyChartData(object sender)
        {
            // The entries are copied under the collection lock, so the loop works on a stable list
            // while the view may change the collection.
            var xmlchartlist = ToListLocked(inmychartdataView.myChartInforamtionCollection);
            MethodInvoker del = null;
            //载入项目
            for (int i = 0; i < xmlchartlist.Count; i++)
            {
                bool needLoad;
                var xmlchart = new AnalysisToolView.ChartInformation();
                lock (inmychartdataView.myChartInforamtionCollection)
                {
                    // Checks and copies under the lock, builds the chart outside it so the UI is
                    // not blocked during the load, then takes the lock again to store the result.
                    needLoad = inmychartdataView.myChartInforamtionCollection[xmlchartlist[i].Key].XMLchart.Series.Count == 0;
                    if (needLoad)
                    {
                        xmlchart.XMLInformation = inmychartdataView.myChartInforamtionCollection[xmlchartlist[i].Key].XMLInformation;
                        xmlchart.XmlChartName = inmychartdataView.myChartInforamtionCollection[xmlchartlist[i].Key].XmlChartName;
                    }
                }
                if (needLoad)
                {
                    xmlchart.XMLchart = LoadVarietyInfoItem(xmlchart.XMLInformation);

                    lock (inmychartdataView.myChartInforamtionCollection)
                    {
                        inmychartdataView.myChartInforamtionCollection[xmlchartlist[i].Key] = xmlchart;
                    }
                }


                // Without a window handle, Invoke would throw, so relayouts are skipped until the
                // form exists.
                if (this.IsHandleCreated)
                {
                    if (del == null)
                    {
                        // Built once, and like the index-view delegate it reads the current i,
                        // because Invoke blocks until it has run.
                        del = new MethodInvoker(() => { LoadMySingleChart(xmlchartlist[i].Key); });
                    }
                    this.Invoke(del);
                }

            }
        }

        /// <summary>
        /// Locks on the sequence object itself, the same object the other my-charts code locks, and
        /// returns a copy taken while it is held.
        /// </summary>
        private static List<T> ToListLocked<T>(IEnumerable<T> source)
        {
            lock (source)
            {
                return source.ToList();
            }
        }

        private void LoadMySingleChart(string chartName)
        {
            inmychartdataView.RelayoutSingleChart(chartName);
        }

        /// <summary>
        /// 重新加载我的图表中的数据
        /// </summary>
        /// <param name="chartName"></param>
        public void ReloadNorronorMyChartData(string chartName)
        {

            // For a known chart, the entry is rebuilt from its stored XML on the UI thread and the
            // method returns early. For an unknown chart, the entry is read from MyChartData.xml
            // and added.
            if (inmychartdataView.myChartInforamtionCollection.Keys.Contains(chartName))
            {
                /*加入原有的对应键，执行重绘图表的方法*/
                var del = new MethodInvoker(delegate()
                {
                    AnalysisToolView.ChartInformation info = new AnalysisToolView.ChartInformation();
                    lock (inmychartdataView.myChartInforamtionCollection)
                    {
                        info.XMLInformation = inmychartdataView.myChartInforamtionCollection[chartName].XMLInformation;
                    }
                    info.XMLchart = LoadVarietyInfoItem(info.XMLInformation);
                
                    lock (inmychartdataView.myChartInforamtionCollection)
                    {
                        this.inmychartdataView.myChartInforamtionCollection[chartName] = info;
                    }
                    if (this.IsHandleCreated)
                    {

                        this.Invoke(new MethodInvoker(() => { LoadMySingleChart(chartName); }));
                    }

                });
                this.BeginInvoke(del);
                return;
            }
            else
            {
                string xmlpath = Application.ExecutablePath;
                xmlpath = Path.Combine(Path.GetDirectoryName(xmlpath), "Data", "MyChartData.xml");
                XmlDocument document = new XmlDocument();
                document.Load(xmlpath);
                XmlElement root = document.DocumentElement;

                // Looks for an Info element with a matching Title anywhere in the file. If none
                // matches, chartXML is null and the next line throws.
                XmlElement chartXML = (XmlElement)document.SelectSingleNode("//Info[@Title = " + ToXPathLiteral(chartName) + "]");

                XmlAttribute title = chartXML.Attributes["Title"];

                AnalysisToolView.ChartInformation cir = new AnalysisToolView.ChartInformation();
                cir .XMLInformation = chartXML;
                cir .XmlChartName = chartName;
                cir .XMLchart = LoadVarietyInfoItem(chartXML);

                lock (inmychartdataView.myChartInforamtionCollection)
                {
                    // Add throws if another thread has added the same name since the Contains
                    // check.
                    inmychartdataView.myChartInforamtionCollection.Add(chartName, cir);
                }
            }
             


            if (this.IsHandleCreated)
            {
                // LoadIntoMyChartViews gets the chart name as its sender, so the view can pick out
                // the new chart.
                this.Invoke(new MethodInvoker(() => { inmychartdataView.LoadIntoMyChartViews(chartName,new EventArgs()); }));

            }
        }

        /// <summary>
        /// 将字符串转换为XPath字面量
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // Quotes a value for use inside an XPath expression. Single quotes are used unless the
            // value contains one; then double quotes are used; if it has both kinds, concat joins
            // the parts, e.g. a'b"c becomes concat('a', "'", 'b"c').
            if (value == null)
            {
                return "''";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }
        #endregion

        /// <summary>
        /// Packs the variety and theme into one object, since ParameterizedThreadStart passes a
        /// single object to the thread.
        /// </summary>
        private struct VarietyAndTheme
        {
            public string Variety { get; set; }
            public string Theme { get; set; }
            public string ChartName { get; set; }
        }


        #region Dispose
        /// <summary>
        /// Disposes the designer's components container when disposing is true, then lets the base
        /// Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
