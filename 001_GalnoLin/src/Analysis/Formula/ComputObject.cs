/*
 * Two remote tables are combined column by column with a subtract or divide operator, and that
 * setup is saved to or restored from XML. The left and right ids, column names and operator
 * delegate are public fields. They are set directly or by LoadXml, which passes ComputArgs and its
 * two Table children through LoadFromComputArgs and LoadFromTable. WriteXml writes the same shape
 * back through WriteComputArgs and WriteTableXml. GetResult fetches both tables over the requested
 * range and applies the operator, while GetFormula turns the same settings into a CustomFormula
 * after a permission check. Both store the left table's update type in the shared GetTimeType
 * instance.
 */
using System.Xml;
using System.Data;
using System.IO;
using System.Text;

using GalnoLin.Analysis.Interfaces;
using GalnoLin.Analysis.Formula;
using GalnoLin.Data;
using GalnoLin.IO;

namespace GalnoLin.Analysis.Formula
{
    /// <summary>
    /// 计算对象
    /// </summary>
    public class ComputObject : IComputObject
    {
        #region 变量
        public int id_left = 0;                         //左表ID              
        public int id_right = 0;                       //右表ID                 

        public string columnName_Left = string.Empty;         //左表列名                        
        public string columnName_Right = string.Empty;        //右表列名                      
        /// <summary>
        /// LoadFromComputArgs sets this delegate. WriteComputArgs and GetFormula recognise only the
        /// Dec_OP and Div_OP wrappers.
        /// </summary>
        public NorronorTableData.TableOP op;       //操作符
        #endregion

        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ComputObject()
            : base()
        {
        }
        #endregion

        #region 共有方法: GetFromTable 从远程表中获取数据
        /// <summary>
        ///  从远程表中获取数据
        /// </summary>
        /// <param name="table_id">远程数据表ID</param>
        /// <param name="beginTime">开始时间戳</param>
        /// <param name="endTime">终止时间戳</param>
        /// <returns>得到的数据表</returns>
        protected DataTable GetFromTable(int table_id, int beginTime, int endTime)
        {
            ClientDB clientDB = ClientDB.GetInstance();
            DataTable table = clientDB.RequestTable(table_id, beginTime, endTime);
            return table;
        }
        #endregion

        #region 共有方法: GetResult 计算结果
        /// <summary>
        ///  计算结果
        /// </summary>
        /// <param name="beginTime">开始时间戳</param>
        /// <param name="endTime">终止时间戳</param>
        /// <returns>计算得到的数据表</returns>
        public DataTable GetResult(int beginTime, int endTime)
        {
            DataTable result = null;
            ClientDB clientDB = ClientDB.GetInstance();
            // Each table has its own update type, so the same begin and end timestamps are
            // converted into time keys separately for the left and right requests.
            TimeUpdate leftType = Formula.GetTableTimeUpdate(id_left);
            TimeUpdate rightType = Formula.GetTableTimeUpdate(id_right);
            DataTable dtLeft = clientDB.RequestTable(id_left, Formula.ToTimeKey(leftType, beginTime), Formula.ToTimeKey(leftType, endTime));
            DataTable dtRight = clientDB.RequestTable(id_right, Formula.ToTimeKey(rightType, beginTime), Formula.ToTimeKey(rightType, endTime));
            // Each raw table is passed through ReSetDatatable with its configured column before
            // the null check below.
            dtLeft = NorronorTableData.ReSetDatatable(dtLeft, columnName_Left);
            dtRight = NorronorTableData.ReSetDatatable(dtRight, columnName_Right);
            if (dtLeft != null && dtRight != null) //左右表不为空
            {
               
                // This is set before Operator runs, so anything reading the shared GetTimeType
                // instance meanwhile sees the left table's update type. The right table's type is
                // not recorded.
                GetTimeType.GetInstance().Timeupdate_ForThread = leftType;

                NorronorTableData tableLeft = NorronorTableData.FromDataTable(dtLeft);
                NorronorTableData tableRight = NorronorTableData.FromDataTable(dtRight);

                result = NorronorTableData.Operator(tableLeft, tableRight, tableLeft.Columns[0].ColumnName, columnName_Left, columnName_Right, op);
            }
            // The result stays null when either reshaped table is null.
            return result;
        }
        #endregion

