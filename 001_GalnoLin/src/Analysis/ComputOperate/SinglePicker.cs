/*
 * A user control offers one drop-down of named tables, filled from an XML list of id and name
 * pairs, and reports the chosen table as a single-table formula. LoadXml must run first to fill
 * the list. GetFormulaResult then builds the formula from the selected id and caches that table's
 * remote info, which GetUnit and GetSource read afterwards. Every selection change is passed on as
 * NameChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalnoLin.IO;
using GalnoLin.Analysis.Formula;
using System.Xml;

namespace GalnoLin.Analysis.ComputOperate
{
    public partial class SinglePicker : UserControl, Ayalyse.IChartLineResultView
    {
        public SinglePicker()
        {
            InitializeComponent();
        }

        #region IChartLineResultView 成员

        public void LoadXml(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // Clearing the resolver stops the parser from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.LoadXml(xml);

                // The check uses FirstChild rather than DocumentElement, so it passes only when
                // the Table element is the very first node, with no declaration or comment before
                // it.
                XmlNode nodeTable = xmlDocument.FirstChild;

                if (nodeTable.Name.Equals("Table"))
                {
                    Dictionary<Int64, string> nodeDic = LoadNodes(nodeTable.ChildNodes);
                    BindingSource bindingSource = new BindingSource();
                    bindingSource.DataSource = nodeDic;
                    // "Value" and "Key" are the properties of each dictionary KeyValuePair, so the
                    // list shows names and SelectedValue yields the Int64 id.
                    comboBox1.DisplayMember = "Value";
                    comboBox1.ValueMember = "Key";
                    comboBox1.DataSource = bindingSource;
                    // Selecting the first entry raises SelectedIndexChanged and so NameChanged.
                    comboBox1.SelectedIndex = 0;
                }

            }
            catch (XmlException)
            {
                // Xml 解析错误
            }
        }
        #endregion

        /// <summary>
        /// Each child must carry an id attribute that parses as Int64 and a name attribute. A
        /// repeated id makes Dictionary.Add throw ArgumentException. The dictionary is created only
        /// once a first child is seen, so a null or empty list returns null.
        /// </summary>
        public static Dictionary<Int64, string> LoadNodes(XmlNodeList nodeList)
        {
            Dictionary<Int64, string> nodeDic = null;
            if (nodeList != null)
            {
                Int64 id = 0;
                string name = string.Empty;

                foreach (XmlNode xmlChild in nodeList)
                {
                    if (nodeDic == null)
                        nodeDic = new Dictionary<Int64, string>();
                    id = Int64.Parse(xmlChild.Attributes["id"].Value);
                    name = xmlChild.Attributes["name"].Value;
                    nodeDic.Add(id, name);
                }
                
            }
            return nodeDic;
        }

        #region IChartLineResultView 成员

        public string GetName()
        {
            return this.Name;
        }

        public string Text
        {
            get
            {
                // The result joins the control name and the shown entry with a full-width colon,
                // e.g. "SinglePicker：" followed by the selected name.
                string data = GetName() + "：" + this.comboBox1.Text;
                return data;
            }
        }

        public void Show(bool bShown)
        {
            this.Visible = bShown;
        }

        public UserControl GetControlObject()
        {
            return this;
        }

        public BaseFormula GetFormulaResult()
        {
            // SelectedValue unboxes to long because the bound keys are Int64. The column is always
            // the fixed 全国.
            Formula.Formula formula = new Formula.Formula()
            {
                Table = new Formula.Formula.TableItem()
                {
                    id =(long) this.comboBox1.SelectedValue,
                    col_name = "全国"
                }
            };
            // The table info is cached here for GetUnit and GetSource, which read table_info and
            // so depend on this call having run.
            table_info = RemoteTableInfo.GetFromID(formula.Table.id);
            return formula;
        }

        public string GetText()
        {
            return Text;
        }

        public string GetUnit()
        {
            return table_info.TableInfo.Unit;
        }
        protected RemoteTableInfo table_info;
        public string GetSource()
        {
            return table_info.TableInfo.Source;
        }

        #endregion

        #region IChartLineResultView 成员

        public event EventHandler NameChanged;

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NameChanged != null)
            {
                this.NameChanged(this, new EventArgs());
            }
        }

        #endregion

        public void InitializationAll()
        {
            // This resets to the first entry, and it raises NameChanged only when the index
            // actually changes.
            comboBox1.SelectedIndex = 0;
        }
    }
}
