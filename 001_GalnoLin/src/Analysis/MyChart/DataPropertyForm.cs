/*
 * Lets the user edit one chart series' display settings (chart type through seven image radio
 * buttons, colour, line width, left or right Y axis, a hide flag, the legend name, and extra max,
 * min, average and moving-average lines) and reports each change to subscribers through its events
 * and public delegates. The constructor builds the controls first, then the button-to-type map,
 * the axis map and the image tables that the handlers look up. The settings live partly in the
 * controls themselves and partly in chart_type, selectedAxisLabel, lineName and additionLines.
 * They are saved in two layouts: ToXml writes a DataPropertyForm element with child elements, and
 * NewToXml writes one ComputArgs element with attributes. FromXml reads only the first layout and
 * replays it by clicking buttons and checking boxes, so loading raises the same events that user
 * input does.
 */
using GalnoLin.Ayalyse;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;
using System.Linq;
namespace GalnoLin.Analysis.MyChart
{
    /// <summary>
    /// Draw from IDrawObject passes the Graphics to each entry of lines in turn. The rest of the
    /// class is a WinForms control whose handlers turn control changes into events.
    /// </summary>
    public class DataPropertyForm : UserControl, IDrawObject
    {
        //图表属性变化
        public event EventHandler<CustomEventArgs<System.Windows.Forms.DataVisualization.Charting.SeriesChartType>> OnSetChartTypeChanged;

        //特性属性变化
        public event EventHandler<CustomEventArgs<Color>> OnSeriesColorChanged;
        /// <summary>
        /// Raised from OnLineWidthChanged with the width parsed from the selected combobox item.
        /// </summary>
        public event EventHandler<CustomEventArgs<int>> OnSeriesWidthChanged;
        /// <summary>
        /// Raised from OnAxisPlanChanged, which also runs when InitAxisComboBoxSelected replays a
        /// loaded axis.
        /// </summary>
        public event EventHandler<CustomEventArgs<SeriesAxisDirection>> OnSeriesAxisDirChanged;
        /// <summary>
        /// Raised for the max, min and average boxes once AdditionalInfo has supplied their series.
        /// The sender argument is the checkbox Name, not the control.
        /// </summary>
        public event EventHandler<CheckDataPropertyEventArgs<System.Windows.Forms.DataVisualization.Charting.Series>> OnPropertyOptionChanged;
        /// <summary>
        /// Raised when checkBox12 changes state. The parameter is IsHide, so true means the box is
        /// now checked.
        /// </summary>
        public event EventHandler<CustomEventArgs<bool>> OnShowStateChanged;
        /// <summary>
        /// Raised for the MA checkboxes with the period and the checked state, but only when
        /// OnPropertyOptionChanged also has a subscriber, because OnOptionChanged tests that first.
        /// </summary>
        public event EventHandler<CustomEventArgs<MAEventArgs>> OnMaChanged;
        /// <summary>
        /// Returns whether the rename is accepted. textBox2_Leave puts the old name back in the
        /// text box when this returns false.
        /// </summary>
        public delegate bool OnSeriesLegendChanged(string old_name, string new_name);
        /// <summary>
        /// GetPropOfSeriesUnit calls this with the current axis and then returns axisUnit. The
        /// handler therefore has to set AxisYUnit during the call for the returned unit to match
        /// that axis.
        /// </summary>
        public delegate void SeriesUnitOfTheChartArea(SeriesAxisDirection AxisDirection);
        
//隐藏页面属性
        protected Dictionary<string, int> make_maps = new Dictionary<string, int> { 
            { "MA5", 5}, {"MA10",10},{"MA20",20},{"MA30",30},{"MA60",60},{"MA120",120}
        };

        protected delegate Series MakeFunc(ref Series target, int days);

        /// <summary>
        /// Palette of 17 colours. Each new instance takes the next colour in turn in its
        /// constructor.
        /// </summary>
        static Color[] selectColors = new Color[] { 
            Color.FromArgb(102,154,204),Color.FromArgb(0,153,203),Color.FromArgb(204,203,155),Color.FromArgb(168,212,80),
            Color.FromArgb(205,204,52),Color.FromArgb(102,50,0),Color.FromArgb(255,103,102),Color.FromArgb(148,147,232),
            Color.FromArgb(104,154,155),Color.FromArgb(52,102,103),Color.FromArgb(103,104,152),Color.FromArgb(204,52,103),
            Color.FromArgb(51,103,153),Color.FromArgb(204,153,152),Color.FromArgb(254,154,103),Color.FromArgb(153,203,204),
            Color.FromArgb(204,102,1)};
        /// <summary>
        /// Static, so it counts constructions across all instances. The modulo in the constructor
        /// wraps it: the 17th control gets index 16 and the 18th gets 17 % 17 = 0, the first colour
        /// again.
        /// </summary>
        static int color_index = 0;

        /// <summary>
        /// RadioButton 与 类型的映射关系(掩盖了drawmode为image时，checked状态无法上image的漏洞)
        /// </summary>
        private Dictionary<RadioButton, System.Windows.Forms.DataVisualization.Charting.SeriesChartType> sct_maps = null;

        /// <summary>
        /// Per-button images for the unchecked, disabled and checked looks, filled by
        /// ImageDictionaryInsert. SetMode reads image_disabled to repaint buttons it has disabled.
        /// </summary>
        protected Dictionary<RadioButton, System.Drawing.Image> image_default = new Dictionary<RadioButton, Image>();
        protected Dictionary<RadioButton, System.Drawing.Image> image_disabled = new Dictionary<RadioButton, Image>();
        protected Dictionary<RadioButton, System.Drawing.Image> image_select = new Dictionary<RadioButton, Image>();

        /// <summary>
        /// Maps the two axis buttons to their direction for OnAxisPlanChanged. InitProperty fills
        /// it with Add, so filling it a second time would throw on the duplicate keys.
        /// </summary>
        protected Dictionary<RadioButton,SeriesAxisDirection> axis = new Dictionary<RadioButton,SeriesAxisDirection>();

        /// <summary>
        /// 附加线条
        /// </summary>
        protected Dictionary<string, Series> additionLines = new Dictionary<string, Series>();

        /// <summary>
        /// 图形类型
        /// </summary>
        protected System.Windows.Forms.DataVisualization.Charting.SeriesChartType chart_type;
        
        /// <summary>
        /// Backing field of AxisDirection. It holds the enum's default value until a property set
        /// or an axis click changes it, because the Checked set in InitProperty raises no Click.
        /// </summary>
        protected SeriesAxisDirection selectedAxisLabel;

        /// <summary>
        /// 简要信息
        /// </summary>
        private string axisUnit;

        /// <summary>
        /// 隐藏页面属性:附加线条 (原列表数据)
        /// </summary>
        protected AuxiliaryLineInfo ali = AuxiliaryLineInfo.Empty;

        /// <summary>
        /// 子图
        /// </summary>
        public List<SubLine> lines = new List<SubLine>();

        /// <summary>
        /// 属性单位
        /// </summary>
        public SeriesUnitOfTheChartArea seriesUnit;

        /// <summary>
        /// 图例名称
        /// </summary>
        string lineName;
        /// <summary>
        /// Invoked by textBox2_Leave. When it is unassigned every edit of the legend name is
        /// reverted.
        /// </summary>
        public OnSeriesLegendChanged onSeriesLegendChanged;

        #region AuxiliaryLineInfo Max MIn Avg
        /// <summary>
        /// 附加曲线数据
        /// </summary>
        public struct AuxiliaryLineInfo
        {
            /// <summary>
            /// Series handed in through AdditionalInfo. They are kept by reference, so changes made
            /// to them later, such as the colour set in OnOptionChanged, reach the caller's
            /// objects.
            /// </summary>
            public System.Windows.Forms.DataVisualization.Charting.Series max;
            public System.Windows.Forms.DataVisualization.Charting.Series min;
            public System.Windows.Forms.DataVisualization.Charting.Series average;
            /// <summary>
            /// Six slots, the same count as the entries in make_maps. Both constructors leave every
            /// slot null.
            /// </summary>
            public System.Windows.Forms.DataVisualization.Charting.Series[] ma;

