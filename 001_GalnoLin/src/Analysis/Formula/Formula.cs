/*
 * Base single-table formula plus the static helpers the other formulas share. The static methods
 * map a table id to its time granularity and turn a date range into integer keys for
 * ClientDB.RequestTable. They also fetch tables, merge two tables row by row on their time column
 * through a TableOP delegate, and convert TableItem values to and from Table XML elements. An
 * instance holds one TableItem; ComputResult fetches it, trims it to the time column plus the
 * chosen column, and raises the result event with the data property XML. Two XML layouts are
 * written: ToXmlElement's Table child and NewToXmlItemElement's SingleComput group.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using GalnoLin.IO;
using GalnoLin.Data;
using GalnoLin.Common;
using GalnoLin.Analysis.MyChart;


namespace GalnoLin.Analysis.Formula
{
    /// <summary>
    /// 公式计算类
    /// </summary>
    public class Formula : BaseFormula 
    {
        /// <summary>
        ///  获取表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static DataTable GetTable(long id, DateTime begin, DateTime end)
        {
            ClientDB client = ClientDB.GetInstance();
            DataTable dt = null;
            int b = 0, e = 0;
            // 获取表的时间类型
            TimeUpdate updateType = GetTableTimeUpdate(id);
            // Begin and end become integer keys matching the table's granularity. Year 1234, Month
            // 5, Day 6 gives 1234 for a Year table, 123405 for Month and 12340506 for Day. A table
            // whose time type maps to None is requested with 0 and 0.
            switch (updateType)
            {
                case TimeUpdate.Year: b = begin.Year; e = end.Year; break;
                case TimeUpdate.Month: b = begin.Year * 100 + begin.Month; e = end.Year * 100 + end.Month; break;
                case TimeUpdate.Day: b = begin.Year * 10000 + begin.Month * 100 + begin.Day; e = end.Year * 10000 + end.Month * 100 + end.Day; break;
                default:break;
            }
            dt = client.RequestTable(id, b, e);
            return dt;
        }
        /// <summary>
        /// 把 yyyyMMdd 时间戳换成时间类型为 updateType 的表的时间键（年表 yyyy，月表 yyyyMM，日表不变；0 仍为不限）
        /// </summary>
        public static int ToTimeKey(TimeUpdate updateType, int stamp)
        {
            // Integer division drops the lower digits: 12340506 gives 1234 for Year and 123405 for
            // Month, while Day and None keep the stamp as is.
            switch (updateType)
            {
                case TimeUpdate.Year: return stamp / 10000;
                case TimeUpdate.Month: return stamp / 100;
                default: return stamp;
            }
        }

        /// <summary>
        /// 获取表的时间格式
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TimeUpdate GetTableTimeUpdate(long id)
        {
            TimeUpdate retVal = TimeUpdate.None;
            RemoteTableInfo tableInfo = RemoteTableInfo.GetFromID(id);
            // Codes 3 and 4 both map to Day and codes 2 and 5 to Month. Any other code yields
            // None, which GetTable turns into a 0 to 0 request.
            switch (tableInfo.TableInfo.TimeType)
            {
                case 1: retVal = TimeUpdate.Year; break;
                case 2: retVal = TimeUpdate.Month; break;
                case 3: retVal = TimeUpdate.Day; break;
                case 4: retVal = TimeUpdate.Day; break;
                case 5: retVal = TimeUpdate.Month; break;
                default:break;
            }
            return retVal;
        }
        /// <summary>
        /// Identifies one column of one remote table. As a struct it is copied on assignment, so
        /// changing a copy leaves the formula's field untouched.
        /// </summary>
        public struct TableItem
        {
            public long id;  //ID
            public string col_name;  //列名
            public static bool IsEmpty(TableItem obj)
            {
                bool ret = false;
                // Only col_name decides emptiness, and only the exact empty string counts. A
                // default TableItem has a null col_name and is not empty, while an item with a
                // valid id and no column is.
                if (obj.col_name == string.Empty)
                    ret = true;
                return ret;
            }
            /// <summary>
            /// The starting value for fields and for GetTableItemFromXml, and that method's result
            /// for a non-Table node; its id of 0 plays no part in IsEmpty.
            /// </summary>
            public static TableItem Empty = new TableItem() { id = 0, col_name = string.Empty };
        }
        /// <summary>
        /// 表运算委托
        /// </summary>
        public delegate float TableOP(float left, float right);
        
        /// <summary>
        /// 合并表
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static DataTable MergeTable(TableItem left, TableItem right, 
                                                        DateTime begin, DateTime end, TableOP op)
        {
            DataTable dt = null;
            DataTable dt_left, dt_right;
            // When either item is empty nothing is fetched and null is returned.
            if ((!TableItem.IsEmpty(left)) && (!TableItem.IsEmpty(right)))
            {

                dt_left = Formula.GetTable(left.id, begin, end);
                // Both tables are requested over the same begin and end, but each key is derived
                // from its own table's time type.
                dt_right = Formula.GetTable(right.id, begin, end);
                // 重新设置表头与序列
                dt_left = NorronorTableData.ReSetDatatable(dt_left, left.col_name);
                dt_right = NorronorTableData.ReSetDatatable(dt_right, right.col_name);

                if (dt_left != null && dt_right != null)
                {
                    // A cross join filtered on equal first-column values pairs every left row with
                    // every right row sharing its time, ordered by the left time. The cost grows
                    // with the product of both row counts. Equals on boxed values also requires
                    // the same runtime type, so a DateTime key never matches a string key.
                    var query = from t_left in dt_left.AsEnumerable()
                                from t_right in dt_right.AsEnumerable()
                                where t_left[0].Equals(t_right[0])
                                orderby t_left[0]
                                select new { data = t_left, data2 = t_right };

                    // This runs lazily: the query executes at ToList below, so a FormatException
                    // from float.Parse on an empty or non-numeric cell surfaces there. Parsing
                    // follows the current culture. Div_OP with a zero right value gives Infinity
                    // or NaN rather than throwing.
                    var ss = query.AsEnumerable().Select(a => new
                    {
                        time = a.data[0],
                        data = op(float.Parse(a.data[left.col_name].ToString()), float.Parse(a.data2[right.col_name].ToString()))

                    });

                    if (ss != null)
                    {
                        dt = new DataTable();
                        string opName = string.Empty;
                        // 添加列
                        if (op == Formula.Add_OP)
                            opName = " + ";
                        else if (op == Formula.Dec_OP)
                            opName = " - ";
                        else if (op == Formula.Div_OP)
                            opName = " / ";
                        // For columns A and B with Dec_OP the result column is named A - B. An
                        // operator other than the three helpers leaves the two names joined with
                        // nothing between them.
                        string colName = left.col_name + opName + right.col_name;
                        dt.Columns.Add("时间");
                        dt.Columns.Add(colName);

                        // 初始化列类型-时间、数据
                        dt.Columns[0].DataType = typeof(DateTime);
                        // The float result of the operator is widened to double when stored.
                        dt.Columns[1].DataType = Type.GetType("System.Double");

                        // 设置主键
                        dt.PrimaryKey = new DataColumn[] { dt.Columns["时间"] };

                        DataRow newRow = null;
                        // 添加数据
                        ss.ToList().ForEach(m =>
                        {
                            newRow = dt.NewRow();
                            newRow["时间"] = m.time;
                            newRow[colName] = m.data;
                            // A time repeated in either input yields more than one pair for it,
                            // and Rows.Add then throws ConstraintException on the primary key.
                            dt.Rows.Add(newRow);
                        });
                    }
                }
            }

                    
            return dt;
        }

        /// <summary>
        /// 表的数据
        /// </summary>
        protected TableItem table = TableItem.Empty;

        /// <summary>
        /// 构造方法
        /// </summary>
        public Formula()
        {
            table = TableItem.Empty;
        }


        /// <summary>
        /// 当数据添加完成
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public override void ComputResult(DateTime begin, DateTime end)
        {
            DataTable tableResult = Formula.GetTable(table.id, begin, end);
            // args keeps the same DataTable reference, so handlers see the column pruning below
            // even though it is done after args is built.
            CustomEventArgs<EventParameter> args = new CustomEventArgs<EventParameter>()
            {
                EventParameter = new EventParameter()
                {
                    data = tableResult,
                    xml_Property = xmlDataProp
                }    
            };
            // 找到对应的列
            for(int i = tableResult.Columns.Count - 1; i > 0; i--)
            {
                // Walking from the last index down to 1 keeps removals from shifting unvisited
                // columns and always spares column 0, the time column. If no column matches
                // col_name, only column 0 survives.
                if(tableResult.Columns[i].ColumnName != table.col_name)
                    tableResult.Columns.Remove( tableResult.Columns[i]);
            }
            OnResultHandler(this, args);
        }

        /// <summary>
        /// 获取公式时间类型
        /// </summary>
        /// <returns></returns>
        public override TimeUpdate GetTimeType()
        {
            return Formula.GetTableTimeUpdate(table.id);
        }


        /// <summary>
        /// 从Xml中加载数据
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected override bool FromXmlElement(XmlElement xmlElem)
        {
            bool ret = base.FromXmlElement(xmlElem);
            // With no child nodes the table stays as it was and the load still succeeds.
            if (ret && xmlElem.ChildNodes.Count > 0)
            {
                if (!TableItemFromXmlNode(xmlElem.ChildNodes[0]))
                    ret = false;
            }
            return ret;
        }
        
        /// <summary>
        /// 从xmlNode中获取表
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        protected virtual bool TableItemFromXmlNode(XmlNode xmlNode)
        {
            bool ret = false;
            if (xmlNode != null)
            {
                // Any non-null node succeeds, even one not named Table, in which case table
                // becomes TableItem.Empty.
                table = Formula.GetTableItemFromXml(xmlNode);
                ret = true;
            }
            return ret;
        }

   
        /// <summary>
        /// 转换成xml
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        protected override bool ToXmlElement(ref XmlElement xmlElement)
        {
            bool ret = base.ToXmlElement(ref xmlElement);
            if (ret)
            {
                XmlElement tableElement = Formula.ToXmlFromTable(table, xmlElement.OwnerDocument);
                if (tableElement != null)
                    xmlElement.AppendChild(tableElement);
            }
            return ret;
        }

        /// <summary>
        /// 把表信息转换成Xml
        /// </summary>
        /// <param name="table_item"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public static XmlElement ToXmlFromTable(TableItem table_item, XmlDocument xmlDoc)
        {
            // Produces a detached Table element with id and column attributes, which the caller
            // must append. This is the layout GetTableItemFromXml reads back.
            XmlElement xmlElem = xmlDoc.CreateElement("Table");
            XmlAttribute xmlAttrId = xmlDoc.CreateAttribute("id");
            XmlAttribute xmlAttrColumn = xmlDoc.CreateAttribute("column");
            xmlAttrId.Value = table_item.id.ToString();
            xmlAttrColumn.Value = table_item.col_name;
            xmlElem.Attributes.Append(xmlAttrId);
            xmlElem.Attributes.Append(xmlAttrColumn);

            return xmlElem;
        }

        public static XmlElement ToXmlFromClassName(string class_name, string class_path,TableItem[] table_items, XmlDocument xmlDoc)
        {
            // class_name becomes the element name, so it must be a valid XML name or CreateElement
            // throws. Each item adds one Table child in array order.
            XmlElement xmlElem = xmlDoc.CreateElement(class_name);
            XmlAttribute xmlAttrClass = xmlDoc.CreateAttribute("ClassName");
            xmlAttrClass.Value = class_path;
            xmlElem.Attributes.Append(xmlAttrClass);
            foreach (TableItem table in table_items)
            {
                XmlElement tableElem = Formula.ToXmlFromTable(table, xmlDoc);
                xmlElem.AppendChild(tableElem);
            }
            return xmlElem;
        }

        /// <summary>
        /// 从xml中获取表格
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static TableItem GetTableItemFromXml(XmlNode xmlNode)
        {
            TableItem item = TableItem.Empty;
            // Nodes that are null or not named Table return TableItem.Empty. A Table element
            // without id gets id -1, and one without column gets an empty name that makes IsEmpty
            // true. long.Parse throws on a non-numeric id.
            if (xmlNode != null && xmlNode.Name.Equals("Table"))
            {
                long id = -1;
                string col_name = string.Empty;
                
                XmlAttribute c_attr = xmlNode.Attributes["id"];
                if (c_attr != null)
                {
                    id = long.Parse(c_attr.Value);
                }
                c_attr = xmlNode.Attributes["column"];
                if (c_attr != null)
                {
                    col_name = c_attr.Value;
                }
            
                item.id = id;
                item.col_name = col_name;
            }
            
            return item;
        }

        /// <summary>
        /// 计算表格的和
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static float Add_OP(float left, float right)
        {
            return left + right;
        }

        /// <summary>
        /// 计算表格的差
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static float Dec_OP(float left, float right)
        {
            return left - right;
        }

        /// <summary>
        /// 计算表格的除
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static float Div_OP(float left, float right)
        {
            // Float division by zero does not throw: 1/0 gives Infinity and 0/0 gives NaN.
            return left / right;
        }

        /// <summary>
        /// 公式使用的表的ID
        /// </summary>
        public TableItem Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }

        /// <summary>
        /// Formula转换成xml
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        protected override bool NewToXmlItemElement(ref XmlElement xmlElement)
        {
            bool ret = false;
            XmlDocument xmlDoc = xmlElement.OwnerDocument;
            XmlElement singleElement = null;
            // The first existing SingleComput child is reused, so several formulas written into
            // the same element share one group. That group's timeBegin and timeEnd come from
            // whichever formula created it.
            if (xmlElement.ChildNodes.Count > 0)
            {
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    if (node.Name == "SingleComput")
                    {
                        singleElement = (XmlElement)node;
                        break;
                    }
                }
                if (singleElement == null) 
                    singleElement = CreateSingleComput(xmlElement);
            }
            else
            {
                singleElement = CreateSingleComput(xmlElement);
            }

            ret = InsertIntoSingleCompute(singleElement);
 
            return ret;
        }

        protected XmlElement CreateSingleComput(XmlElement xmlElement)
        {
            XmlDocument xmlDoc = xmlElement.OwnerDocument;
            XmlElement singleElement = xmlDoc.CreateElement("SingleComput");
            xmlElement.AppendChild(singleElement);
            XmlAttribute xmlTimeBegin = xmlDoc.CreateAttribute("timeBegin");
            xmlTimeBegin.Value = TimeBegin;
            singleElement.SetAttributeNode(xmlTimeBegin);
            XmlAttribute xmlTimeEnd = xmlDoc.CreateAttribute("timeEnd");
            xmlTimeEnd.Value = TimeEnd;
            singleElement.SetAttributeNode(xmlTimeEnd);
            return singleElement;
        }
        
        /// <summary>
        /// 插入SingleComput中
        /// </summary>
        /// <param name="xmlElemSingle"></param>
        /// <returns></returns>
        protected bool InsertIntoSingleCompute(XmlElement xmlElemSingle)
        {
            bool ret = false;

            XmlDocument xmlDocProp = new XmlDocument();
            // LoadXml throws XmlException on an empty or malformed xmlDataProp. The deep
            // ImportNode copy is needed because a node from another document cannot be appended
            // directly.
            xmlDocProp.LoadXml(base.xmlDataProp);
            XmlDocument xmlDoc = xmlElemSingle.OwnerDocument;
            XmlElement xmlElemProp = (XmlElement)xmlDoc.ImportNode(xmlDocProp.DocumentElement,true);
            
            xmlElemSingle.AppendChild(xmlElemProp);
            // The Table element goes inside the imported data property element, not beside it.
            ret = NewTableItemFromXmlNode(xmlElemProp);

            return ret;
        }

        /// <summary>
        /// 从xmlNode中获取表
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected bool NewTableItemFromXmlNode(XmlElement xmlElem)
        {
            bool ret = false;
            XmlDocument xmlDoc = xmlElem.OwnerDocument;
            XmlElement xmlElemTable = xmlDoc.CreateElement("Table");
            xmlElem.AppendChild(xmlElemTable);

            XmlAttribute xmlColumnAttr;
            
            // This layout stores the id as element text with a capitalised Column attribute,
            // unlike ToXmlFromTable's id and column attributes.
            xmlElemTable.InnerText = Table.id.ToString();
            xmlColumnAttr = xmlDoc.CreateAttribute("Column");
            xmlColumnAttr.Value = Table.col_name;
            xmlElemTable.SetAttributeNode(xmlColumnAttr);
            ret = true;
            return ret;
        }






    }
}
