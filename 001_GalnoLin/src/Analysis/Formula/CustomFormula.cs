/*
 * Combines two tables with a binary operator: the first table comes from the base Formula, the
 * second table and the operator from this class. Loading reads the operator from an Operate
 * attribute and the second table from the element's second child, matching ToXmlElement, which
 * appends it after the base's table child. At compute time both tables must share a time type, and
 * the merged DataTable from Formula.MergeTable is then raised through the result event.
 * NewToXmlItemElement writes a separate ComputObject layout that stores both tables with the id as
 * element text.
 */
using System;
using System.Data;
using System.Xml;
using GalnoLin.Common;
using GalnoLin.Analysis.MyChart;


namespace GalnoLin.Analysis.Formula
{ 
    /// <summary>
    /// 自定义运算类
    /// </summary>
    public class CustomFormula:Formula
    {
        /// <summary>
        /// 运算符
        /// </summary>
        protected TableOP op;

        /// <summary>
        /// 第二张表格
        /// </summary>
        protected TableItem second_table = TableItem.Empty;

        /// <summary>
        /// 构造方法
        /// </summary>
        public CustomFormula()
        {
            second_table = TableItem.Empty;
        }

  


        /// <summary>
        /// 表运算
        /// </summary>
        public TableOP TableOperate
        {
            get
            {
                return op;
            }
            set
            {
                op = value;
            }
        }

        /// <summary>
        /// 第二张表格
        /// </summary>
        public TableItem SecondTable
        {
            get
            {
                return second_table;
            }
            set
            {
                second_table = value;
            }
        }

        /// <summary>
        /// 当数据添加完成
        /// </summary>
        public override void ComputResult(DateTime begin, DateTime end)
        {
            DataTable dt = null;
            // base.GetTimeType resolves to Formula's override and reads the first table, while
            // this.GetTimeType is the method below and reads the second, so the check compares the
            // two tables' time types.
            TimeUpdate updateType1 = base.GetTimeType();
            TimeUpdate updateType2 = this.GetTimeType();

            if (updateType1 == updateType2)
            {
                // 合并表
                dt = Formula.MergeTable(Table, second_table, begin, end, op);

                // 通知显示
                CustomEventArgs<BaseFormula.EventParameter> args = new CustomEventArgs<BaseFormula.EventParameter>()
                {
                    EventParameter = new BaseFormula.EventParameter()
                    {
                        data = dt,
                        xml_Property = XmlDataProperty
                    }
                };
                // dt is null when either table item is empty or a reshaped table comes back null,
                // and handlers then receive that null as data.
                OnResultHandler(this, args);
            }
            else
            {
                // Mismatched time types, for example a Month first table and a Day second table,
                // raise an exception instead of a result event.
                throw new IOException("两个表时间格式不匹配", 10);
            }



           
        }


        /// <summary>
        /// Declared without override, so it hides Formula.GetTimeType: calls through a Formula or
        /// BaseFormula reference still report the first table's type, and only calls typed as
        /// CustomFormula reach the second table.
        /// </summary>
        public TimeUpdate GetTimeType()
        {
            return Formula.GetTableTimeUpdate(second_table.id);
        }

        /// <summary>
        /// 从Xml中加载数据
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected override bool FromXmlElement(XmlElement xmlElem)
        {
            bool ret = base.FromXmlElement(xmlElem);
            if (ret)
            {
                // A missing Operate attribute leaves both op and second_table unchanged yet still
                // returns true; an unrecognised value leaves only op unchanged.
                XmlAttribute xmlOpAttr = xmlElem.Attributes["Operate"];
                if (xmlOpAttr != null)
                {
                    // 设置运算类型
                    if (xmlOpAttr.Value == "Add")
                        op = new TableOP(Add_OP);
                    else if (xmlOpAttr.Value == "Dec")
                        op = new TableOP(Dec_OP);
                    else if (xmlOpAttr.Value == "Div")
                        op = new TableOP(Div_OP);


                    // ChildNodes counts every node type, so the second table is read only when the
                    // element has exactly two children: the base's table at index 0 and this one
                    // at index 1.
                    int childCount = xmlElem.ChildNodes.Count;
                    if (childCount == 2)
                        second_table = Formula.GetTableItemFromXml(xmlElem.ChildNodes[1]);


                }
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
                XmlDocument xmlDoc = xmlElement.OwnerDocument;
                XmlAttribute xmlOperator = xmlDoc.CreateAttribute("Operate");
                // Delegate equality compares the target method, so an op created from Add_OP in
                // FromXmlElement matches here; any other delegate or null leaves the attribute
                // value empty, which FromXmlElement ignores.
                if (op == Add_OP)
                    xmlOperator.Value = "Add";
                else if (op == Dec_OP)
                    xmlOperator.Value = "Dec";
                else if (op == Div_OP)
                    xmlOperator.Value = "Div";

                xmlElement.Attributes.Append(xmlOperator);

                // 添加Table数据
                XmlElement secondTable = Formula.ToXmlFromTable(second_table, xmlElement.OwnerDocument);
                // Appended after the base's Table child, so it lands at index 1 where
                // FromXmlElement looks for it.
                if (secondTable != null)
                    xmlElement.AppendChild(secondTable);
            }

            return ret;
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
            // Unlike Formula.NewToXmlItemElement, a new ComputObject is appended on every call
            // rather than reusing an existing one.
            XmlElement elemObject = CreateComputObject(xmlElement);

            ret = InsertIntoComputObject(elemObject);

            return ret;
        }