        #region 共有方法: LoadFromTable 从节点中加载数据表ID和列名数据
        /// <summary>
        ///  从节点中加载数据表ID和列名数据
        /// </summary>
        /// <param name="xmlNode">XML节点</param>
        /// <param name="id">数据表ID</param>
        /// <param name="name">列名</param>
        /// <returns>加载成功</returns>
        protected bool LoadFromTable(XmlNode xmlNode, ref int id, ref string name)
        {
            // The method returns true only when the node has both a Column attribute and a first
            // child. The name is still written when the id is missing, and the id when the name
            // is. int.Parse throws FormatException on non-numeric text, which the XmlException
            // handler in LoadXml does not catch.
            bool result = false;
            if (xmlNode != null)
            {
                result = true;
                XmlAttribute xmlAttribute = xmlNode.Attributes["Column"];
                if (xmlAttribute != null)
                    name = xmlAttribute.Value;
                else
                    result = false;
                XmlNode xmlChild = xmlNode.FirstChild;
                if (xmlChild != null)
                    id = int.Parse(xmlChild.Value);
                else
                    result = false;
            }
            return result;
        }
        #endregion

        #region 共有方法: LoadFromComputArgs 从节点中加载计算式需要的数据
        /// <summary>
        ///  从节点中加载计算式需要的数据
        /// </summary>
        /// <param name="xmlNode">XMl节点</param>
        protected void LoadFromComputArgs(XmlNode xmlNode)
        {
            if (xmlNode != null)
            {
                // A node with any other number of children is ignored, so all fields keep their
                // values. The two LoadFromTable results are not checked, and the first child
                // always becomes the left table.
                int nodeCount = xmlNode.ChildNodes.Count;
                if (nodeCount == 2)
                {
                    LoadFromTable(xmlNode.ChildNodes[0], ref id_left, ref columnName_Left);
                    LoadFromTable(xmlNode.ChildNodes[1], ref id_right, ref columnName_Right);

                    XmlAttribute xmlAttribute = xmlNode.Attributes["OP"];
                    if (xmlAttribute != null)
                    {
                        // A missing OP attribute, or any value other than "Dec" or "Div", keeps
                        // the previous op.
                        if (xmlAttribute.Value == "Dec")
                        {
                            op = new NorronorTableData.TableOP(NorronorTableData.Dec_OP);
                        }
                        else if (xmlAttribute.Value == "Div")
                        {
                            op = new NorronorTableData.TableOP(NorronorTableData.Div_OP);
                        }
                    }
                }
            }
        }
        #endregion

        #region 共有方法: LoadXml 加载XML数据流
        /// <summary>
        ///  加载XML数据流
        /// </summary>
        /// <param name="s">XML数据流</param>
        public void LoadXml(Stream s)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            int length = (int)s.Length;
            byte[] bytes = new byte[length];
            s.Read(bytes, 0, length);
            try
            {
                // The parser decodes the bytes by their byte-order mark or declared encoding.
                xmlDoc.Load(new MemoryStream(bytes));
                XmlElement rootElement = xmlDoc.DocumentElement;
                if (rootElement != null)
                {
                    // The ComputArgs element is expected as the root's first child, which is the
                    // shape WriteXml produces.
                    XmlNode computArgs = rootElement.FirstChild;
                    LoadFromComputArgs(computArgs);
                }
            }
            catch (XmlException)
            {
                // Xml 解析错误
            }
        }
        #endregion

        #region 共有方法: WriteComputArgs 写计算式需要的数据
		/// <summary>
		///  写计算式需要的数据
		/// </summary>
		/// <param name="xmlArgsElem">XML元素</param>
        protected void WriteComputArgs(XmlElement xmlArgsElem)
        {
            if (xmlArgsElem != null)
            {
                // Delegate equality compares the wrapped methods, so a fresh delegate over Dec_OP
                // equals op whenever op wraps that same method.
                if (op == new NorronorTableData.TableOP(NorronorTableData.Dec_OP))
                {
                    // The OP attribute must already be on the element; WriteXml appends it before
                    // calling here.
                    xmlArgsElem.Attributes["OP"].Value = "Dec";
                }
                else if (op == new NorronorTableData.TableOP(NorronorTableData.Div_OP))
                {
                    xmlArgsElem.Attributes["OP"].Value = "Div";
                }
            }
        }
        #endregion

