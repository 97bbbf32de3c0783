/*
 * Defines the abstract formula that carries a name, data source, unit, explanation, time span
 * strings and chart property XML, and hands results to listeners through the handler event.
 * Subclasses supply ComputResult and GetTimeType; DataFormula's ComputResult raises
 * OnResultHandler with an EventParameter holding its table and the property XML. There are two XML
 * paths. ToXml and FromXml write and read a Formula root through the virtual ToXmlElement and
 * FromXmlElement pair. NewToXml builds an Info element for the chart, which subclasses extend
 * through NewToXmlElement and ToXmlItemElement.
 */
using System;
using System.Data;



using System.Xml;
using GalnoLin.Analysis.MyChart;


namespace GalnoLin.Analysis.Formula
{
    public abstract class BaseFormula
    {
        //公式名
        protected string formula_name = string.Empty;
        //公式数据源
        protected string data_source = string.Empty;
        //数据单位
        protected string data_unit = string.Empty;
        /// <summary>
        /// Chart的属性配置信息XML
        /// </summary>
        protected string xmlDataProp = string.Empty;

        /// <summary>
        /// Start and end of the time span, kept as plain strings and never parsed here; DataFormula
        /// copies them verbatim into the timeBegin and timeEnd attributes of its SingleComput
        /// element.
        /// </summary>
        protected string timeBegin = string.Empty;
        protected string timeEnd = string.Empty;

        //公式说明
        protected string formula_explain = string.Empty;

        /// <summary>
        /// Written as the LineDock attribute by NewToXml; it has no initializer, so it stays unset
        /// until Legend_Docking is assigned.
        /// </summary>
        protected string legend_docking;

        /// <summary>
        /// NewToXml appends a deep imported copy of this element, so the stored element itself is
        /// never moved into the generated document.
        /// </summary>
        protected XmlElement chartAnnotation = null;


        #region //对应EventHandlerChart里的计算结果处理事件
        /// <summary>
        /// Payload of the handler event: the result table together with the chart property XML that
        /// belongs to it.
        /// </summary>
        public struct EventParameter
        {
            /// <summary>
            /// Shared default with an empty property string and no table.
            /// </summary>
            public static EventParameter Empty=new EventParameter
                    {
                         xml_Property=string.Empty,
                         data=null,
                    };

            public System.Data.DataTable data;
            public string xml_Property;
        }