            /// <summary>
            /// 构造附加数据
            /// </summary>
            /// <param name="max_y"></param>
            /// <param name="min_y"></param>
            /// <param name="average_y"></param>
            public AuxiliaryLineInfo(System.Windows.Forms.DataVisualization.Charting.Series max_y,
                                     System.Windows.Forms.DataVisualization.Charting.Series min_y,
                                     System.Windows.Forms.DataVisualization.Charting.Series average_y)
            {
                max = max_y;
                min = min_y;
                average = average_y;
                // The three-argument constructor always allocates a fresh array, so values built
                // this way never share ma with Empty.
                ma = new Series[6];
            }

            /// <summary>
            /// Every line is null here. Copying this struct copies the array reference, so copies
            /// of Empty share one ma array.
            /// </summary>
            public static AuxiliaryLineInfo Empty = new AuxiliaryLineInfo
            {
                max = null,
                min = null,
                average = null,
                ma = new Series[6],
            };
        }

        /// <summary>
        /// 移动平均线事件参数
        /// </summary>
        public struct MAEventArgs
        {
            /// <summary>
            /// Moving-average period in days, taken from make_maps, for example 20 for the checkbox
            /// whose text is MA20.
            /// </summary>
            public int days;
            /// <summary>
            /// The checked state of the MA checkbox that raised the event.
            /// </summary>
            public bool bShow;
        }

        /// <summary>
        /// The setter also refreshes additionLines, the table that OnOptionChanged searches.
        /// </summary>
        public AuxiliaryLineInfo AdditionalInfo
        {
            get
            {
                return ali;
            }
            set
            {
                ali = value;

                // The first set adds the three keys and every later set overwrites them, so the
                // table always holds exactly these three entries. The keys must stay equal to the
                // Name of the 最大值, 最小值 and 平均值 checkboxes, because OnOptionChanged matches
                // target.Name against them.
                if (additionLines.Count == 0)
                {
                    additionLines.Add("最大值", ali.max);
                    additionLines.Add("最小值", ali.min);
                    additionLines.Add("平均值", ali.average);
                }
                else
                {
                    additionLines["最大值"] = ali.max;
                    additionLines["最小值"] = ali.min;
                    additionLines["平均值"] = ali.average;
                }
            }
        }
        #endregion

        #region 子图

        /// <summary>
        /// The setter stores the given list itself, so Draw then iterates the caller's list.
        /// </summary>
        public List<SubLine> Lines
        {
            get
            {
                return lines;
            }
            set
            {
                lines = value;
            }
        }

        #endregion

