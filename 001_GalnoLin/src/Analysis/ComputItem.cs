/*
 * Defines computation units that combine one column from each of two tables with an arithmetic
 * operator. ComputItem gives no-op virtual defaults plus CreateByXml, which builds a unit from the
 * type name held in a root/Object node; NormalUnit and CustomTableUnit override the parts they
 * use. A unit holds two DataPicker objects, which record the chosen table id and column, and two
 * IRequestTable objects, which fetch each table. Request passes both fetched tables, both column
 * names and the stored operator to OperatingDataTable.Operating. NormalUnit also writes its table
 * choices to a Data XML element and reads them back, and its SetContext fills pickers that must
 * already exist.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Data;

using GalnoLin.IO;
using GalnoLin.UI.Analyse;


namespace GalnoLin.Analysis
{
    /// <summary>
    /// 可用的计算表格。作为具体计算单元的基类
    /// </summary>
    public class ComputItem
    {
        /// <summary>
        /// 选择的数据A
        /// </summary>
        protected DataPicker data_A;
        /// <summary>
        /// 选择的数据B
        /// </summary>
        protected DataPicker data_B;

        /// <summary>
        /// These fetch the tables whose ids the matching pickers hold; a derived unit's Request
        /// calls them with the TABLEID of data_A and data_B.
        /// </summary>
        protected IRequestTable request_A;
        protected IRequestTable request_B;

        /// <summary>
        /// 请求未更新前历史数据的类型
        /// 点对点的类型，或者点对总的类型
        /// </summary>
        protected int iUpdateType;

        /// <summary>
        /// Leaves every field at its default; derived constructors, the properties below or
        /// Initialize fill in the pickers and requests.
        /// </summary>
        public ComputItem(){}

        /// <summary>
        /// 初始化变量
        /// </summary>
        /// <param name="context"></param>
        public virtual void Initialize(ComputContext context)
        {
            // Empties the items of both target combo boxes in the context, so the unit starts from
            // blank lists. CustomTableUnit runs this before attaching its pickers; NormalUnit's
            // override does not call it.
            context.data_A.Items.Clear();
            context.data_B.Items.Clear();
        }

        public virtual void EnableItems(ComboBox a, ComboBox b)
        {
        }
         

        /// <summary>
        /// 获得操作
        /// </summary>
        /// <returns></returns>
        public virtual OperatingDataTable.OperatorRow GetOperate()
        {
            // The base unit has no operator, name or context, so these getters return null and the
            // setters do nothing unless a derived unit overrides them.
            return null;
        }
        /// <summary>
        /// 获得名称
        /// </summary>
        /// <returns></returns>
        public virtual string GetUnitName()
        {
            return null;
        }
        public virtual void SetUnitName(string name)
        {
        }
        /// <summary>
        /// 获得配置
        /// </summary>
        /// <returns></returns>
        public virtual string GetContext()
        {
            return null;
        }
        /// <summary>
        /// 配置信息
        /// </summary>
        /// <returns></returns>
        public virtual void SetContext(string xml)
        {}
        
        /// <summary>
        /// 自动创建对象
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static ComputItem CreateByXml(string xml)
        {
            // Returns null when the document has no root/Object node, or when the named type is
            // not found in the executing assembly.
            ComputItem ret = null;
            Assembly a = Assembly.GetExecutingAssembly();

            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);

            // Expects a root element containing an Object element with a name attribute. The path
            // starts at the document, so the outer element must be named root.
            XmlNode node = xd.SelectSingleNode("root/Object");
            if (null != node)
            {
                // The name must be a full type name including its namespace, and Assembly.GetType
                // searches only this assembly. An Object node without a name attribute throws
                // NullReferenceException here.
                string type_name = node.Attributes["name"].Value;
                if (null != type_name)
                {
                    //SimpleTable="GalnoLin.Analysis.NormalUnit" 
                    //Custom="GalnoLin.Analysis.CustomTableUnit"
                    Type t = a.GetType(type_name);
                    if (t != null)
                    {
                        // Needs a public parameterless constructor; NormalUnit and
                        // CustomTableUnit both have one.
                        object o = Activator.CreateInstance(t);
                        // Throws InvalidCastException if the named type exists but does not derive
                        // from ComputItem.
                        ret = (ComputItem)o;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Exposes the pickers so callers and CloneObject can share or replace them;
        /// CustomTableUnit also reaches the same fields through CustomInfo.
        /// </summary>
        public DataPicker DATAA
        {
            get { return data_A; }
            set { data_A = value; }
        }

        public DataPicker DATAB
        {
            get { return data_B; }
            set { data_B = value; }
        }

        public IRequestTable REQUEST_A
        {
            get { return request_A; }
            set { request_A = value;}
        }
        public IRequestTable REQUEST_B
        {
            get { return request_B; }
            set { request_B= value; }
        }

        /// <summary>
        /// The base unit computes nothing and returns null; derived units fetch both tables and
        /// combine them.
        /// </summary>
        public virtual DataTable Request()
        {
            return null;
        }

        /// <summary>
        /// Reads and writes only ComputItem's own iUpdateType; the request objects keep their own
        /// value, which they report through GetUpdateType.
        /// </summary>
        public int UpdateType
        {
            get { return iUpdateType; }
            set { iUpdateType = value; }
        }
    }

    /// <summary>
    /// 普通的运算单元
    /// +-*/
    /// </summary>
    public class NormalUnit : ComputItem
    {
        protected string unitName;
        protected OperatingDataTable.OperatorRow operate;

        /// <summary>
        /// Lets CreateByXml build a NormalUnit; the name and operator stay null until they are set.
        /// </summary>
        public NormalUnit() : this(null, null) { }

        /// <summary>
        /// Each unit gets its own two DBRequestTable objects. Pickers are not created here;
        /// Initialize creates them.
        /// </summary>
        public NormalUnit(string name, OperatingDataTable.OperatorRow op)
        {
            unitName = name;
            operate = op;

            request_A = new DBRequestTable();
            request_B = new DBRequestTable();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(ComputContext context)
        {
            // New pickers replace any loaded by SetContext or shared through CloneObject, and keep
            // their table and column.
            data_A = data_A == null ? new DataPicker() : new DataPicker(data_A);
            // Each picker's drop-down action routes the chosen table id and name back into that
            // same picker, and its item-changed action stores the chosen column text. Table and
            // column therefore end up in the fields that Request reads.
            data_A.DROPDOWN_ACTION = new DataDropDownAction(data_A.OnTableIDSelected);
            data_A.ITEMCHANGED_ACTION = new DataTableColumnAction(data_A.OnTableColumnChanged);
            data_A.AttachTarget(context.data_A);

            data_B = data_B == null ? new DataPicker() : new DataPicker(data_B);
            data_B.DROPDOWN_ACTION = new DataDropDownAction(data_B.OnTableIDSelected);
            data_B.ITEMCHANGED_ACTION = new DataTableColumnAction(data_B.OnTableColumnChanged);
            data_B.AttachTarget(context.data_B);      
        }

        /// <summary>
        /// Both pickers must be non-null, so call this only after Initialize.
        /// </summary>
        public void UnInitialize(ComputContext context)
        {
            data_A.UnAttachTarget();
            data_B.UnAttachTarget();
        }
       
        /// <summary>
        /// Shows both selection boxes, since a normal unit uses a table and a column from each
        /// side.
        /// </summary>
        public override void EnableItems(ComboBox a, ComboBox b)
        {
            a.Visible = true;
            b.Visible = true;
        }
        /// <summary>
        /// 计算新数据
        /// </summary>
        /// <returns></returns>
        public override DataTable Request()
        {
            // new DateTime() equals DateTime.MinValue, so both requests receive that same value as
            // begin and as end.
            DateTime begin = new DateTime();
            DateTime end = new DateTime();

            //dtb是从数据库返回的数据
            //操作是实现的
            DataTable ret = OperatingDataTable.Operating(request_A.Request(data_A.TABLEID, begin, end),
                                                            request_B.Request(data_B.TABLEID, begin, end),
                                                            data_A.TABLECOLUMN,
                                                            data_B.TABLECOLUMN, operate);
            return ret;
        }

        /// <summary>
        /// 获得操作
        /// </summary>
        /// <returns></returns>
        public override OperatingDataTable.OperatorRow GetOperate()
        {
            return operate;
        }

        /// <summary>
        /// 获得名称
        /// </summary>
        /// <returns></returns>
        public override string GetUnitName()
        {
            return unitName;
        }

        /// <summary>
        /// 克隆当前的计算集合单元
        /// </summary>
        /// <returns></returns>
        public ComputItem CloneObject()
        {
            // The clone shares the picker and request objects rather than copying them, so changes
            // made through one unit show in the other until Initialize on either replaces its
            // pickers. The unit name is not carried over and stays null.
            return new NormalUnit(null, this.operate) { DATAA = this.DATAA, DATAB = this.DATAB, REQUEST_A = request_A,REQUEST_B=request_B,operate=this.operate};
        }




        #region 设置xml测试
        /// <summary>
        /// Maps the case-sensitive op attribute text to one of four OperatingDataTable operators.
        /// Any other text leaves operate unchanged, and a missing attribute throws.
        /// </summary>
        protected void OperateContextFromXml(XmlNode node)
        {
            string op = node.Attributes["op"].Value;
            if (op.Equals("Add"))
                operate = OperatingDataTable.Add;
            else if (op.Equals("Dec"))
                operate = OperatingDataTable.Dec;
            else if (op.Equals("Mul"))
                operate = OperatingDataTable.Mul;
            else if (op.Equals("Div"))
                operate = OperatingDataTable.Div;
        }

        /// <summary>
        /// The reverse of OperateContextFromXml: it compares operate against the four known
        /// operators by delegate equality and writes an empty value when none matches, for example
        /// when the operator is null.
        /// </summary>
        protected void OperateContextToXml(ref XmlAttribute node)
        {
            string op = string.Empty;
            if (operate == OperatingDataTable.Add)
                op = "Add";
            else if (operate == OperatingDataTable.Dec)
                op = "Dec";
            else if (operate == OperatingDataTable.Mul)
                op = "Mul";
            else if (operate == OperatingDataTable.Div)
                op = "Div";
            node.Value = op;
        }

        /// <summary>
        /// Reads the id and column attributes into an existing picker, which this method does not
        /// create. long.Parse throws FormatException on a non-numeric id.
        /// </summary>
        public void TableFromXml(ref DataPicker dp,XmlNode node)
        {
                dp.TABLEID=long.Parse(node.Attributes["id"].Value);
                dp.TABLECOLUMN=node.Attributes["column"].Value;
        }

        /// <summary>
        /// Writes begin and end as empty attributes, so only id and column carry data back through
        /// TableFromXml.
        /// </summary>
        public void TableToXml(DataPicker dp,ref XmlElement elem)
        {
            elem.SetAttribute("id", dp.TABLEID.ToString());
            elem.SetAttribute("begin", string.Empty);
            elem.SetAttribute("end", string.Empty);
            elem.SetAttribute("column", dp.TABLECOLUMN);
        }

        public override void SetContext(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // Accepts Data as the document root, as GetContext writes it, or as the first child
            // of the first child.
            XmlNode root = doc.FirstChild.Name.Equals("Data") ? doc.FirstChild : doc.FirstChild.FirstChild;
            //如果是NormalUnit
            if (root.Name.Equals("Data"))
            {
                // Only a Data element with exactly two child nodes is applied, the first to data_A
                // and the second to data_B; any other shape leaves both pickers unchanged.
                XmlNodeList node_list = root.ChildNodes;
                if (node_list.Count == 2)
                {
                    TableFromXml(ref data_A,node_list[0]);
                    TableFromXml(ref data_B,node_list[1]);  
                }
            }
        }

        /// <summary>
        /// Example: with operator Add, table 5 column x and table 7 column y, the result is a Data
        /// element with op Add holding two Table elements in that order, each with begin and end
        /// empty. Both pickers must be non-null.
        /// </summary>
        public override string GetContext()
        {
            string ret = string.Empty;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Data");
            XmlAttribute att = doc.CreateAttribute("op");
            OperateContextToXml(ref att);
            root.Attributes.Append(att);

            XmlElement data = null;
            data = doc.CreateElement("Table");
            TableToXml(this.data_A, ref data);
            root.AppendChild(data);

            data = doc.CreateElement("Table");
            TableToXml(this.data_B, ref data);
            root.AppendChild(data);
            doc.AppendChild(root);
            ret = doc.OuterXml;

            return ret;
        }
        #endregion
    }


    /// <summary>
    /// 定制表的操作单元
    /// ==表达式==
    /// t=0-t=X (X未知)
    /// ==对t=0计算==
    /// t=0-t=0
    /// ==对t=X计算==
    /// t=X-t=X
    /// </summary>
    public class CustomTableUnit : ComputItem
    {
        protected string unitName;
        protected OperatingDataTable.OperatorRow operate;

        /// <summary>
        /// Pairs a picker with the request object that fetches its table; INFO holds the A and B
        /// pairs that are handed to CustomTableUnit together.
        /// </summary>
        public struct ITEM
        {
            public DataPicker picker;
            public IRequestTable request;
        }

        public struct INFO
        {
            public ITEM item_A;
            public ITEM item_B;
        }

        /// <summary>
        /// Leaves pickers and requests null; set CustomInfo before calling Initialize or Request,
        /// because both dereference them.
        /// </summary>
        public CustomTableUnit() { }

        public CustomTableUnit(INFO info, string name, OperatingDataTable.OperatorRow op)
        {
            data_A = info.item_A.picker;
            data_B = info.item_B.picker;
            request_A = info.item_A.request;
            request_B = info.item_B.request;

            unitName = name;
            operate = op;
        }

        /// <summary>
        /// The getter packs the current references into new structs and the setter unpacks them, so
        /// the picker and request objects themselves are shared, not copied.
        /// </summary>
        public INFO CustomInfo
        {
            get
            {
                INFO ret;
                ret.item_A = new ITEM();
                ret.item_A.picker = this.data_A; ret.item_A.request = this.request_A;
                ret.item_B = new ITEM();
                ret.item_B.picker = this.data_B; ret.item_B.request = this.request_B;
                return ret;
            }
            set
            {
                data_A = value.item_A.picker; data_B = value.item_B.picker;
                request_A = value.item_A.request; request_B = value.item_B.request;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(ComputContext context)
        {
            // Clears both context combo boxes first, then attaches the pickers supplied through
            // the constructor or CustomInfo.
            base.Initialize(context);
            data_A.AttachTarget(context.data_A);
            data_B.AttachTarget(context.data_B);
        }
        /*使能*/
        public override void EnableItems(ComboBox a, ComboBox b)
        {
            a.Visible = true;
            b.Visible = true;
        }

        public void UnInitialize(ComputContext context)
        {
            data_A.UnAttachTarget();
            data_B.UnAttachTarget();
        }

        public override DataTable Request()
        {
            // The same default DateTime serves as both begin and end for both requests.
            DateTime begin = new DateTime();

            //dtb是从数据库返回的数据
            //操作是实现的
            DataTable ret = OperatingDataTable.Operating(request_A.Request(data_A.TABLEID, begin, begin),
                                                            request_B.Request(data_B.TABLEID, begin, begin),
                                                            data_A.TABLECOLUMN,
                                                            data_B.TABLECOLUMN, operate);
            return ret;
        }

        /// <summary>
        /// Returns the name given to the INFO constructor; the parameterless constructor leaves it
        /// null.
        /// </summary>
        public override string GetUnitName()
        {
            return unitName;
        }
    }
}
