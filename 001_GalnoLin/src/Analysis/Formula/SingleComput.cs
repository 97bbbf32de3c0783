/*
 * One table column is selected: it is fetched over a time range, its table id and column name are
 * saved to or read from XML, and a plain Formula is built for it. The id and name fields are set
 * directly or by LoadXml through LoadFromComputArgs and LoadFromTable. WriteXml writes them
 * through WriteTableXml. GetResult and GetFormula both record the table's update type in the
 * shared GetTimeType instance.
 */
using System.Xml;
using System.Data;
using System.IO;
using System.Text;

using GalnoLin.Analysis.Interfaces;
using GalnoLin.Analysis.Formula;
using GalnoLin.Data;
using GalnoLin.IO;
using System.Windows.Forms;

namespace GalnoLin.Analysis.Formula
{
    /// <summary>
    ///  单列计算式
    /// </summary>
    public class SingleComput : IComputObject
    {
        #region 变量
        public int id = 0;             //表ID
        public string name = string.Empty;    //列名
        #endregion

        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public SingleComput() : base() 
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
            {
                ClientDB clientDB = ClientDB.GetInstance();
                // The table's own update type turns both timestamps into time keys. It is then
                // stored as the thread update type for later readers of GetTimeType.
                TimeUpdate updateType = Formula.GetTableTimeUpdate(id);
                result = clientDB.RequestTable(id, Formula.ToTimeKey(updateType, beginTime), Formula.ToTimeKey(updateType, endTime));
                GetTimeType.GetInstance().Timeupdate_ForThread = updateType;
                // The returned table is whatever ReSetDatatable produces from the fetched table
                // and the configured column name.
                result = NorronorTableData.ReSetDatatable(result, name);
            }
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
            // The method returns true only when both the Column attribute and a first child exist,
            // yet either value is still written on its own. int.Parse throws FormatException on
            // non-numeric text.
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
			if(xmlNode != null)
			{
				int nodeCount = xmlNode.ChildNodes.Count;
				// Only a node with exactly one child is read; otherwise id and name keep their
				// values.
				if (nodeCount == 1)
				{
                    LoadFromTable(xmlNode.ChildNodes[0], ref id, ref name);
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
            // Clearing the resolver stops the parser from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            int length = (int)s.Length;
            byte[] bytes = new byte[length];
            s.Read(bytes, 0, length);
            // The bytes are decoded by the XML parser from the byte-order mark or the encoding
            // declared in the XML.
            try
            {
                xmlDoc.Load(new MemoryStream(bytes));
                XmlElement rootElement = xmlDoc.DocumentElement;
                if (rootElement != null)
                {
                    // The root's first child is taken as the argument node, whose single child
                    // must be the Table element.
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
                // The Column attribute must already be on the element; WriteXml appends it first.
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
            XmlDocument xmlDoc = new XmlDocument();
            // The root is named after the runtime type, so a subclass writes its own class name.
            XmlElement rootElement = xmlDoc.CreateElement(this.GetType().Name);
            xmlDoc.AppendChild(rootElement);

            XmlElement xmlTable = null;
            XmlAttribute xmlAttr = null;
            xmlTable = xmlDoc.CreateElement("Table");
            xmlAttr = xmlDoc.CreateAttribute("Column");
            xmlTable.Attributes.Append(xmlAttr);
            WriteTableXml(xmlTable, id, name);
            // The Table element is placed directly under the root.
            rootElement.AppendChild(xmlTable);
            
            // Closing the writer flushes the document into s. With default writer settings the
            // stream stays open.
            XmlWriter CopyOfXML = XmlWriter.Create(s);
            xmlDoc.WriteTo(CopyOfXML);
            CopyOfXML.Close();
        }
		#endregion

        #region 共有方法: CreateFromXml 根据XML数据流创建计算对象
	    /// <summary>
	    /// 根据XML数据流创建计算对象
	    /// </summary>
	    /// <param name="s">流</param>
        /// <returns>计算对象</returns>
        public static IComputObject CreateFromXml(Stream s)
        {
            IComputObject result = null;

            return result;
        }
	    #endregion

        #region 获取Formula
        /// <summary>
        /// The name parameter shadows the field: FormulaName takes the parameter, while col_name
        /// takes this.name, the stored column. If the tree view rejects the id,
        /// NoPermissionException is thrown before any shared state changes.
        /// </summary>
        public BaseFormula GetFormula(string unit, string name)
        {
            if (!Program.GalnoLinlicationContext.GetInstance().TREEVIEW.IsTableValid(id))
            {
                throw new Common.NoPermissionException();
            }
            // Both update types on the shared GetTimeType instance are set to this table's type.
            GetTimeType.GetInstance().Timeupdate_ForThread = Formula.GetTableTimeUpdate(id);
            GetTimeType.GetInstance().Timeupdate = GetTimeType.GetInstance().Timeupdate_ForThread;
            Formula formula = new Formula()
                {
                    Table = new Formula.TableItem() { id = this.id, col_name = this.name },
                    FormulaName = name,
                    DataUnit = unit,
                    Source = string.Empty,
                    XmlDataProperty = string.Empty
                };
            return formula;
        }
        #endregion
    }
}
