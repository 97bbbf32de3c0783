/*
 * Holds a formula whose result is a ready DataTable: ComputResult passes that table straight to
 * the handler event together with the chart property XML. The table is serialised to and from XML
 * as a Data element of Row elements. Each Row has an integer Time attribute and one Item child for
 * every other column, written by the static ToXmlElement and read by RowToDataTable, and the
 * overridden ToXmlElement and FromXmlElement loop over these. For the chart, NewToXmlItemElement
 * finds or creates a SingleComput child with the time span, imports the property XML and appends a
 * Table element.
 */
using System;
using System.Data;



using System.Xml;
using GalnoLin.Analysis.MyChart;

namespace GalnoLin.Analysis.Formula
{
    public class DataFormula : BaseFormula
    {
        public bool bPie;
        protected DataTable data = new DataTable();
        /// <summary>
        /// Granularity written as the TimeFlag attribute and returned by GetTimeType. It holds the
        /// default TimeUpdate value until it is set or read from XML.
        /// </summary>
        protected TimeUpdate timeFlag;

        /// <summary>
        /// Names a table by id and one of its columns by name; NewTableItemFromXmlNode writes it
        /// into the chart XML.
        /// </summary>
        public struct TableItem
        {
            public long id;
            public string col_name;
            public static TableItem Empty= new TableItem(){
            id=0,col_name=string.Empty};
            /// <summary>
            /// Emptiness depends on col_name alone. An item with id 5 and an empty column name
            /// counts as empty, while one with a null column name does not, because null is not
            /// equal to string.Empty.
            /// </summary>
            public static bool IsEmpty(TableItem obj)
            {
                bool bRes = false;
                if (obj.col_name == string.Empty)
                {
                    bRes = true;
                }
                return bRes;
            }
        }
          /// <summary>
          /// Starts as TableItem.Empty and stays so until Table is assigned.
          /// </summary>
          protected TableItem table = TableItem.Empty;

        public DataFormula()
        {
        }