        /// <summary>
        /// 绘制函数
        /// </summary>
        /// <param name="g"></param>
        public void Draw(System.Drawing.Graphics g)
        {
            // Sub-lines are drawn in list order, so later entries paint over earlier ones.
            foreach (SubLine line in lines)
            {
                line.Draw(g);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataPropertyForm()
        {
            // Must run before InitProperty. The maps built there use the control fields as keys,
            // and Dictionary.Add throws on a null key.
            InitializeComponent();
            InitProperty();

            //注意：这种做法不严谨
            colorPlan1.SelectedColor = selectColors[color_index++ % selectColors.Count()];
            // Forwards picker changes with the picker's current SelectedColor, not with anything
            // taken from the event arguments.
            colorPlan1.ColorChanged += (a, b) =>
            {
                if (this.OnSeriesColorChanged != null)
                {
                    this.OnSeriesColorChanged(a, new CustomEventArgs<Color>() { EventParameter = this.colorPlan1.SelectedColor });
                }
            };
            //线宽图片设置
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
        }

        /// <summary>
        /// 设置Mode属性
        /// </summary>
        /// <param name="mode"></param>
        public void SetMode(MyChartForm.ChartMode mode)
        {
            // Normal and FalsityYear set the same state. Pie disables every type button except
            // radioButton5, and radioButton4 (Column) is left as it was in every mode.
            switch (mode)
            {
                case MyChartForm.ChartMode.Normal:

                    this.radioButton1.Enabled = true;
                    this.radioButton2.Enabled = true;
                    this.radioButton3.Enabled = true;
                    this.radioButton5.Enabled = false;
                    // Checking the button raises CheckedChanged, so OnChartLineTypeChanged sets
                    // chart_type to Line and raises OnSetChartTypeChanged.
                    this.radioButton1.Checked = true;
                    this.radioButton6.Enabled = true;
                    this.radioButton7.Enabled = true;
                    break;
                case MyChartForm.ChartMode.Pie:
                    this.radioButton1.Enabled = false;
                    this.radioButton2.Enabled = false;
                    this.radioButton3.Enabled = false;
                    this.radioButton5.Enabled = true;
                    // Same path, with Pie as the resulting chart_type.
                    this.radioButton5.Checked = true;
                    this.radioButton6.Enabled = false;
                    this.radioButton7.Enabled = false;
                    break;
                case MyChartForm.ChartMode.FalsityYear:
                    this.radioButton1.Enabled = true;
                    this.radioButton2.Enabled = true;
                    this.radioButton3.Enabled = true;
                    this.radioButton5.Enabled = false;
                    this.radioButton1.Checked = true;
                    this.radioButton6.Enabled = true;
                    this.radioButton7.Enabled = true;
                    break;
                default:
                    break;
            }

            // Only disabled buttons get a new image here. A button enabled again keeps whatever
            // image it already had.
            foreach (RadioButton rchart in this.sct_maps.Keys)
            {
                if (!rchart.Enabled)
                {
                    rchart.Image = image_disabled[rchart];
                }
            }
        }

        /// <summary>
        /// 基本属性 图表右键属性、设置曲线属性、设置附加属性
        /// </summary>
        private void InitProperty()
        {
            // Called only from the constructor, so no handlers are attached yet.
            // OnShowStateChanged and OnMaChanged are not reset here.
            this.OnSetChartTypeChanged = null;
            this.OnSeriesAxisDirChanged = null;
            this.OnSeriesColorChanged = null;
            this.OnSeriesWidthChanged = null;
            this.OnPropertyOptionChanged = null;

            // Keys are the seven buttons in the 1 to 7 order used by FromXmlGraphOption and
            // ToXmlGraphOptionElement. OnChartLineTypeChanged, PropertyChartType and SetMode all
            // read this map.
            if (sct_maps == null)
            {
                Dictionary<RadioButton, System.Windows.Forms.DataVisualization.Charting.SeriesChartType> maps = new Dictionary<RadioButton, System.Windows.Forms.DataVisualization.Charting.SeriesChartType>();
                maps.Add(this.radioButton1, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line);
                maps.Add(this.radioButton2, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea);
                maps.Add(this.radioButton3, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point);
                maps.Add(this.radioButton4, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column);
                maps.Add(this.radioButton5, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie);
                maps.Add(this.radioButton6, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn);
                maps.Add(this.radioButton7, System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area);
                sct_maps = maps;
            }

            axis.Add(AxisLeftlabel, SeriesAxisDirection.Left);
            axis.Add(AxisRightlabel, SeriesAxisDirection.Right);
            // The axis buttons are wired to Click, not CheckedChanged, so this only changes the
            // look. No axis event is raised and selectedAxisLabel is not set.
            AxisLeftlabel.Checked = true;

            // Fills the three image tables that SetMode relies on.
            ImageDictionaryInsert();
        }

        /// <summary>
        /// 将xml解析至生成Option
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected bool FromXmlGraphOption(XmlNode xmlElem)
        {
            // Expects an inner value from 1 to 7. A non-numeric value makes Convert.ToInt32 throw
            // a FormatException, which FromXml does not catch. A number outside 1 to 7 matches no
            // case and leaves all seven buttons unchecked, but the method still returns true.
            bool bRet = false;
            if (null != xmlElem)
            {
                RadioButton [] tempbutton = { radioButton1, radioButton2, radioButton3, radioButton4, radioButton5, radioButton6, radioButton7 };
                // Each button is cleared first. The unchecking raises CheckedChanged, but
                // OnChartLineTypeChanged ignores buttons that are not checked.
                foreach (RadioButton button in tempbutton)
                {
                    button.Checked = false;
                }
                string value = xmlElem.InnerXml;

                switch (Convert.ToInt32(value))
                {
                    case 1:
                        // Checked is set directly after the click, so the button ends up checked
                        // whether or not the click checked it. The change is what drives
                        // OnChartLineTypeChanged and updates chart_type.
                        radioButton1.PerformClick();
                        radioButton1.Checked = true;
                        break;
                    case 2:
                        radioButton2.PerformClick();
                        radioButton2.Checked = true;
                        break;
                    case 3:
                        radioButton3.PerformClick();
                        radioButton3.Checked = true;
                        break;
                    case 4:
                        radioButton4.PerformClick();
                        radioButton4.Checked = true;
                        break;
                    case 5:
                        radioButton5.PerformClick();
                        radioButton5.Checked = true;
                        break;
                    case 6:
                        radioButton6.PerformClick();
                        radioButton6.Checked = true;
                        break;
                    case 7:
                        radioButton7.PerformClick();
                        radioButton7.Checked = true;
                        break;
                }
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// 若设定左右轴，则主控件激发axisplanchnge改变序列值。这里似乎没有直接改变主控件的显示值，而是触发改变序列值，暂不清楚原因。
        /// </summary>
        protected void InitAxisComboBoxSelected()
        {
            // Calls OnAxisPlanChanged directly so that subscribers hear the loaded axis, then sets
            // both buttons to match. Any value other than Left or Right is ignored.
            switch (this.AxisDirection)
            {
                case SeriesAxisDirection.Left:
                   OnAxisPlanChanged(AxisLeftlabel, new EventArgs());
                    AxisLeftlabel.Checked = true;
                    AxisRightlabel.Checked = false;
                    break;
                case SeriesAxisDirection.Right:
                    OnAxisPlanChanged(AxisRightlabel, new EventArgs());
                    AxisRightlabel.Checked = true;
                    AxisLeftlabel.Checked = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 将xml解析至生成Option信息
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected bool FromXmlFormatOption(XmlNode xmlElem)
        {
            bool bRet = false;
            if (null != xmlElem)
            {
                //color
                XmlNode childNode = xmlElem.SelectSingleNode("Color");
                // An empty Color element is skipped, so the colour taken from the palette in the
                // constructor stays.
                if (null != childNode && !childNode.InnerText.Equals(""))
                {
                    this.colorPlan1.SelectedColor = ColorTranslator.FromHtml(childNode.InnerText);
                }
                //lineWidth
                childNode = xmlElem.SelectSingleNode("LineWidth");
                if (null != childNode)
                {
                    // Goes through the LineWidth setter, which selects the combobox item whose
                    // text equals the number, for example "3".
                    this.LineWidth = Convert.ToInt32(childNode.InnerText);
                }
                //AxisY
                childNode = xmlElem.SelectSingleNode("Axes");
                if (null != childNode)
                {
                    // Only the exact text "Left" selects the left axis. Any other text, including
                    // "left", selects the right axis.
                    this.AxisDirection = childNode.InnerText.Equals("Left") ? SeriesAxisDirection.Left : SeriesAxisDirection.Right;
                    // Must follow the assignment above, because InitAxisComboBoxSelected reads
                    // AxisDirection.
                    this.InitAxisComboBoxSelected();
                }
                //IsHide
                if (xmlElem.Attributes["IsHide"] != null)
                {
                    // Only the exact value "true" hides the series. Setting IsHide raises
                    // OnShowStateChanged through checkBox12 only when the state actually changes.
                    this.IsHide = (xmlElem.Attributes["IsHide"].Value == "true" ? true : false);
                }
            }
            return bRet;
        }

        /// <summary>
        /// 将xml解析至生成统计选项
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected bool FromXmlComputOption(XmlNode xmlElem)
        {
            bool bRet = false;
            if (null != xmlElem)
            {
                // MALines holds comma-separated keys, for example "max,ma20", as written by
                // ToXmlComputOptionElement.
                if (!string.IsNullOrEmpty(((XmlElement)xmlElem).GetAttribute("MALines")))
                {
                    string[] Keys = ((XmlElement)xmlElem).GetAttribute("MALines").Split(',');
                    // The same key table appears in ToXmlComputOptionElement and NewToXml. The
                    // three copies must stay identical for the saved names to load back.
                    Dictionary<string, CheckBox> keyCheckBox = new Dictionary<string, CheckBox>{
                            {"max",this.最大值},{"min",this.最小值},{"ave",this.平均值},
                            {"inc",this.checkBox4},{"ma5",this.checkBox6},
                            {"ma10",this.checkBox7},{"ma20",this.checkBox8},
                            {"ma30",this.checkBox9},{"ma60",this.checkBox10},{"ma120",this.checkBox11}
                        };
                    // A key that is not in the table throws a KeyNotFoundException, which FromXml
                    // does not catch. Boxes whose keys are not listed are left unchanged rather
                    // than unchecked.
                    foreach (string key in Keys)
                    {
                        // A box that is already checked raises no CheckedChanged when set again,
                        // so the handler is called directly to announce it. An unchecked box
                        // announces itself through CheckedChanged once it is checked.
                        if (keyCheckBox[key].Checked == true) { this.OnOptionChanged(keyCheckBox[key], new EventArgs()); }
                        else { keyCheckBox[key].Checked = true; }
                    }
                }
            }
           
            return bRet;
        }
        public bool FromXmlHide(XmlNode xmlNode)
        {
            bool bRet = false;
            if (null != xmlNode)
            {
                // Reads the value of the element's first child node. Only the exact text "true"
                // checks checkBox12, and any other text unchecks it.
                XmlNode textNode = xmlNode.FirstChild;
                if (null != textNode)
                {
                    this.checkBox12.Checked = textNode.Value.Equals("true") ? true : false;
                }
            }
            return bRet;
        }
        /// <summary>
        /// 从seriesTag解析至可识别的菜单项
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public bool FromXml(string xml)
        {
            bool bRet = false;
            if (false == string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch any DTD or entity that the text refers
                // to outside the string.
                xmlDoc.XmlResolver = null;
                try
                {
                    // Malformed text makes LoadXml throw an XmlException. The catch below swallows
                    // it, and the method returns false with nothing applied.
                    xmlDoc.LoadXml(xml);
                    XmlElement xmlElem = xmlDoc.DocumentElement;
                    // Only a DataPropertyForm root is read. Child elements other than the four
                    // named below are skipped.
                    if (xmlElem.Name == "DataPropertyForm")
                    {
                        XmlNodeList xmlChilds = xmlElem.ChildNodes;
                        bRet = true;
                        // Children are applied in document order, which in ToXml output is graph
                        // type, format, compute options and hide. A compute option therefore sees
                        // the chart type that was loaded before it.
                        foreach (XmlNode xmlChild in xmlChilds)
                        {
                            bool bReadRet = false;
                            if (xmlChild.Name == "GraphLineOptionType")
                            {
                                bReadRet = this.FromXmlGraphOption(xmlChild);
                            }
                            else if (xmlChild.Name == "FormatOptions")
                            {
                                bReadRet = this.FromXmlFormatOption(xmlChild);
                            }
                            else if (xmlChild.Name == "ComputOptions")
                            {
                                bReadRet = this.FromXmlComputOption(xmlChild);
                            }
                            else if (xmlChild.Name == "Hide")
                            {
                                bReadRet = this.FromXmlHide(xmlChild);
                            }
                            if (false == bReadRet)
                            {
                                bRet = false;
                            }
                        }
                    }
                    // Whenever LoadXml succeeds the method returns true, whatever the root name or
                    // the results of the child readers.
                    bRet = true;
                }
                catch (XmlException)
                {
                }

            }
            return bRet;
        }

        /// <summary>
        /// 菜单项生成至xml节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        protected XmlElement ToXmlGraphOptionElement(XmlDocument xmlDoc)
        {
            // Writes chart_type as the number 1 to 7 that FromXmlGraphOption reads. For example,
            // StackedColumn is written as "6".
            XmlElement propElem = xmlDoc.CreateElement("GraphLineOptionType");
            XmlNode textNode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);

            Dictionary<int, System.Windows.Forms.DataVisualization.Charting.SeriesChartType> maps = new Dictionary<int, System.Windows.Forms.DataVisualization.Charting.SeriesChartType>
            {
                { 1     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line},
                { 2     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea},
                { 3     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point},
                { 4     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column},
                { 5     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie},
                { 6     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn},
                { 7     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area},
            };

            // First() throws an InvalidOperationException when chart_type is none of the seven
            // types in the map.
            IEnumerable<int> result = maps.Where(d => d.Value == this.chart_type).Select(d => d.Key);
            if (null != result)
            {
                textNode.Value = result.First().ToString();
                propElem.AppendChild(textNode);
            }
            return propElem;
        }
        /// <summary>
        /// option生成至xml
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public XmlElement ToXmlFormatOptionElement(XmlDocument xmlDoc)
        {
            XmlElement propElem = xmlDoc.CreateElement("FormatOptions");
            XmlElement ArgbElem = xmlDoc.CreateElement("Color");
            XmlNode ArgbNode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
            // Writes the colour as a signed ARGB integer, for example -65536 for opaque red.
            ArgbNode.Value = this.colorPlan1.SelectedColor.ToArgb().ToString();
            ArgbElem.AppendChild(ArgbNode);
            propElem.AppendChild(ArgbElem);

            XmlElement LineWidthElem = xmlDoc.CreateElement("LineWidth");
            XmlNode LineWidthNode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
            LineWidthNode.Value = this.LineWidth.ToString();
            LineWidthElem.AppendChild(LineWidthNode);
            propElem.AppendChild(LineWidthElem);

            XmlElement AxesElem = xmlDoc.CreateElement("Axes");
            XmlNode AxesNode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
            // Written as Left or Right, the same words FromXmlFormatOption compares against.
            AxesNode.Value = this.AxisDirection == SeriesAxisDirection.Left ? "Left" : "Right";
            AxesElem.AppendChild(AxesNode);
            propElem.AppendChild(AxesElem);
            return propElem;
        }
        public XmlElement ToXmlHideElement(XmlDocument xmlDoc)
        {
            XmlElement propElem = xmlDoc.CreateElement("Hide");
            XmlNode hideNode = xmlDoc.CreateNode(XmlNodeType.Text, string.Empty, string.Empty);
            // The hide state is stored here as the element's text, separate from the IsHide
            // attribute that NewToXml writes.
            hideNode.Value = this.checkBox12.Checked ? "true" : "false";
            propElem.AppendChild(hideNode);
            return propElem;
        }
        public XmlElement ToXmlComputOptionElement(XmlDocument xmlDoc)
        {
            XmlElement propElem = xmlDoc.CreateElement("ComputOptions");
            //生成一个key-value,确定了属性节点的各键值（枚举形式）
            Dictionary<string, CheckBox> keyCheckBox = new Dictionary<string, CheckBox>{
                            {"max",this.最大值},{"min",this.最小值},{"ave",this.平均值},
                            {"inc",this.checkBox4},{"ma5",this.checkBox6},
                            {"ma10",this.checkBox7},{"ma20",this.checkBox8},
                            {"ma30",this.checkBox9},{"ma60",this.checkBox10},{"ma120",this.checkBox11}
                        };
            XmlAttribute MALinesNode = xmlDoc.CreateAttribute("MALines"); string tmp = "";
            // Checked keys are collected in the table's enumeration order. With max and ma20
            // checked, tmp becomes "max,ma20," and the Trim below removes the trailing comma.
            foreach (string keyCheckBoxKey in keyCheckBox.Keys)//遍历key
            {
                if (keyCheckBox[keyCheckBoxKey].Checked)
                {
                    tmp = tmp + keyCheckBoxKey+",";
                }
            }
            // When no box is checked the attribute is left out, and FromXmlComputOption then
            // changes nothing on load.
            if (string.IsNullOrEmpty(tmp) == false)
            {
                MALinesNode.Value = tmp.Trim(',');
                propElem.SetAttributeNode(MALinesNode);
            }
            return propElem;
        }
        /// <summary>
        /// 生成xml
        /// </summary>
        /// <returns></returns>
        public XmlDocument ToXml()
        {
            // Children are appended in the order FromXml processes them. The root is attached to
            // the document last.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootElem = xmlDoc.CreateElement("DataPropertyForm");
            XmlElement GraphOptionElem = this.ToXmlGraphOptionElement(xmlDoc);
            rootElem.AppendChild(GraphOptionElem);

            XmlElement FormatOptionElem = this.ToXmlFormatOptionElement(xmlDoc);
            rootElem.AppendChild(FormatOptionElem);

            XmlElement ComputOptionElem = this.ToXmlComputOptionElement(xmlDoc);
            rootElem.AppendChild(ComputOptionElem);

            XmlElement HideElem = this.ToXmlHideElement(xmlDoc);
            rootElem.AppendChild(HideElem);

            xmlDoc.AppendChild(rootElem);
            return xmlDoc;
        }

        /// <summary>
        /// Also wired to textBox1.TextChanged. In both cases the width is parsed from the
        /// combobox's selected item, and an item that is not a number raises no event.
        /// </summary>
        private void OnLineWidthChanged(object sender, EventArgs e)
        {
            try
            {
                int i = int.Parse(this.norronorCustomCombobox1.SelectedItem.ToString());
                if (this.OnSeriesWidthChanged != null)
                {
                    CustomEventArgs<int> eventargs = new CustomEventArgs<int>();
                    eventargs.EventParameter = i;
                    this.OnSeriesWidthChanged(this, eventargs);
                }
            }
            catch (FormatException)
            {
            }
        }

        private void OnChartLineTypeChanged(object sender, EventArgs e)
        {
            // Exact type test, so a subclass of RadioButton would be ignored.
            if (sender.GetType().Equals(typeof(RadioButton)))
            {
                RadioButton rb = (sender as RadioButton);
                // A single selection raises CheckedChanged on the button that is checked and on
                // the one that is unchecked. Only the checked one gets through here, so one change
                // produces one event.
                if (rb.Checked)
                {
                    IEnumerable<System.Windows.Forms.DataVisualization.Charting.SeriesChartType> charttype = sct_maps.Where(d => d.Key.Equals(sender)).Select(d => d.Value);
                    // chart_type is always updated. Subscribers, if any, are then notified.
                    if (null != charttype)
                    {
                        this.chart_type = charttype.First();
                        if (this.OnSetChartTypeChanged != null)
                        {
                            CustomEventArgs<System.Windows.Forms.DataVisualization.Charting.SeriesChartType> eventargs = new CustomEventArgs<System.Windows.Forms.DataVisualization.Charting.SeriesChartType>();
                            eventargs.EventParameter = this.chart_type;
                            this.OnSetChartTypeChanged(this, eventargs);
                        }
                    }
                }
            }
        }

        private void OnAxisPlanChanged(object sender, EventArgs e)
        {
            // axis[rb] throws a KeyNotFoundException for any button not registered in
            // InitProperty.
            RadioButton rb = (RadioButton)sender;
            SeriesAxisDirection direction = axis[rb];
            // The direction is stored before the event is raised, so subscribers that read
            // AxisDirection see the new value.
            this.selectedAxisLabel =axis[rb];

            CustomEventArgs<SeriesAxisDirection> eventargs = new CustomEventArgs<SeriesAxisDirection>();
            eventargs.EventParameter = direction;
            if (this.OnSeriesAxisDirChanged != null)
            {
                this.OnSeriesAxisDirChanged(this, eventargs);
            }
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            // Nothing happens without an OnPropertyOptionChanged subscriber, even for the MA boxes
            // whose own event is OnMaChanged.
            if (null != OnPropertyOptionChanged)
            {
                if (sender.GetType() == typeof(CheckBox))
                {
                    CheckBox target = (sender as CheckBox);
                    CheckDataPropertyEventArgs<Series> checkargs = new CheckDataPropertyEventArgs<Series>();
                    checkargs.Checked = target.Checked;
                    // The three statistic boxes are matched by control Name against the
                    // additionLines keys. Before AdditionalInfo is set, the table is empty and
                    // they fall through to the MA branch.
                    IEnumerable<Series> serieses = additionLines.Where(d => d.Key.Equals(target.Name)).Select(d => d.Value);
                    if (null != serieses && serieses.Count() > 0)
                    {
                        checkargs.EventParameter = serieses.First();
                        // Colours the shared series object itself red before the subscriber
                        // receives it.
                        checkargs.EventParameter.Color = Color.Red;
                        this.OnPropertyOptionChanged(target.Name, checkargs);
                    }
                    else
                    {
                        // MA boxes are matched by their Text against make_maps, so checkBox8,
                        // whose Text is MA20, gives 20 days. Boxes with any other text, such as
                        // checkBox4 or the Max, Min and Avg boxes without series, raise nothing.
                        IEnumerable<int> days = make_maps.Where(d => d.Key.Equals(target.Text)).Select(d => d.Value);
                        if (days.Count() > 0 && OnMaChanged != null)
                        {
                            this.OnMaChanged(sender, new CustomEventArgs<MAEventArgs> { EventParameter = new MAEventArgs { days = days.First(), bShow = target.Checked } });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the six MA boxes together. InitializeComponent checks checkBox5 before wiring
        /// this handler, so the MA boxes start enabled.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox5.Checked)
            {
                this.checkBox6.Enabled = false;
                this.checkBox7.Enabled = false;
                this.checkBox8.Enabled = false;
                this.checkBox9.Enabled = false;
                this.checkBox10.Enabled = false;
                this.checkBox11.Enabled = false;
            }
            else
            {
                this.checkBox6.Enabled = true;
                this.checkBox7.Enabled = true;
                this.checkBox8.Enabled = true;
                this.checkBox9.Enabled = true;
                this.checkBox10.Enabled = true;
                this.checkBox11.Enabled = true;
            }
        }

        /// <summary>
        /// 图形类型属性,若为饼图，设置可取
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.SeriesChartType PropertyChartType
        {
            get
            {
                return this.chart_type;
            }
            set
            {
                // chart_type is assigned before the lookup below. A value outside the seven types
                // is therefore stored, and then First() throws.
                this.chart_type = value;
                IEnumerable<RadioButton> rbs = sct_maps.Where(d => d.Value.Equals(value)).Select(d => d.Key);
                if (null != rbs)
                {
                    // Checking the matching button raises OnChartLineTypeChanged, which assigns
                    // the same type again and notifies subscribers.
                    rbs.First().Checked = true;
                }

                IEnumerable<RadioButton> un_rbs = sct_maps.Where(d => !d.Value.Equals(value)).Select(d => d.Key);
                if (null != un_rbs)
                {
                    // ToList takes the buttons out of the query before any of them is unchecked.
                    foreach (RadioButton rb in un_rbs.ToList())
                    {
                        rb.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// 线宽属性
        /// </summary>
        public int LineWidth
        {
            get
            {
                // Falls back to width 1. With no selection, Convert.ToString(null) gives an empty
                // string and int.Parse throws a FormatException, which this catch handles.
                int i = 1;
                try
                {
                    i = int.Parse(Convert.ToString(this.norronorCustomCombobox1.SelectedItem));
                }
                catch (FormatException)
                {
                    i = 1;
                }
                return i;
            }
            set
            {
                // Selects the item whose string equals the number, matching the "1" to "5" items
                // added in the constructor.
                this.norronorCustomCombobox1.SelectedItem = value.ToString();
            }
        }

        /// <summary>
        /// 轴属性:左轴，右轴
        /// </summary>
        public SeriesAxisDirection AxisDirection
        {
            get
            {
                return this.selectedAxisLabel ;
            }
            // Only stores the value. It neither moves the axis buttons nor raises
            // OnSeriesAxisDirChanged, whereas InitAxisComboBoxSelected does both.
            set
            {
                this.selectedAxisLabel  = value;
            }
        }

        /// <summary>
        /// 数据属性:是否显示
        /// </summary>
        public void SetOptionChecked(string name, bool bChecked)
        {
            // Controls[name] looks only at the direct children of this control, by Name. A match
            // that is not exactly a CheckBox is ignored.
            Control ctrl = this.Controls[name];
            if (ctrl.GetType() == typeof(CheckBox))
            {
                CheckBox cb = (CheckBox)ctrl;
                cb.Checked = bChecked;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public XmlDocument NewToXml()
        {
            // A flat layout: every setting is an attribute of one ComputArgs element, and the
            // chart type is written with the same names as the button tooltips.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootElem = xmlDoc.CreateElement("ComputArgs");
            xmlDoc.AppendChild(rootElem);

            XmlAttribute NameAttr = xmlDoc.CreateAttribute("Name");
            NameAttr.Value = this.LineName;
            rootElem.SetAttributeNode(NameAttr);

            XmlAttribute TypeAttr = xmlDoc.CreateAttribute("Type");
            Dictionary<string, System.Windows.Forms.DataVisualization.Charting.SeriesChartType> maps = new Dictionary<string, System.Windows.Forms.DataVisualization.Charting.SeriesChartType>
            {
                { "线状图"     , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line},
                { "堆积图"    , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea},
                { "点状图"      , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point},
                { "柱状图"      , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column},
                { "扇形图"      , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie},
                { "柱状堆积图", System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn},
                { "面积图"      , System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area},
            };

            // First() throws an InvalidOperationException when chart_type is not one of the seven
            // types in the map.
            IEnumerable<string> result = maps.Where(d => d.Value == this.chart_type).Select(d => d.Key);
            if (null != result)
            {
                TypeAttr.Value = result.First();
            }
            rootElem.SetAttributeNode(TypeAttr);

            XmlAttribute UnitAttr = xmlDoc.CreateAttribute("Unit");
            // Invokes the seriesUnit delegate, which therefore must be assigned before NewToXml is
            // called.
            UnitAttr.Value = this.GetPropOfSeriesUnit();
            rootElem.SetAttributeNode(UnitAttr);

            XmlAttribute YAxisAttr = xmlDoc.CreateAttribute("AxisY");
            // Uses Primary and Secondary here, while ToXml writes Left and Right.
            YAxisAttr.Value = this.AxisDirection == SeriesAxisDirection.Left ? "Primary" : "Secondary";
            rootElem.SetAttributeNode(YAxisAttr);

            XmlAttribute ColorAttr = xmlDoc.CreateAttribute("Color");
            // ToHtml gives "#RRGGBB" for colours without a name, for example "#669ACC" for
            // FromArgb(102,154,204).
            ColorAttr.Value = ColorTranslator.ToHtml(this.colorPlan1.SelectedColor);
            rootElem.SetAttributeNode(ColorAttr);

            XmlAttribute WidthAttr = xmlDoc.CreateAttribute("LineWidth");
            WidthAttr.Value = this.LineWidth.ToString();
            rootElem.SetAttributeNode(WidthAttr);

            // Built exactly as in ToXmlComputOptionElement, and left out when no box is checked.
            XmlAttribute MALinesNode = xmlDoc.CreateAttribute("MALines");
            Dictionary<string, CheckBox> keyCheckBox = new Dictionary<string, CheckBox>{
                            {"max",this.最大值},{"min",this.最小值},{"ave",this.平均值},
                            {"inc",this.checkBox4},{"ma5",this.checkBox6},
                            {"ma10",this.checkBox7},{"ma20",this.checkBox8},
                            {"ma30",this.checkBox9},{"ma60",this.checkBox10},{"ma120",this.checkBox11}
                        };
            string tmp = "";
            foreach (string keyCheckBoxKey in keyCheckBox.Keys)//遍历key
            {
                if (keyCheckBox[keyCheckBoxKey].Checked)
                {
                    tmp = tmp + keyCheckBoxKey + ",";
                }
            }
            if (string.IsNullOrEmpty(tmp) == false)
            {
                MALinesNode.Value = tmp.Trim(',');
                rootElem.SetAttributeNode(MALinesNode);
            }

            XmlAttribute nodeishide = xmlDoc.CreateAttribute("IsHide");
            nodeishide.Value = this.IsHide ? "true" : "false";
            rootElem.SetAttributeNode(nodeishide);
            return xmlDoc;
        }

        /// <summary>
        /// 主窗口成员：单位的属性
        /// </summary>
        public string AxisYUnit
        {
            get
            {
                return this.axisUnit;
            }
            set
            {
                this.axisUnit =value;
            }
        }

        //数据窗口属性获取单位，激发"曲线变化"事件，在主窗口中保存
        public string GetPropOfSeriesUnit()
        {
            // The delegate call comes first so that its handler can update axisUnit before it is
            // read.
            this.seriesUnit(this.AxisDirection);
            return this.axisUnit;
        }

        public string LineName
        {
            get 
            {
                return lineName;
            }
            set 
            {
                // Also shows the name in textBox2. That text is compared with lineName when
                // editing ends.
                lineName = value;
                this.textBox2.Text = value;
            }
        }

        public bool IsHide
        {
            get
            {
                return this.checkBox12.Checked;
            }
            set
            {
                // Setting the checkbox raises checkBox12_CheckedChanged, and so
                // OnShowStateChanged, only when the state changes.
                this.checkBox12.Checked = value;
            }
        }

        private void checkBox12_CheckedChanged(object sender, EventArgs e)
        {

            if (null !=this.OnShowStateChanged)
            {
                this.OnShowStateChanged(sender, new CustomEventArgs<bool>() { EventParameter = this.IsHide });
            }
            
        }

        public Color LineColor
        {
            get
            {
                return this.colorPlan1.SelectedColor;
            }
        }
        /// <summary>
        /// checkBox4 and checkBox12 stay enabled, and the chart-type buttons are not affected.
        /// </summary>
        public void HideCheckBoxForPie()
        {
            this.最大值.Enabled = false;
            this.最小值.Enabled = false;
            this.平均值.Enabled = false;
            this.checkBox6.Enabled = false;
            this.checkBox7.Enabled = false;
            this.checkBox8.Enabled = false;
            this.checkBox9.Enabled = false;
            this.checkBox10.Enabled = false;
            this.checkBox11.Enabled = false;
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the name the same way leaving the box does.
            if (e.KeyCode == Keys.Return)
                textBox2_Leave(this, e);
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            // A rename is offered only when the delegate is set, the text is not empty and it
            // differs from LineName. Otherwise the box is reset, so clearing it and leaving
            // restores the old name.
            if ((onSeriesLegendChanged != null) &&
                !string.IsNullOrEmpty(this.textBox2.Text) &&
                LineName != this.textBox2.Text)
            {
                if (onSeriesLegendChanged(LineName,textBox2.Text))
                {
                }
                else
                {
                    // The delegate refused the rename, so the stored name is shown again. lineName
                    // itself is never changed by this handler.
                    this.textBox2.Text = lineName;
                }
            }
            else
            {
                this.textBox2.Text = lineName;
            }
        }


        private void DataPropertyForm_Click(object sender, EventArgs e)
        {
            label8.Select();
        }

        private void ImageDictionaryInsert()
        {
            // Each table is cleared before filling, so calling this again does not throw on
            // duplicate keys.
            image_default.Clear();
            image_default.Add(this.radioButton1, GalnoLinRC.折线未选中);
            image_default.Add(this.radioButton2, GalnoLinRC.面积堆积未选中);
            image_default.Add(this.radioButton3, GalnoLinRC.点状未选中);
            image_default.Add(this.radioButton4, GalnoLinRC.柱状未选中);
            image_default.Add(this.radioButton5, GalnoLinRC.饼状未选中);
            image_default.Add(this.radioButton6, GalnoLinRC.柱状堆积未选中);
            image_default.Add(this.radioButton7, GalnoLinRC.面积未选中);

            image_disabled.Clear();
            image_disabled.Add(this.radioButton1, GalnoLinRC.折线不可用);
            image_disabled.Add(this.radioButton2, GalnoLinRC.面积堆积不可用);
            image_disabled.Add(this.radioButton3, GalnoLinRC.点状不可用);
            image_disabled.Add(this.radioButton4, GalnoLinRC.柱状不可用);
            image_disabled.Add(this.radioButton5, GalnoLinRC.饼状不可用);
            image_disabled.Add(this.radioButton6, GalnoLinRC.柱状堆积不可用);
            image_disabled.Add(this.radioButton7, GalnoLinRC.面积不可用);


            image_select.Clear();
            image_select.Add(this.radioButton1, GalnoLinRC.折线选中);
            image_select.Add(this.radioButton2, GalnoLinRC.面积堆积选中);
            image_select.Add(this.radioButton3, GalnoLinRC.点状选中);
            image_select.Add(this.radioButton4, GalnoLinRC.柱状选中);
            image_select.Add(this.radioButton5, GalnoLinRC.饼状选中);
            image_select.Add(this.radioButton6, GalnoLinRC.柱状堆积选中);
            image_select.Add(this.radioButton7, GalnoLinRC.面积选中);
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 1-pixel gray line on the left edge only, because the other three widths are
            // 0. It is drawn on the clip rectangle, which is the area being repainted.
            Rectangle rc = e.ClipRectangle;
            ControlPaint.DrawBorder(e.Graphics, rc, Color.FromArgb(170, 170, 170), 1, ButtonBorderStyle.Solid, Color.FromArgb(0, 0, 0), 0, ButtonBorderStyle.Solid, Color.FromArgb(0, 0, 0), 0, ButtonBorderStyle.Solid, Color.FromArgb(0, 0, 0), 0, ButtonBorderStyle.Solid);
        }

        private void TextBoxpanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rc = e.ClipRectangle;
            // Draws a 1-pixel gray border on all four sides of the area being repainted.
            ControlPaint.DrawBorder(e.Graphics, rc, Color.FromArgb(205, 205, 205), ButtonBorderStyle.Solid);
        }

        private void norronorCustomCombobox1_MouseEnter(object sender, EventArgs e)
        {
            // Hover shows the highlighted width image. Leaving the control and closing the
            // drop-down restore the plain one.
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽选中;
        }

        private void norronorCustomCombobox1_MouseLeave(object sender, EventArgs e)
        {
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
        }

        private void norronorCustomCombobox1_DropDownClosed(object sender, EventArgs e)
        {
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
        }
        private void norronorCustomCombobox1_MouseMove(object sender, MouseEventArgs e)
        {
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽选中;
        }
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only Backspace and the digits '1' to '9', because ':' is the character
            // right after '9'. '0' is rejected, and with MaxLength 1 the box holds at most one
            // digit.
            if (e.KeyChar == '\b' || (e.KeyChar > '0' && e.KeyChar < ':'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the components container. The child controls are released by the base
            // Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires every chart-type button's CheckedChanged to
        /// OnChartLineTypeChanged, both axis buttons' Click to OnAxisPlanChanged, and the statistic
        /// and MA boxes to OnOptionChanged. checkBox4, checkBox5, comboBox1 and panel5 are created
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.AxisLeftlabel = new System.Windows.Forms.RadioButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.最大值 = new System.Windows.Forms.CheckBox();
            this.最小值 = new System.Windows.Forms.CheckBox();
            this.平均值 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.AxisRightlabel = new System.Windows.Forms.RadioButton();
            this.colorPlan1 = new GalnoLin.Controls.ColorPlan();
            this.norronorCustomCombobox1 = new GalnoLin.Controls.NorronorImageCombobox(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioButton1.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton1.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton1.FlatAppearance.BorderSize = 0;
            this.radioButton1.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton1.Image = GalnoLinRC.折线未选中;
            this.radioButton1.Location = new System.Drawing.Point(5, 5);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton1.Size = new System.Drawing.Size(19, 17);
            this.radioButton1.TabIndex = 3;
            this.toolTip1.SetToolTip(this.radioButton1, "线状图");
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton2.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton2.FlatAppearance.BorderSize = 0;
            this.radioButton2.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton2.Image = GalnoLinRC.面积堆积未选中;
            this.radioButton2.Location = new System.Drawing.Point(29, 5);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton2.Size = new System.Drawing.Size(19, 17);
            this.radioButton2.TabIndex = 4;
            this.toolTip1.SetToolTip(this.radioButton2, "堆积图");
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton3.FlatAppearance.BorderSize = 0;
            this.radioButton3.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton3.Image = GalnoLinRC.点状未选中;
            this.radioButton3.Location = new System.Drawing.Point(53, 5);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton3.Size = new System.Drawing.Size(19, 17);
            this.radioButton3.TabIndex = 5;
            this.toolTip1.SetToolTip(this.radioButton3, "点状图");
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton4.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton4.FlatAppearance.BorderSize = 0;
            this.radioButton4.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton4.Image = GalnoLinRC.柱状未选中;
            this.radioButton4.Location = new System.Drawing.Point(5, 27);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton4.Size = new System.Drawing.Size(19, 17);
            this.radioButton4.TabIndex = 6;
            this.toolTip1.SetToolTip(this.radioButton4, "柱状图");
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton5.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton5.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton5.FlatAppearance.BorderSize = 0;
            this.radioButton5.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton5.Image = GalnoLinRC.饼状未选中;
            this.radioButton5.Location = new System.Drawing.Point(5, 51);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton5.Size = new System.Drawing.Size(19, 17);
            this.radioButton5.TabIndex = 7;
            this.toolTip1.SetToolTip(this.radioButton5, "饼图");
            this.radioButton5.UseVisualStyleBackColor = false;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // label4
            // 
            this.label4.Image = GalnoLinRC.线宽默认;
            this.label4.Location = new System.Drawing.Point(4, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(15, 13);
            this.label4.TabIndex = 8;
            this.toolTip1.SetToolTip(this.label4, "曲线宽度");
            // 
            // AxisLeftlabel
            // 
            this.AxisLeftlabel.Appearance = System.Windows.Forms.Appearance.Button;
            this.AxisLeftlabel.FlatAppearance.BorderSize = 0;
            this.AxisLeftlabel.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.AxisLeftlabel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.AxisLeftlabel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.AxisLeftlabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AxisLeftlabel.Image = GalnoLinRC.左轴默认;
            this.AxisLeftlabel.Location = new System.Drawing.Point(138, 44);
            this.AxisLeftlabel.Name = "AxisLeftlabel";
            this.AxisLeftlabel.Size = new System.Drawing.Size(19, 17);
            this.AxisLeftlabel.TabIndex = 10;
            this.toolTip1.SetToolTip(this.AxisLeftlabel, "左轴显示");
            this.AxisLeftlabel.Click += new System.EventHandler(this.OnAxisPlanChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(734, 41);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(38, 20);
            this.comboBox1.TabIndex = 11;
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.OnAxisPlanChanged);
            // 
            // 最大值
            // 
            this.最大值.AutoSize = true;
            this.最大值.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.最大值.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.最大值.Location = new System.Drawing.Point(8, 3);
            this.最大值.Name = "最大值";
            this.最大值.Size = new System.Drawing.Size(39, 16);
            this.最大值.TabIndex = 12;
            this.最大值.Text = "Max";
            this.toolTip1.SetToolTip(this.最大值, "最大值");
            this.最大值.UseVisualStyleBackColor = true;
            this.最大值.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // 最小值
            // 
            this.最小值.AutoSize = true;
            this.最小值.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.最小值.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.最小值.Location = new System.Drawing.Point(8, 26);
            this.最小值.Name = "最小值";
            this.最小值.Size = new System.Drawing.Size(39, 16);
            this.最小值.TabIndex = 13;
            this.最小值.Text = "Min";
            this.toolTip1.SetToolTip(this.最小值, "最小值");
            this.最小值.UseVisualStyleBackColor = true;
            this.最小值.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // 平均值
            // 
            this.平均值.AutoSize = true;
            this.平均值.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.平均值.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.平均值.Location = new System.Drawing.Point(8, 49);
            this.平均值.Name = "平均值";
            this.平均值.Size = new System.Drawing.Size(39, 16);
            this.平均值.TabIndex = 14;
            this.平均值.Text = "Avg";
            this.toolTip1.SetToolTip(this.平均值, "平均值");
            this.平均值.UseVisualStyleBackColor = true;
            this.平均值.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(778, 45);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(60, 16);
            this.checkBox4.TabIndex = 15;
            this.checkBox4.Text = "增长率";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.Visible = false;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Location = new System.Drawing.Point(736, 3);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(120, 16);
            this.checkBox5.TabIndex = 16;
            this.checkBox5.Text = "不显示移动平均线";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.Visible = false;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // checkBox12
            // 
            this.checkBox12.AutoSize = true;
            this.checkBox12.FlatAppearance.BorderSize = 0;
            this.checkBox12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox12.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox12.Location = new System.Drawing.Point(3, 43);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox12.Size = new System.Drawing.Size(45, 16);
            this.checkBox12.TabIndex = 26;
            this.checkBox12.Text = "隐藏";
            this.toolTip1.SetToolTip(this.checkBox12, "隐藏该曲线");
            this.checkBox12.UseVisualStyleBackColor = true;
            this.checkBox12.CheckedChanged += new System.EventHandler(this.checkBox12_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton6.FlatAppearance.BorderSize = 0;
            this.radioButton6.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton6.Image = GalnoLinRC.柱状堆积未选中;
            this.radioButton6.Location = new System.Drawing.Point(29, 27);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton6.Size = new System.Drawing.Size(19, 17);
            this.radioButton6.TabIndex = 27;
            this.radioButton6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.radioButton6, "柱状堆积图");
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButton7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.radioButton7.FlatAppearance.BorderSize = 0;
            this.radioButton7.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.radioButton7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.radioButton7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton7.Image = GalnoLinRC.面积未选中;
            this.radioButton7.Location = new System.Drawing.Point(53, 27);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radioButton7.Size = new System.Drawing.Size(19, 17);
            this.radioButton7.TabIndex = 28;
            this.toolTip1.SetToolTip(this.radioButton7, "面积图");
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new System.EventHandler(this.OnChartLineTypeChanged);
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox11.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox11.Location = new System.Drawing.Point(116, 49);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(51, 16);
            this.checkBox11.TabIndex = 22;
            this.checkBox11.Text = "MA120";
            this.toolTip1.SetToolTip(this.checkBox11, "MA120");
            this.checkBox11.UseVisualStyleBackColor = true;
            this.checkBox11.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox10
            // 
            this.checkBox10.AutoSize = true;
            this.checkBox10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox10.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox10.Location = new System.Drawing.Point(116, 26);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(45, 16);
            this.checkBox10.TabIndex = 21;
            this.checkBox10.Text = "MA60";
            this.toolTip1.SetToolTip(this.checkBox10, "MA60");
            this.checkBox10.UseVisualStyleBackColor = true;
            this.checkBox10.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox9
            // 
            this.checkBox9.AutoSize = true;
            this.checkBox9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox9.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox9.Location = new System.Drawing.Point(116, 3);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(45, 16);
            this.checkBox9.TabIndex = 20;
            this.checkBox9.Text = "MA30";
            this.toolTip1.SetToolTip(this.checkBox9, "MA30");
            this.checkBox9.UseVisualStyleBackColor = true;
            this.checkBox9.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox8.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox8.Location = new System.Drawing.Point(66, 49);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(45, 16);
            this.checkBox8.TabIndex = 19;
            this.checkBox8.Text = "MA20";
            this.toolTip1.SetToolTip(this.checkBox8, "MA20");
            this.checkBox8.UseVisualStyleBackColor = true;
            this.checkBox8.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox7.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox7.Location = new System.Drawing.Point(66, 26);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(45, 16);
            this.checkBox7.TabIndex = 18;
            this.checkBox7.Text = "MA10";
            this.toolTip1.SetToolTip(this.checkBox7, "MA10");
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox6.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.checkBox6.Location = new System.Drawing.Point(66, 3);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(39, 16);
            this.checkBox6.TabIndex = 17;
            this.checkBox6.Text = "MA5";
            this.toolTip1.SetToolTip(this.checkBox6, "MA5");
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.label8.Location = new System.Drawing.Point(3, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 12);
            this.label8.TabIndex = 31;
            this.label8.Text = "图例名称:";
            // 
            // AxisRightlabel
            // 
            this.AxisRightlabel.Appearance = System.Windows.Forms.Appearance.Button;
            this.AxisRightlabel.FlatAppearance.BorderSize = 0;
            this.AxisRightlabel.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.AxisRightlabel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 236);
            this.AxisRightlabel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(211, 224, 244);
            this.AxisRightlabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AxisRightlabel.Image = GalnoLinRC.右轴默认;
            this.AxisRightlabel.Location = new System.Drawing.Point(163, 44);
            this.AxisRightlabel.Name = "AxisRightlabel";
            this.AxisRightlabel.Size = new System.Drawing.Size(19, 17);
            this.AxisRightlabel.TabIndex = 35;
            this.toolTip1.SetToolTip(this.AxisRightlabel, "右轴显示");
            this.AxisRightlabel.Click += new System.EventHandler(this.OnAxisPlanChanged);
            // 
            // colorPlan1
            // 
            this.colorPlan1.BackColor = System.Drawing.Color.White;
            this.colorPlan1.Location = new System.Drawing.Point(100, 39);
            this.colorPlan1.Name = "colorPlan1";
            this.colorPlan1.SelectedColor = System.Drawing.Color.White;
            this.colorPlan1.Size = new System.Drawing.Size(24, 24);
            this.colorPlan1.TabIndex = 24;
            this.toolTip1.SetToolTip(this.colorPlan1, "曲线颜色");
            // 
            // norronorCustomCombobox1
            // 
            this.norronorCustomCombobox1.BorderColor = System.Drawing.Color.FromArgb(205, 205, 205);
            this.norronorCustomCombobox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.norronorCustomCombobox1.DropDownImageList = this.imageList1;
            this.norronorCustomCombobox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.norronorCustomCombobox1.DropDownWidth = 90;
            this.norronorCustomCombobox1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
            this.norronorCustomCombobox1.Location = new System.Drawing.Point(58, 39);
            this.norronorCustomCombobox1.Name = "norronorCustomCombobox1";
            this.norronorCustomCombobox1.Size = new System.Drawing.Size(34, 24);
            this.norronorCustomCombobox1.TabIndex = 46;
            this.toolTip1.SetToolTip(this.norronorCustomCombobox1, "曲线宽度");
            this.norronorCustomCombobox1.SelectedIndexChanged += new System.EventHandler(this.OnLineWidthChanged);
            this.norronorCustomCombobox1.DropDownClosed += new System.EventHandler(this.norronorCustomCombobox1_DropDownClosed);
            this.norronorCustomCombobox1.MouseEnter += new System.EventHandler(this.norronorCustomCombobox1_MouseEnter);
            this.norronorCustomCombobox1.MouseLeave += new System.EventHandler(this.norronorCustomCombobox1_MouseLeave);
            this.norronorCustomCombobox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.norronorCustomCombobox1_MouseMove);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(82, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.panel1.Location = new System.Drawing.Point(106, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 60);
            this.panel1.TabIndex = 37;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.panel2.Location = new System.Drawing.Point(335, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 60);
            this.panel2.TabIndex = 38;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(170, 170, 170);
            this.panel3.Location = new System.Drawing.Point(131, 39);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 25);
            this.panel3.TabIndex = 39;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.textBox2.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.textBox2.Location = new System.Drawing.Point(3, 5);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(120, 14);
            this.textBox2.TabIndex = 32;
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            this.textBox2.Leave += new System.EventHandler(this.textBox2_Leave);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.textBox1.Location = new System.Drawing.Point(3, 5);
            this.textBox1.MaxLength = 1;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(16, 14);
            this.textBox1.TabIndex = 25;
            this.textBox1.TextChanged += new System.EventHandler(this.OnLineWidthChanged);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.textBox2);
            this.panel4.Location = new System.Drawing.Point(62, 10);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(125, 21);
            this.panel4.TabIndex = 40;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.TextBoxpanel_Paint);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.White;
            this.panel5.Controls.Add(this.textBox1);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Location = new System.Drawing.Point(778, 20);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(21, 21);
            this.panel5.TabIndex = 41;
            this.panel5.Visible = false;
            this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.TextBoxpanel_Paint);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radioButton1);
            this.panel6.Controls.Add(this.radioButton2);
            this.panel6.Controls.Add(this.radioButton3);
            this.panel6.Controls.Add(this.radioButton4);
            this.panel6.Controls.Add(this.radioButton6);
            this.panel6.Controls.Add(this.radioButton7);
            this.panel6.Controls.Add(this.radioButton5);
            this.panel6.Location = new System.Drawing.Point(15, 5);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(80, 70);
            this.panel6.TabIndex = 42;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.norronorCustomCombobox1);
            this.panel7.Controls.Add(this.label8);
            this.panel7.Controls.Add(this.AxisLeftlabel);
            this.panel7.Controls.Add(this.panel4);
            this.panel7.Controls.Add(this.colorPlan1);
            this.panel7.Controls.Add(this.panel3);
            this.panel7.Controls.Add(this.checkBox12);
            this.panel7.Controls.Add(this.AxisRightlabel);
            this.panel7.Location = new System.Drawing.Point(125, 5);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(190, 70);
            this.panel7.TabIndex = 43;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.最大值);
            this.panel8.Controls.Add(this.最小值);
            this.panel8.Controls.Add(this.平均值);
            this.panel8.Controls.Add(this.checkBox11);
            this.panel8.Controls.Add(this.checkBox10);
            this.panel8.Controls.Add(this.checkBox6);
            this.panel8.Controls.Add(this.checkBox9);
            this.panel8.Controls.Add(this.checkBox7);
            this.panel8.Controls.Add(this.checkBox8);
            this.panel8.Location = new System.Drawing.Point(355, 5);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(200, 70);
            this.panel8.TabIndex = 44;
            // 
            // DataPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.checkBox5);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.comboBox1);
            this.Name = "DataPropertyForm";
            this.Size = new System.Drawing.Size(856, 84);
            this.Click += new System.EventHandler(this.DataPropertyForm_Click);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region 成员
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton AxisLeftlabel;
        /// <summary>
        /// Hidden, but its SelectedIndexChanged is also wired to OnAxisPlanChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        /// <summary>
        /// The names of these three boxes double as keys into additionLines.
        /// </summary>
        private System.Windows.Forms.CheckBox 最大值;
        private System.Windows.Forms.CheckBox 最小值;
        private System.Windows.Forms.CheckBox 平均值;
        /// <summary>
        /// Hidden. Its key in the MALines tables is "inc", and its text matches nothing in
        /// make_maps.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private Controls.ColorPlan colorPlan1;
        /// <summary>
        /// Sits in the hidden panel5 and accepts one digit through textBox1_KeyPress.
        /// </summary>
        private TextBox textBox1;
        private CheckBox checkBox12;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private CheckBox checkBox11;
        private CheckBox checkBox10;
        private CheckBox checkBox9;
        private CheckBox checkBox8;
        private CheckBox checkBox7;
        private CheckBox checkBox6;
        private Label label8;
        private TextBox textBox2;
        private ToolTip toolTip1;
        private RadioButton AxisRightlabel;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private RadioButton radioButton5;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        /// <summary>
        /// Holds the width items "1" to "5", shown with the images from imageList1.
        /// </summary>
        private Controls.NorronorImageCombobox norronorCustomCombobox1;
        private ImageList imageList1;
        #endregion
    }
}