        #endregion
        /// <summary>
        /// 对应EventHandlerChart里的计算结果处理事件
        /// </summary>
        public event EventHandler<CustomEventArgs<EventParameter>> handler;
        /// <summary>
        /// 调用计算事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnResultHandler(object sender, CustomEventArgs<EventParameter> e)
        {
            // Raising is skipped when nobody has subscribed, so calling this without listeners
            // does nothing.
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        /// <summary>
        /// 判断对应EventHandlerChart里的计算结果处理事件是否存在
        /// </summary>
        /// <returns></returns>
        public bool  IsResultHandlerExist()
        {
            if (handler != null)
                return true;
            return false;
        }
        /// <summary>
        /// 执行数据计算(抽象函数)
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public abstract void ComputResult(System.DateTime begin,System.DateTime end);


        public string FormulaName
        {
            get
            {
                return formula_name;
            }
            set
            {
                formula_name = value;
            }
        }



        public string Source
        {
            get
            {
                return data_source;
            }
            set
            {
                data_source = value;
            }
        }
        public string DataUnit
        {
            get
            {
                return data_unit;
            }
            set
            {
                data_unit = value;
            }
        }

        public string XmlDataProperty
        {
            get
            {
                return xmlDataProp;
            }
            set
            {
                xmlDataProp = value;
            }
        }

        public string TimeBegin
        {
            get
            {
                return timeBegin;
            }
            set
            {
                timeBegin = value;
            }
        }
        public string TimeEnd
        {
            get
            {
                return timeEnd;
            }
            set
            {
                timeEnd = value;
            }
            
        }

        public string FormulaExplain
        {
            get
            {
                return formula_explain;
            }
            set
            {
                formula_explain = value;
            }
        }

        #region // 并不打算使用这种序列化方法
        /// <summary>
        /// Accepts only an element named Formula whose ClassName attribute equals the runtime
        /// type's full name. A Formula written by one subclass is therefore rejected by any other.
        /// The Name attribute is optional; when present it replaces formula_name, and the result is
        /// true either way.
        /// </summary>
        protected virtual bool FromXmlElement(XmlElement xmlElem)
        {
            bool bRes = false;
            if (xmlElem != null)
            {
                if (xmlElem.Name == "Formula")
                {
                    XmlAttribute xmlAttri = xmlElem.Attributes["ClassName"];
                    if (xmlAttri != null && xmlAttri.Value == this.GetType().FullName)
                    {
                        bRes = true;
                        xmlAttri = xmlElem.Attributes["Name"];
                        if (xmlAttri != null)
                        {
                            this.formula_name = xmlAttri.Value;
                        }
                        bRes = true;
                    }

                }
            }
            return bRes;
        }
        /// <summary>
        /// 根据Xml生成公式对象
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public virtual bool FromXml(string xml)
        {
            bool bRes = false;
            // Null or empty input returns false without any parsing.
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.LoadXml(xml);
                    XmlElement xmlRoot = xmlDoc.DocumentElement;
                    if (xmlRoot != null)
                    {
                        // The result is true once the text parses and the root is named Formula;
                        // malformed XML is swallowed by the catch below and reported as false.
                        if (xmlRoot.Name == "Formula")
                        {
                            FromXmlElement(xmlRoot);
                            bRes = true;
                        }
                    }
                }
                catch (XmlException )
                {
                    
                }
            }
            return bRes;
        }
        /// <summary>
        /// 生成Xml字符串
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        protected virtual bool ToXmlElement(ref XmlElement xmlElement)
        {
            bool bRes = false;
            if (xmlElement != null)
            {
                // The attributes come from the element's own document because an XmlDocument only
                // accepts nodes it created.
                XmlDocument xmlDoc = xmlElement.OwnerDocument;
                XmlAttribute xmlAri = xmlDoc.CreateAttribute("Name");
                XmlAttribute xmlAri2 = xmlDoc.CreateAttribute("ClassName");
                xmlAri.Value = this.formula_name;
                xmlAri2.Value = this.GetType().FullName;
                xmlElement.Attributes.Append(xmlAri);
                xmlElement.Attributes.Append(xmlAri2);
                bRes = true;
            }
            return bRes;
        }
        /// <summary>
        /// 生成Xml字符串
        /// </summary>
        /// <returns>生成的xml字符串</returns>
        public virtual string ToXml()
        {
            string str = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlRootElem = xmlDoc.CreateElement("Formula");
            // The virtual call fills the root before it is attached to the document. For this
            // class it adds only Name and ClassName, so the output is a single empty Formula
            // element carrying those two attributes.
            ToXmlElement(ref xmlRootElem);
            xmlDoc.AppendChild(xmlRootElem);
            str = xmlDoc.OuterXml;
            return str;
        }
        #endregion
        #region //曲线图中的,测试功能
        //使用的XML,由Flash构造
        public string NewToXml()
        {
            // Builds a standalone Info document. Title comes from FormulaName, Text from the
            // explanation and LineDock from Legend_Docking. Subclass content is added through
            // NewToXmlElement, then the annotation copy, and the whole document is returned as a
            // string.
            string str = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlInfoElem=xmlDoc.CreateElement("Info");
            xmlDoc.AppendChild(xmlInfoElem);
            XmlAttribute xmlAttibute = xmlDoc.CreateAttribute("Title");
            xmlAttibute.Value = FormulaName;            
            xmlInfoElem.SetAttributeNode(xmlAttibute);
            xmlAttibute = xmlDoc.CreateAttribute("Text");
            xmlAttibute.Value = formula_explain;
            xmlInfoElem.SetAttributeNode(xmlAttibute);

            xmlAttibute = xmlDoc.CreateAttribute("LineDock");
            xmlAttibute.Value = Legend_Docking;
            xmlInfoElem.SetAttributeNode(xmlAttibute);

            NewToXmlElement(ref xmlInfoElem);

            if (ChartAnnotation != null)
            {
                // ImportNode is required because the annotation belongs to another document;
                // passing true copies its whole subtree.
                xmlInfoElem.AppendChild(xmlDoc.ImportNode(ChartAnnotation, true));
            }
            xmlDoc.AppendChild(xmlInfoElem);
            str = xmlDoc.OuterXml;
            return str;
        }

        /// <summary>
        /// Hook for extra content in the Info element; this version adds nothing and reports false.
        /// </summary>
        protected virtual bool NewToXmlElement(ref System.Xml.XmlElement xmlElement)
        {
            bool bRes = false;
            return bRes;
        }
        //添加额外的标注
        public bool ToXmlItemElement(ref XmlElement xmlItem)
        {
            // Forwards to the virtual hook, so the subclass decides what metadata goes into the
            // caller's item element; the base hook leaves the element untouched and returns false.
            bool bRes = NewToXmlItemElement(ref xmlItem);
            return bRes;
        }
       

        protected virtual bool NewToXmlItemElement(ref System.Xml.XmlElement xmlItem)
        {
            bool bRes = false;
            return bRes;
        }
        #endregion

        /// <summary>
        /// Reports the time granularity the data follows; DataFormula returns its timeFlag.
        /// </summary>
        public abstract TimeUpdate GetTimeType();

        public string Legend_Docking
        {
            get
            {
                return legend_docking;
            }
            set
            {
                legend_docking = value;
            }
        }
        public XmlElement ChartAnnotation
        {
            get
            {
                return chartAnnotation;
            }
            set
            {
                chartAnnotation = value;
            }
        }
    }
}