        protected XmlElement CreateComputObject(XmlElement xmlElement)
        {
            XmlDocument xmlDoc = xmlElement.OwnerDocument;
            XmlElement element = xmlDoc.CreateElement("ComputObject");
            xmlElement.AppendChild(element);

            XmlAttribute xmlOperator = xmlDoc.CreateAttribute("OP");
            if (op == Add_OP)
                xmlOperator.Value = "Add";
            else if (op == Dec_OP)
                xmlOperator.Value = "Dec";
            else if (op == Div_OP)
                xmlOperator.Value = "Div";
            element.SetAttributeNode(xmlOperator);


            XmlAttribute xmlTimeBegin = xmlDoc.CreateAttribute("timeBegin");
            xmlTimeBegin.Value = TimeBegin;
            element.SetAttributeNode(xmlTimeBegin);
            XmlAttribute xmlTimeEnd = xmlDoc.CreateAttribute("timeEnd");
            xmlTimeEnd.Value = TimeEnd;
            element.SetAttributeNode(xmlTimeEnd);
            return element;
        }

        protected bool InsertIntoComputObject(XmlElement xmlElemObject)
        {
            bool ret = false;

            XmlDocument xmlDocProp = new XmlDocument();
            // LoadXml throws XmlException when xmlDataProp is empty or malformed. ImportNode then
            // makes a deep copy owned by the target document, since nodes cannot be appended
            // across documents.
            xmlDocProp.LoadXml(xmlDataProp);
            XmlDocument xmlDoc = xmlElemObject.OwnerDocument;
            XmlElement xmlElemProp = (XmlElement)xmlDoc.ImportNode(xmlDocProp.DocumentElement, true);

            xmlElemObject.AppendChild(xmlElemProp);
            ret = NewObjectTableItemFromXmlNode(xmlElemProp);

            return ret;
        }

        protected bool NewObjectTableItemFromXmlNode(XmlElement xmlElem)
        {
            bool ret = false;
            XmlDocument xmlDoc = xmlElem.OwnerDocument;
            // Both tables are written as Table elements with the id as text and a capitalised
            // Column attribute. GetTableItemFromXml does not read this layout, since it expects id
            // and column attributes.
            XmlElement xmlElemTable = xmlDoc.CreateElement("Table");
            xmlElem.AppendChild(xmlElemTable);

            XmlAttribute xmlColumnAttr;

            xmlElemTable.InnerText = Table.id.ToString();
            
            xmlColumnAttr = xmlDoc.CreateAttribute("Column");
            xmlColumnAttr.Value = Table.col_name;
            xmlElemTable.SetAttributeNode(xmlColumnAttr);


            XmlElement xmlElemObjectTable;

            xmlElemObjectTable = xmlDoc.CreateElement("Table");
            xmlElemObjectTable.InnerText = SecondTable.id.ToString();
            xmlElem.AppendChild(xmlElemObjectTable);

            xmlColumnAttr = xmlDoc.CreateAttribute("Column");
            xmlColumnAttr.Value = SecondTable.col_name;
            xmlElemObjectTable.SetAttributeNode(xmlColumnAttr);

            ret = true;
            return ret;
        }



    }
}