        public DataTable Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        /// <summary>
        /// 由一行Xml数据生成数据行,该行必须是XmlDocument 标准化后的
        /// </summary>
        /// <param name="xmlRow"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool RowToDataTable(System.Xml.XmlNode xmlRow, DataTable dt)
        {
            bool bRes = false;
            // A node not named Row, or one without a Time attribute, returns false and leaves dt
            // unchanged.
            if (xmlRow != null && dt != null)
            {
                int t = 0;
                if (xmlRow.Name == "Row")
                {
                    XmlAttribute xmlRo = xmlRow.Attributes["Time"];
                    if (xmlRo != null)
                    {
                        // int.Parse throws on a non-integer Time, so a bad value ends the load
                        // with an exception rather than a false result.
                        t = int.Parse(xmlRo.Value);
                        string columnstr = string.Empty;
                        XmlAttribute xmlAri;
                        DataRow row = dt.NewRow();
                        // Columns are created on demand, so the first row read sets the table's
                        // shape and later rows may widen it. Time is typed int, while value
                        // columns are added without a type.
                        if (!dt.Columns.Contains("Time"))
                        {
                            dt.Columns.Add("Time", typeof(int));
                        }
                        row["Time"] = t;
                        foreach (XmlNode Col in xmlRow.ChildNodes)
                        {
                            xmlAri = Col.Attributes["Column"];
                            if (xmlAri != null)
                            {
                                columnstr = xmlAri.Value;
                                if (!dt.Columns.Contains(columnstr))
                                {
                                    dt.Columns.Add(columnstr);
                                }
                                // An empty Item leaves the cell as DBNull, and ToXmlElement writes
                                // DBNull back as empty text, so empty cells survive a round trip.
                                // Non-empty text must parse with float.Parse or an exception is
                                // thrown.
                                if (Col.InnerText != string.Empty)
                                {
                                    row[columnstr] = float.Parse(Col.InnerText);
                                }
                            }
                        }
                        dt.Rows.Add(row);
                        bRes = true;
                    }
                }
            }
            return bRes;
        }
        /// <summary>
        /// 根据XmlElement生成公式
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected override bool FromXmlElement(XmlElement xmlElem)
        {
            bool bRes = false;
            if (xmlElem != null)
            {
                // Without a TimeFlag attribute nothing is read and false is returned. An
                // unrecognised value keeps the current timeFlag, but the data is still loaded.
                XmlAttribute xmlAri = xmlElem.Attributes["TimeFlag"];
                if (xmlAri != null)
                {
                    if (xmlAri.Value == "Day")
                    {
                        this.timeFlag = TimeUpdate.Day;
                    }
                    else if (xmlAri.Value == "Month")
                    {
                        this.timeFlag = TimeUpdate.Month;
                    }
                    else if (xmlAri.Value == "Year")
                    {
                        this.timeFlag = TimeUpdate.Year;
                    }
                    // Only the first child is examined, so Data must be the first node under the
                    // root.
                    XmlNode xmlNode=xmlElem.FirstChild ;
                    if (xmlNode != null && xmlNode.Name == "Data")
                    {
                        foreach (XmlNode row in xmlNode.ChildNodes)
                        {
                            // The result reflects the last row read. One bad row stops the loop
                            // with false, yet rows already added stay in data, and an empty Data
                            // element also gives false.
                            bRes = RowToDataTable(row, this.data);
                            if (!bRes)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return bRes;
        }
        /// <summary>
        /// 根据一行DataRow转换成Xml行数据式
        /// </summary>
        /// <param name="row">数据行</param>
        /// <param name="xmlData">生成的数据Element</param>
        /// <returns></returns>
        public static bool ToXmlElement(DataRow row, XmlElement xmlData)
        {
            bool bRes = false;
            if (row != null && xmlData != null)
            {
                XmlDocument xmlDoc = xmlData.OwnerDocument;
                XmlElement rowNode = xmlDoc.CreateElement("Row");
                XmlAttribute rowAttibute = xmlDoc.CreateAttribute("Time");
                XmlElement item;
                XmlAttribute columnAttir;
                // Example: columns Time, A and B with values 3, 1.5 and DBNull give a Row with
                // Time="3", an Item A with text 1.5 and an Item B with empty text. A table without
                // a Time column yields a Row without that attribute, which RowToDataTable later
                // rejects.
                for (int i = 0, count = row.Table.Columns.Count; i < count; ++i)
                {
                    if (row.Table.Columns[i].ColumnName == "Time")
                    {
                        rowAttibute.Value = row[i].ToString();
                        rowNode.Attributes.Append(rowAttibute);
                    }
                    else
                    {
                        item = xmlDoc.CreateElement("Item");
                        columnAttir = xmlDoc.CreateAttribute("Column");
                        columnAttir.Value = row.Table.Columns[i].ColumnName;
                        item.Attributes.Append(columnAttir);
                        item.InnerText = row[i].ToString();
                        rowNode.AppendChild(item);
                    }
                }
                bRes = true;
                xmlData.AppendChild(rowNode);
            }
            return bRes;
        }
        /// <summary>
        /// 生成的Xml格式
        /// </summary>
        /// <param name="xmlElement">xml根元素</param>
        /// <returns></returns>
        protected override bool ToXmlElement(ref XmlElement xmlElement)
        {
            bool bRes = false;
          
            // The base override is not called, so the root receives TimeFlag and Data but no Name
            // or ClassName.
            if (xmlElement != null)
            {
                XmlDocument xmlDoc = xmlElement.OwnerDocument;
                XmlAttribute xmlAlible = xmlDoc.CreateAttribute("TimeFlag");//时间标志
                // A timeFlag other than Day, Month or Year leaves the attribute value empty, and
                // FromXmlElement ignores an empty value.
                switch (timeFlag)
                {
                    case TimeUpdate.Day:
                        xmlAlible.Value = "Day";//每天
                        break;
                    case TimeUpdate.Month:
                        xmlAlible.Value = "Month";//按月
                        break;
                    case TimeUpdate.Year:
                        xmlAlible.Value = "Year";//按年
                        break;
                }              
                xmlElement.Attributes.Append(xmlAlible);
                XmlElement xmlData = xmlDoc.CreateElement("Data");//生成数据对象根
                foreach (DataRow item in this.data.Rows)
                {
                    bRes = ToXmlElement(item, xmlData);
                    if (!bRes)
                    {
                        break;
                    }
                }
                // Data is attached only if every row converted. With zero rows bRes stays false,
                // so an empty table produces no Data element and a false result, although TimeFlag
                // has already been appended.
                if (bRes)
                {
                    xmlElement.AppendChild(xmlData);
                }
            }
            return bRes;
        }

        public override void ComputResult(System.DateTime begin, System.DateTime end)
        {
            // begin and end are not used. Listeners receive the same DataTable instance held in
            // data, so changes they make show up in this formula.
            this.OnResultHandler(this  , new CustomEventArgs<EventParameter>
                { EventParameter = new EventParameter { data = data, xml_Property = xmlDataProp}});
        }
        public TimeUpdate TimeFlag
        {
            get
            {
                return timeFlag;
            }
            set
            {
                timeFlag = value;
            }
        }

        public override TimeUpdate GetTimeType()
        {
            return timeFlag;
        }



        public TableItem Table
        {
            get { return table;}
            set { table=value;
            }
        }
        /// <summary>
        /// 额外标注的元数据. 
        /// </summary>
        protected override bool NewToXmlItemElement(ref XmlElement xmlElement)
        {
            bool bRes = false;
            XmlDocument xDoc = xmlElement.OwnerDocument;
            XmlElement xmlSingle= null;
            // Reuses an existing SingleComput child or creates one, so repeated calls on the same
            // item element share a single SingleComput.
            if (xmlElement.ChildNodes.Count >0 )
            {
                foreach(XmlNode n in xmlElement.ChildNodes )
                {
                    if( n.Name =="SingleComput")
                    {
                        xmlSingle = (XmlElement)n;
                        break;
                    }
                }
                if (xmlSingle == null)
                {
                    xmlSingle = CreateSingleComput(xmlElement);
                }
            }
            else
            {
                 
                  xmlSingle = CreateSingleComput(xmlElement);

            }
            // The value returned is whatever InsertIntoSingleCompute reports, and that comes from
            // NewTableItemFromXmlNode, which leaves its flag false.
            bRes=InsertIntoSingleCompute(xmlSingle);
            return bRes;  
        }

        protected XmlElement CreateSingleComput(XmlElement xmlElement)
        {
            XmlDocument xDoc = xmlElement.OwnerDocument;
             // The element is attached before its attributes are set, and the attribute values are
             // the raw TimeBegin and TimeEnd strings.
             XmlElement xmlSingle = xDoc.CreateElement( "SingleComput");
             xmlElement.AppendChild (xmlSingle);
             XmlAttribute xmlbegin=xDoc.CreateAttribute("timeBegin");
             xmlbegin.Value=this.TimeBegin;
             xmlSingle.SetAttributeNode(xmlbegin);
             XmlAttribute xmlEnd = xDoc.CreateAttribute("timeEnd");
             xmlEnd.Value = this.TimeEnd;
             xmlSingle.SetAttributeNode(xmlEnd);
            return xmlSingle;
        }    

        protected bool InsertIntoSingleCompute(XmlElement xmlElemSingle)
        {
            bool bRes = false;
            XmlDocument xDocNew = new XmlDocument();
            // xmlDataProp must hold well-formed XML; otherwise LoadXml throws an XmlException,
            // which is not caught here.
            xDocNew.LoadXml(this.xmlDataProp);
            //需要注意的是importNode的参数是要插入的节点所在的XmlDocument对象
            XmlDocument xDoc = xmlElemSingle.OwnerDocument;
            // A node owned by xDocNew cannot be appended to another document, so a deep copy owned
            // by xDoc is made. Each call adds another copy under the reused SingleComput element.
            XmlElement xmlEleProp =(XmlElement )xDoc.ImportNode(xDocNew.DocumentElement, true);
            xmlElemSingle.AppendChild(xmlEleProp);

            bRes = NewTableItemFromXmlNode(xmlEleProp);
            return bRes;
        }
        protected bool NewTableItemFromXmlNode(XmlElement xmlElem)
        {
            bool bRes = false;
            XmlDocument xDoc = xmlElem.OwnerDocument;
            XmlElement xmlEleTableInfo = xDoc.CreateElement("Table");
            xmlElem.AppendChild(xmlEleTableInfo);
            // The Table element goes inside the imported property element, with the id as its text
            // and the column name as its Column attribute; an empty item gives text 0 and an empty
            // Column.
            xmlEleTableInfo.InnerText =this.Table.id.ToString ();
            XmlAttribute xmlColumn = xDoc.CreateAttribute("Column");
            xmlColumn.Value = this.Table.col_name;
            xmlEleTableInfo.SetAttributeNode(xmlColumn);
            return bRes;
        }
    }
}