        #region 共有方法: WriteTableXml 写表格XML元素
        /// <summary>
        ///  写表格XML元素
        /// </summary>
        /// <param name="xmlTable">XMl表格节点</param>
        /// <param name="id">表格ID</param>
        /// <param name="column">列名</param>
        protected void WriteTableXml(XmlElement xmlTable, int id, string column)
        {
            if (xmlTable != null)
            {
                // The Column attribute must already be appended. The id becomes the element's
                // text, which LoadFromTable reads back through FirstChild.
                xmlTable.Attributes["Column"].Value = column;
                xmlTable.InnerText = id.ToString();
            }
        }
        #endregion

        #region 共有方法: WriteXml 写XML数据流
        /// <summary>
        ///  写XML数据流
        /// </summary>
        /// <param name="s">XML数据流</param>
        public void WriteXml(Stream s)
        {
            // The layout is a ComputObject root, then ComputArgs with the OP attribute, holding
            // the left and then the right Table element. LoadFromComputArgs relies on that order
            // to tell left from right.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootElement = xmlDoc.CreateElement("ComputObject");
            xmlDoc.AppendChild(rootElement);

            XmlElement xmlComputArgs = xmlDoc.CreateElement("ComputArgs");
            XmlAttribute xmlOpAttr = xmlDoc.CreateAttribute("OP");
            xmlComputArgs.Attributes.Append(xmlOpAttr);
            WriteComputArgs(xmlComputArgs);
            rootElement.AppendChild(xmlComputArgs);

            XmlElement xmlTable = null;
            XmlAttribute xmlAttr = null;
            xmlTable = xmlDoc.CreateElement("Table");
            xmlAttr = xmlDoc.CreateAttribute("Column");
            xmlTable.Attributes.Append(xmlAttr);
            WriteTableXml(xmlTable, id_left, columnName_Left);
            xmlComputArgs.AppendChild(xmlTable);
            xmlTable = xmlDoc.CreateElement("Table");
            xmlAttr = xmlDoc.CreateAttribute("Column");
            xmlTable.Attributes.Append(xmlAttr);
            WriteTableXml(xmlTable, id_right, columnName_Right);
            xmlComputArgs.AppendChild(xmlTable);
            
            // Closing the writer flushes the document into s. With default writer settings the
            // stream itself stays open for the caller.
            XmlWriter xmlWriter = XmlWriter.Create(s);
            xmlDoc.WriteTo(xmlWriter);
            xmlWriter.Close();
        }

        #endregion

        #region 获取Formula
        /// <summary>
        /// Name and unit are copied onto the formula. Both table ids must pass the tree view's
        /// IsTableValid, or NoPermissionException is thrown before any shared state changes.
        /// </summary>
        public BaseFormula GetFormula(string unit, string name)
        {
            BaseFormula formula = null;
            CustomFormula customFormula = new CustomFormula()
                {
                    FormulaName = name,
                    DataUnit = unit,
                    Source = "恒源数据"
                };
            customFormula.Table = new Formula.TableItem()
                {
                    id = id_left,
                    col_name = columnName_Left
                };
            customFormula.SecondTable = new Formula.TableItem()
                {
                    id = id_right,
                    col_name = columnName_Right
                };
            GalnoLin.Common.NorronorTreeView tree = Program.GalnoLinlicationContext.GetInstance().TREEVIEW;
            if (!tree.IsTableValid(id_left) || !tree.IsTableValid(id_right))
            {
                throw new Common.NoPermissionException();
            }
            // Both the thread update type and the general update type on the shared GetTimeType
            // instance take the left table's value.
            GetTimeType.GetInstance().Timeupdate_ForThread = Formula.GetTableTimeUpdate(id_left);
            GetTimeType.GetInstance().Timeupdate = GetTimeType.GetInstance().Timeupdate_ForThread;
            // The NorronorTableData operator is mapped to the matching Formula operator. For any
            // other op nothing is assigned and null is returned.
            if (op == new NorronorTableData.TableOP(NorronorTableData.Dec_OP))
            {
                customFormula.TableOperate = new Formula.TableOP(Formula.Dec_OP);
                formula = customFormula;
            }
            else if (op == new NorronorTableData.TableOP(NorronorTableData.Div_OP))
            {
                customFormula.TableOperate = new Formula.TableOP(Formula.Div_OP);
                formula = customFormula;
            }
            return formula;
        }
        #endregion
    }
}
