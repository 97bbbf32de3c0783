/*
 * A window pairs a tab card of formulas on the left with a chart control on the right, and it can
 * save the charted set into a chart library file. GetInstance builds the shared form and then
 * calls InitForm, which wires the tab card and chart events; a form made only with the constructor
 * has none of these handlers. When the tab card raises insertEvent, OnInsertItem attaches a result
 * handler to the formula. That handler calls InsertItem to build a series and its
 * DataPropertyForm, and records the pair in items. Saving stamps each formula with the chart range
 * and property XML, then appends one ListFormula to Data/MyChartData.xml beside the executable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Windows.Forms.DataVisualization.Charting;
using GalnoLin.Data;
using GalnoLin.Analysis;
using GalnoLin.Analysis.Formula;
using GalnoLin.Analysis.MyChart;
using GalnoLin.DataSearch;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// AnalysisChart.
    /// </summary>
    public partial class AnalysisChart : Form
	{
        #region Field area

        protected bool b_UpdateFlag = false;
        /// <summary>
        /// When empty, InsertItem builds a new series; when set, InsertItem instead reloads the
        /// data into the existing series of this name through ResetSeriesDatas and returns null.
        /// </summary>
        protected string modify_name = string.Empty;

        /// <summary>
        /// MyChartDataManager更新显示控件事件.
        /// </summary>
        public event EventHandler ReLoadMyChartData;
        /// <summary>
		/// items info  [BaseFormula(key), DataPropertyForm(value))]
		/// </summary>
		protected Dictionary<BaseFormula, DataPropertyForm> items = new Dictionary<BaseFormula, DataPropertyForm>();

        #endregion

        /// <summary>
        /// Shared instance handed out by GetInstance; it is replaced only after it has been
        /// disposed.
        /// </summary>
        private static AnalysisChart openAnaChart = null;

        #region Init area

        /// <summary>
        /// GetInstance.
        /// </summary>
        /// <returns>instance.</returns>
        public static AnalysisChart GetInstance(){
            // Closing the window disposes the form, so the next call builds and wires a fresh one;
            // an open form is reused and InitForm is not run on it again, so its handlers are not
            // attached twice.
            if(openAnaChart == null|| openAnaChart.IsDisposed)
            {
                openAnaChart = new AnalysisChart();
                openAnaChart.InitForm();
            }
            return openAnaChart;
        }

        /// <summary>
        /// AnalysisChart constructor.
        /// </summary>
        public AnalysisChart()
		{
            //
            // Required constructor.
            //
            InitializeComponent();

            // The designer sets a fixed EndTime, so overwriting it here makes the default range
            // end at the moment the form is created.
            myChartForm1.EndTime=DateTime.Now;

            // Once the window has closed, DialogResult is set to OK whichever way it was closed.
            FormClosed+=(sender,e)=>{
                DialogResult = System.Windows.Forms.DialogResult.OK;
            };
            // These lines replace the designer's fixed border, disabled maximize and centered
            // start position with a resizable window that has a minimum size and is placed by hand
            // in Load.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1020, 598);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

            this.Load += (sender, e) =>
            {
                // The form is centered on the primary screen's working area. For example, a
                // 1920×1040 working area and a 1020×598 form give the location (450, 221).
                this.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2
                                                        ,(Screen.PrimaryScreen.WorkingArea.Height-this.Height)/2);
            };
        }

        #region 插入新的历史图表节点到xml文件节点中
        /// <summary>
		/// 插入新的历史图表节点到xml文件节点中
		/// </summary>
		/// <param name="obj">IDataItem对象</param>
		protected void InsertMyChartData(BaseFormula obj)
		{
			// The library file is Data/MyChartData.xml in the executable's folder; if it does not
			// exist, nothing is written and no error is raised.
			string path = Application.ExecutablePath;
			path = Path.Combine(Path.GetDirectoryName(path), "Data", "MyChartData.xml");
			if (File.Exists(path))
			{
				XmlDocument xmldoc = new XmlDocument(); // 创建XML文档

                try
                {
                    // An XmlException from loading the file or from parsing obj's XML is
                    // swallowed, which leaves the file as it was.
                    xmldoc.Load(path);
                    XmlElement xmlChartList = xmldoc.DocumentElement; // 取得根节点

                    string strXml = obj.ToXml();
                    if (!string.IsNullOrEmpty(strXml))
                    {
                        XmlElement xmlRoot = xmldoc.DocumentElement;
                        // The node is appended only when the root element is named ChartData; a
                        // file with any other root is left untouched.
                        if (xmlRoot.Name == "ChartData")
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(strXml);
                            // A node from one XmlDocument cannot be appended to another directly,
                            // so it is imported into xmldoc first.
                            XmlNode node = xmldoc.ImportNode(doc.DocumentElement, true);
                            xmlRoot.AppendChild(node);
                            xmldoc.Save(path);
                        }
                    }
                }
                catch (XmlException)
                {
                }
			}
		}
        #endregion
        /// <summary>
        /// InitForm.
        /// </summary>
        public void InitForm()
		{
            // Before a formula is inserted into a chart that is not in Normal mode, the user is
            // asked to confirm; OK clears the whole chart, and Cancel leaves the chart as it is.
            analysisTabCard1.InsertOwner+=new EventHandler((sender,e)=>{
                if(CurMode!=MyChartForm.ChartMode.Normal){
                    MessageBoxButtons messButton = MessageBoxButtons.OKCancel;//选择按钮
                    DialogResult dr = MessageBox.Show("您要添加的曲线与当前图形坐标不符，继续添加会清除当前图形，是否继续？", "提示信息", messButton);
                    if (dr == DialogResult.OK)
                    {
                        myChartForm1.ClearAll();
                    }
                }
            });
            // Formulas the tab card inserts are routed to OnInsertItem, which computes them and
            // adds their series.
            analysisTabCard1.insertEvent += new EventHandler<CustomEventArgs<AnalysisTabCard.FORMULA_INFO>>(OnInsertItem);
            analysisTabCard1.InitTabCard();
            // 保存曲线事件处理函数
            myChartForm1.chartSaveEvent += new EventHandler(OnSaveChartMenuItem);
            // 精简Items事件处理函数
            myChartForm1.chartItemsClear += new EventHandler(itemsClear);
            
            // Switching tabs on the card clears the chart.
            analysisTabCard1.tabChardChanged+=new AnalysisTabCard.TabChardChangedEventHandler(myChartForm1.ClearAll);

            // When the chart raises UpdateEvent, every stored item re-applies its properties
            // through UpdateChartData with the chart's current range.
            myChartForm1.UpdateEvent += (sender, e) =>
            {
                UpdateChartData(myChartForm1.BeginTime, myChartForm1.EndTime); 
            };
		}

        /// <summary>
        /// InsertItemByColumn.
        /// </summary>
        /// <param name="data">data.</param>
        /// <param name="xmlDataProperty">xmlDataProperty.</param>
        /// <param name="column_name">column name.</param>
        /// <returns>obj.</returns>
        public DataPropertyForm InsertItemByColumn(DataTable data, string xmlDataProperty, string column_name)
        {
            DataPropertyForm obj = null;

            return obj;
        }

        /// <summary>
        /// InsertItem.
        /// </summary>
        /// <param name="data">data.</param>
        /// <param name="xmlDataProperty">xmlDataProperty.</param>
        /// <returns>obj.</returns>
        public DataPropertyForm InsertItem(DataTable data, string xmlDataProperty)
        {
            // Returns null when modify_name is set or when there is no data; OnInsertItem records
            // nothing for a null result.
            DataPropertyForm obj = null;
            if(string.IsNullOrEmpty(modify_name))
            {
                if (data != null && data.Rows.Count > 0)
                {
                    obj = new DataPropertyForm();
                    
                    DataTable data2 = new DataTable();
                    Series line = new Series();
                    line.Name = data.TableName;

                    // In pie mode, row 0 is transposed: each column after column 0 becomes one
                    // slice, named by the column and valued by that row's cell. For example,
                    // columns [t, A, B, C] with row 0 = [t0, 5, 9, 2] give slices (A,5), (B,9),
                    // (C,2), which sort to B, A, C.
                    if (myChartForm1.Mode == MyChartForm.ChartMode.Pie)
                    {
                  
                        data2.TableName = data.TableName;
                        data2.Columns.Add("x轴", typeof(string));
                        data2.Columns.Add(data.TableName, typeof(double));

                        for (int i = 1; i < data.Columns.Count; i++)
                        {
                            DataRow dr = data2.NewRow();
                            dr[0] = data.Columns[i].ColumnName;
                            dr[1] = data.Rows[0][i];
                            data2.Rows.Add(dr);
                        }
                        // Sorting by value in descending order puts the largest slices first, so
                        // the ten that are kept are the biggest.
                        data2.DefaultView.Sort = data2.Columns[1].ColumnName +" DESC";
                        data2 = data2.DefaultView.ToTable();
                        // Slices past the tenth are folded into one extra row, so a pie has at
                        // most eleven slices. For example, with 13 slices the rows at indices
                        // 10–12 are summed and removed, and one row is appended, leaving 11.
                        if (data2.Rows.Count > 10)
                        {
                            double other = 0;
                            // The loop walks backward so that RemoveAt never shifts a row that has
                            // not been summed yet.
                            for (int i = data2.Rows.Count - 1; i > 9; i--)
                            {
                                other += (double)data2.Rows[i][1];
                                data2.Rows.RemoveAt(i);
                            }
                            DataRow nr = data2.NewRow();
                            nr[0] = "其它";
                            nr[1] = other;
                            data2.Rows.Add(nr);
                        }

                        line.Points.DataBind(data2.AsEnumerable(), data2.Columns[0].ColumnName, data2.Columns[1].ColumnName, string.Empty);
                    }
                    else
                    {
                        // When column 0 is not a DateTime or there are more than two columns, the
                        // table is sorted by column 0 in ascending order and reshaped by
                        // ReSetDatatable, keyed on the second column's name.
                        if (data.Columns[0].DataType != typeof(DateTime) || data.Columns.Count > 2)
                        {
                            DataView dataview = data.DefaultView;
                            dataview.Sort = data.Columns[0].ColumnName + " ASC";
                            data = dataview.ToTable();
                            data = NorronorTableData.ReSetDatatable(data, data.Columns[1].ColumnName);
                        }

                        DateTime begin = myChartForm1.BeginTime;
                        // Only the date parts of the chart's begin and end are used, so time of
                        // day does not narrow the range.
                        data2 = NorronorTableData.GetDataTableFromDateTime(begin.Date, myChartForm1.EndTime.Date, data);
                        // The result of CalculationMaLines is stored only when the trimmed range
                        // has rows; otherwise AdditionalInfo keeps its default.
                        if (data2.Rows.Count != 0)
                        {
                            obj.AdditionalInfo = myChartForm1.CalculationMaLines(data2);
                        }
                        // Column 0 is bound as X and column 1 as Y.
                        line.Points.DataBind(data2.AsEnumerable(), data2.Columns[0].ColumnName, data2.Columns[1].ColumnName, string.Empty);

                    }

                    // These closures capture line, so color and width changes made in the property
                    // form go straight to this series.
                    obj.OnSeriesColorChanged += (sender, e) =>
                    {
                        line.Color = e.EventParameter;
                    };
                    obj.OnSeriesWidthChanged += (sender, e) =>
                    {
                        line.BorderWidth = e.EventParameter;
                    };

                    // The table is added to Chart_DataSet only when InsertSeries accepts the
                    // series. Its value column is renamed to the table name, so each stored table
                    // carries its series name. What is stored is data, which may have been
                    // reshaped, not the range-trimmed data2.
                    if (myChartForm1.InsertSeries(line, obj, false))
                    {

                        // A DateTime X axis also gets its interval and range set from the stored
                        // table.
                        if (data2.Columns[0].DataType.Equals(typeof(DateTime)))
                        {
                            data.Columns[1].ColumnName = data.TableName;
                            myChartForm1.Chart_DataSet.Tables.Add(data);

                            myChartForm1.SettingChartAxisXInterval();
                            myChartForm1.SetChartAreaXvalue(data);
                        }
                        else
                        {
                            data.Columns[1].ColumnName = data.TableName;
                            myChartForm1.Chart_DataSet.Tables.Add(data);
                        }
                    }

                    // Saved property XML is applied last, after the color and width handlers are
                    // attached.
                    if (!String.IsNullOrEmpty(xmlDataProperty))
                    {
                        obj.FromXml(xmlDataProperty);
                    }
                }

            }
            else
            {
                myChartForm1.ResetSeriesDatas(modify_name, data);
            }

            return obj;
        }
        #endregion

        #region UpdateChart_MyChartData

        /// <summary>
		/// 插入MyChart图表数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnInsertItem(object sender, CustomEventArgs<AnalysisTabCard.FORMULA_INFO> e)
		{
            bool bInserted = false;

            // A handler is attached only when IsResultHandlerExist reports none. The handler
            // captures this call's e, so later results for the same formula use the name, source
            // and unit from this first insertion.
            if (!e.EventParameter.formula.IsResultHandlerExist())
            {
                e.EventParameter.formula.handler += (target, args) =>
                {
                    // InsertItem uses the table name as both the series name and the value column
                    // name, so the table is named after the formula.
                    args.EventParameter.data.TableName = e.EventParameter.Name;
                    DataPropertyForm obj2 = InsertItem(args.EventParameter.data, args.EventParameter.xml_Property);
                    if (obj2 != null)
                    {
                        BaseFormula obj = (BaseFormula)target;
                        obj.FormulaName = e.EventParameter.Name;
                        // The range is stored as eight-digit year-month-day text.
                        obj.TimeBegin = myChartForm1.BeginTime.ToString("yyyyMMdd");
                        obj.TimeEnd = myChartForm1.EndTime.ToString("yyyyMMdd");
                        // Only the first series added to a chart with no name supplies the chart's
                        // name, source and left-axis unit.
                        if (myChartForm1.ChartName == "")
                        { 
                            myChartForm1.ChartName = e.EventParameter.Name;
                            myChartForm1.ChartSource = e.EventParameter.Source;
                            myChartForm1.LeftAxisUnit = e.EventParameter.Unit;
                        }
                        // Dictionary.Add throws if the formula is already a key.
                        items.Add(obj, obj2);
                        bInserted = true;
                        b_UpdateFlag = false;
                    }
                };
            }
            // The result is computed from a fixed early start up to now, not just over the chart's
            // range; InsertItem then trims it to the chart's dates.
            e.EventParameter.formula.ComputResult(new DateTime(1900, 1, 1),DateTime.Now);

        }
        #endregion

        #region Property

        public MyChartForm.ChartMode CurMode
        {
            get
            {
                return myChartForm1.Mode;
            }
            set
            {
                myChartForm1.Mode = value;
            }
        }

        /// <summary>
        /// The setter only swaps the field: the new control is not placed in panel2, and the
        /// handlers attached in InitForm stay on the previous control.
        /// </summary>
        public MyChartForm ChartForm
        {
            get
            {
                return myChartForm1;
            }
            set
            {
                myChartForm1 = value;
            }
        }
        /// <summary>
        /// ChartChanged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ChartChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Xml data

        /// <summary>
        /// Each item's property form is serialized and read back, going from the last key to the
        /// first; the dtBegin and dtEnd arguments are not read.
        /// </summary>
        public void UpdateChartData(DateTime dtBegin, DateTime dtEnd)
        {
            try
            {
                int iCount = items.Keys.Count;
                BaseFormula obj = null;
                string strPropXml = string.Empty;
                for (int i = iCount - 1; i >= 0;i-- )
                {
                    obj = items.Keys.ToArray()[i];
                    strPropXml = items[obj].ToXml().OuterXml;
                    if (items.Where((o) => o.Key == obj).Count() > 0)
                    {
                        items[obj].FromXml(strPropXml);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the loop, shows a message and closes the form; items handled
                // before the failure keep their re-applied properties.
                MessageBox.Show("打开该图表过程中发生异常，请重新打开！", "消息提示");
                this.Close();
            }
        }

        /// <summary>
        /// OnSaveChartMenuItem.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSaveChartMenuItem(object sender, EventArgs e)
        {
            SaveChartDialog saveChartDialog = new SaveChartDialog();
            saveChartDialog.ChartName = myChartForm1.ChartName;

            if (saveChartDialog.ShowDialog() == DialogResult.OK)
            {
                bool nameFree;
                try
                {
                    // IsChartNameFree loads the library file. If the file is missing, the
                    // resulting FileNotFoundException is an IOException, so the user is told and
                    // nothing is saved.
                    nameFree = IsChartNameFree(saveChartDialog.ChartName);
                }
                catch (IOException)
                {
                    MessageBox.Show("图表库文件不存在！");
                    return;
                }
                if (nameFree)
                {
                    ListFormula obj = new ListFormula();
                    obj.FormulaName = saveChartDialog.ChartName;
                    obj.FormulaExplain = saveChartDialog.ChartExplain;

                    obj.Legend_Docking = myChartForm1.LegendLocation;

                    foreach (KeyValuePair<BaseFormula, DataPropertyForm> item in items)
                    {
                        // Every formula is stamped with the chart's current range. When automatic
                        // updating is on, TimeEnd is written as "0" instead of the end date.
                        item.Key.TimeBegin = myChartForm1.BeginTime.ToString("yyyyMMdd");
                        item.Key.TimeEnd = myChartForm1.EndTime.ToString("yyyyMMdd");
                        if (myChartForm1.AutomaticallyUpdateMyChatData)
                        {
                            item.Key.TimeEnd = "0";
                        }
                        // Each formula's XmlDataProperty is filled before the keys are copied into
                        // obj.Items, so the saved chart carries every series' display settings.
                        item.Key.XmlDataProperty = item.Value.NewToXml().OuterXml;
                    }
                    obj.Items = items.Keys.ToArray();
                    obj.ChartAnnotation = myChartForm1.WriteAnnotationToXml();
                    // The success message follows this call whether or not New_InsertMyChartData
                    // wrote to the file.
                    New_InsertMyChartData(obj);
                    MessageBox.Show("保存成功！");

                    if (ReLoadMyChartData != null)
                    {
                        // Listeners receive the saved chart name as the sender.
                        ReLoadMyChartData(saveChartDialog.ChartName, new EventArgs());
                    }
                }
                else
                {
                    MessageBox.Show("此名称已存在！");
                }
            }
        }

        /// <summary>
        /// itemsClear.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void itemsClear(object sender, EventArgs e)
        {
            // A string sender names one formula to drop. The loop stops after the first match,
            // because removing from a Dictionary while enumerating it would fail on the next step.
            // Any other sender clears every item and the tab card, and a null sender throws on
            // GetType.
            if (sender.GetType().Equals(typeof(string)))
            {
                String name = (string)sender;
                foreach (BaseFormula temp in items.Keys)
                {
                    if (temp.FormulaName == name)
                    {
                        items.Remove(temp);
                        break;
                    }
                }
            }
            else
            {
                items.Clear();
                analysisTabCard1.AnalysisTabCard_Clear();
            }
        }

        /// <summary>
		/// FormulaToElement.
		/// </summary>
		/// <param name="xmlElem">xmlElem</param>
		/// <param name="target">target</param>
		/// <param name="xmlProperty">xmlProperty</param>
		/// <returns>true false</returns>
		private static bool FormulaToElement(ref XmlElement xmlElem, BaseFormula target, XmlElement xmlProperty)
        {
            // Builds an Item element whose ClassName attribute is the formula's full type name and
            // whose children are the formula's XML and the property element. It returns false when
            // xmlElem or target is null, when ToXml is empty, or when that XML fails to parse.
            // xmlElem must belong to a document, because its OwnerDocument creates the new nodes.
            bool step_flag = false;
            
            
            if (xmlElem != null && target != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement xmlItem = xmlElem.OwnerDocument.CreateElement("Item");
                XmlAttribute xmlAttClassName = xmlElem.OwnerDocument.CreateAttribute("ClassName");
                xmlAttClassName.Value = target.GetType().FullName;
                xmlItem.Attributes.Append(xmlAttClassName);

                string strXml = target.ToXml();
                if (!string.IsNullOrEmpty(strXml))
                {
                    try
                    {
                        xmlDoc.LoadXml(strXml);
                        xmlItem.AppendChild(xmlElem.OwnerDocument.ImportNode(xmlDoc.DocumentElement, true));
                        xmlItem.AppendChild(xmlElem.OwnerDocument.ImportNode(xmlProperty, true));
                        xmlElem.AppendChild(xmlItem);
                        step_flag = true;
                    }
                    catch (XmlException)
                    {
                    }
                }
            }

            return step_flag;
        }

        /// <summary>
        /// SaveFormulasToXml.
        /// </summary>
        /// <param name="maps_item">maps_item</param>
        /// <returns>string finalXml</returns>
        public static string SaveFormulasToXml(Dictionary<BaseFormula, DataPropertyForm> maps_item)
        {
            // Returns an empty string if any item fails to serialize; an empty dictionary yields a
            // lone empty ChartData element.
            string finalXml = string.Empty;

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlRoot = xmlDoc.CreateElement("ChartData");

            XmlDocument xmlDocTemp = new XmlDocument();
            string strTemp = string.Empty;

            bool step_flag = true;
            foreach (KeyValuePair<BaseFormula, DataPropertyForm> item in maps_item)
            {
                // Elements appended before a failure are discarded, because the root is attached
                // to the document only when every item succeeded.
                if (!FormulaToElement(ref xmlRoot, item.Key, item.Value.ToXml().DocumentElement))
                {
                    step_flag = false;
                    break;
                }
            }

            if (step_flag)
            {
                xmlDoc.AppendChild(xmlRoot);
                finalXml = xmlDoc.OuterXml;
            }


            return finalXml;
        }

        /// <summary>
        /// 将表格添加到图形
        /// </summary>
        /// <param name="dt">添加的表格</param>
        /// <param name="unit">单位</param>
        /// <param name="source">来源</param>
        /// <param name="column_name">数据表中列的名称</param>
        /// <param name="table_id">数据表在数据库中的ID</param>
        public void InsertTableDataToChart(DataTable dt, string unit, string source, string column_name,long table_id)
        {
            // A null table is ignored. Otherwise the table is wrapped in a DataFormula, flagged as
            // pie when the chart is in pie mode, and handed to the tab card.
            if (dt != null)
            {
                DataFormula formula = new DataFormula();

                formula.bPie = CurMode == MyChartForm.ChartMode.Pie ? true : false;
                formula.FormulaName = dt.TableName;
                formula.Data = dt;
                formula.DataUnit = unit;
                formula.Source = source;
                formula.Table = new DataFormula.TableItem { id = table_id, col_name = column_name };

                analysisTabCard1.InsertFormula(formula);
            }

        }
        #endregion
        public void OnGenerateChart(CustomEventArgs<DataSearchUserControl.SelectData> args)
        {
            
            // The chart mode is replaced when the requested mode differs, and it is always
            // reassigned for pie.
            if (args.EventParameter.mode != CurMode || args.EventParameter.mode == MyChartForm.ChartMode.Pie)
            {
                CurMode = args.EventParameter.mode;
            }
            
            InsertTableDataToChart(args.EventParameter.data, 
                args.EventParameter.Unit, 
                args.EventParameter.Source,
                args.EventParameter.column_name,
                args.EventParameter.id);
        }

        public void OnIntoChartEdit(object sender, CustomEventArgs<BaseFormula> args)
        {
            // A formula sent for editing goes to the tab card, the same entry point used for new
            // tables.
            analysisTabCard1.InsertFormula(args.EventParameter);
        }

        private void AnalysisChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The chart is cleared before the window closes.
            myChartForm1.ClearAll();
        }


        /// <summary>
        /// Works like InsertMyChartData, but writes the ListFormula's NewToXml form. A missing
        /// file, a root not named ChartData, or malformed XML leaves the library unchanged.
        /// </summary>
        protected void New_InsertMyChartData(ListFormula obj)
        {
            string path = Application.ExecutablePath;
            path = Path.Combine(Path.GetDirectoryName(path), "Data", "MyChartData.xml");
            if (File.Exists(path))
            {
                XmlDocument xmldoc = new XmlDocument(); // 创建XML文档

                try
                {
                    xmldoc.Load(path);
                    XmlElement xmlChartList = xmldoc.DocumentElement; // 取得根节点

                    string strXml = obj.NewToXml();
                    if (!string.IsNullOrEmpty(strXml))
                    {
                        XmlElement xmlRoot = xmldoc.DocumentElement;
                        if (xmlRoot.Name == "ChartData")
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(strXml);
                            XmlNode node = xmldoc.ImportNode(doc.DocumentElement, true);
                            xmlRoot.AppendChild(node);
                            xmldoc.Save(path);
                        }
                    }
                }
                catch (XmlException)
                {
                }
            }
        }


        #region 检查同名图表是否存在
        //检查同名图表是否存在
        public bool IsChartNameFree(string name)
        {
            // Searches every Info element anywhere in the file for a Title attribute equal to
            // name, using an exact case-sensitive match; a null name is compared as empty. A
            // missing file throws, and OnSaveChartMenuItem catches that as an IOException.
            bool tag = false;
            string path = Application.ExecutablePath;
            path = Path.Combine(Path.GetDirectoryName(path), "Data", "MyChartData.xml");
            XmlDocument xmldoc = new XmlDocument(); // 创建XML文档
            xmldoc.Load(path);
            XmlElement xmlChartList = xmldoc.DocumentElement; // 取得根节点

            XmlNode xmlFolder = null;
            string title = name ?? string.Empty;
            foreach (XmlNode node in xmldoc.SelectNodes("//Info"))
            {
                XmlAttribute titleAttribute = node.Attributes == null ? null : node.Attributes["Title"];
                if (titleAttribute != null && titleAttribute.Value == title)
                {
                    xmlFolder = node;
                    break;
                }
            }
            if (xmlFolder == null)
            {
                tag = true;
            }
            else
            {
                tag = false;
            }
            return tag;
        }

        #endregion
    }
}
#pragma warning restore 1591
