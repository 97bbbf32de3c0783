/*
 * Groups other formulas so they can be stored and computed as one. Loading walks Item children,
 * creates each formula by reflection from its ClassName and attaches its DataProperty XML. Saving
 * writes the reverse layout: one Item per formula with ClassName, the formula's own XML and its
 * data property. Computing does not evaluate the items itself; it raises addItem once per item so
 * a subscriber can handle each one. The list's time type is the largest among its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace GalnoLin.Analysis.Formula
{
    public class ListFormula : BaseFormula
    {
        /// <summary>
        /// Loading and the Items setter both append here, so neither clears existing entries.
        /// </summary>
        protected List<BaseFormula> items = new List<BaseFormula>();
        public event EventHandler addItem;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ListFormula()
        {

        }

        /// <summary>
        /// 添加公式项
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(BaseFormula item)
        {
            // A null item is stored as given; GetTimeType would then throw, and ToXmlElement would
            // stop with false at it.
            items.Add(item);
        }

        /// <summary>
        /// 获取列表公式
        /// </summary>
        public BaseFormula[] Items
        {
            get
            {
                // Returns a copy, so changing the array does not change the list; the setter
                // appends rather than replaces.
                return items.ToArray();
            }
            set
            {
                items.AddRange(value);
            }
        }


        /// <summary>
        /// 设置列表公式属性
        /// </summary>
        public override void ComputResult(DateTime begin, DateTime end)
        {
            // 通知调用
            if (items != null && addItem != null)
            {
                // Each item is passed as the sender, in list order. begin and end are not used,
                // and no item's own ComputResult is called here.
                items.ForEach(m => { addItem(m, new EventArgs()); });
            }
        }

        /// <summary>
        /// 列表的时间类型取各公式中最细的一种（日 > 月 > 年），与图表的TimeType只能变细一致；没有公式时为None
        /// </summary>
        public override TimeUpdate GetTimeType()
        {
            // Max compares the enum's underlying values. Calls go through BaseFormula, so a
            // CustomFormula item reports its first table's type via Formula's override.
            return items.Select(m => m.GetTimeType()).DefaultIfEmpty(TimeUpdate.None).Max();
        }

        /// <summary>
        /// 从一个Xml节点获取公式
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static BaseFormula FromXmlNode(string typeName,XmlNode node)
        {
            BaseFormula retVal = null;
            if (!String.IsNullOrEmpty(typeName) && node != null)
            {
                // Type.GetType returns null for a name it cannot resolve. A bare full name
                // resolves only in the calling assembly or the core library, which matches the
                // FullName written by ToXmlItemElement.
                Type t = Type.GetType(typeName);
                if (t != null && typeof(BaseFormula).IsAssignableFrom(t))
                {
                    // 根据类名创建对象
                    BaseFormula obj = (BaseFormula)Activator.CreateInstance(t);
                    if (obj.FromXml(node.OuterXml))
                    {
                        retVal = obj;
                    }
                }
            }
            return retVal;
        }



        /// <summary>
        /// 从xml中获取集合
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected override bool FromXmlElement(XmlElement xmlElem)
        {
            bool ret = base.FromXmlElement(xmlElem);

            String typeName = String.Empty;
            XmlNode dataProp = null;
            XmlAttribute attr = null;
            BaseFormula item = null;

            // The base result is replaced, so success depends only on the Item children.
            ret = true;

            foreach (XmlNode node in xmlElem.ChildNodes)
            {
                if (node.Name == "Item")
                {
                    // 获取类型
                    attr = node.Attributes["ClassName"];
                    // Item nodes without ClassName are skipped without failing the load.
                    if (attr!=null)
                    {
                        typeName = attr.Value;
                        item = null;
                        dataProp = null;
                        // 查询formula和DataProp节点
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            // If several Formula children exist, each is parsed and the last one
                            // wins.
                            if (childNode.Name == "Formula")
                                item = FromXmlNode(typeName,childNode);
                            else
                                if (childNode.Name == "DataProperty")
                                    dataProp = childNode;
                        }
                        // 创建formula
                        if (item!=null)
                        {
                            if (dataProp != null)
                                item.XmlDataProperty = dataProp.OuterXml;
                            items.Add(item);
                        }
                        else
                        {
                            // A missing or unparsable Formula stops the loop with false, but items
                            // added before it remain in the list.
                            ret = false;
                            break;
                        }
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        ///  转换成Xml
        /// </summary>
        /// <param name="target"></param>
        /// <param name="xmlItem"></param>
        /// <returns></returns>
        public static bool ToXmlItemElement(BaseFormula target,ref XmlElement xmlItem)
        {
            bool ret = false;
            if (target != null && xmlItem != null)
            {
                XmlDocument xmlDoc = xmlItem.OwnerDocument;
                XmlAttribute attr = xmlDoc.CreateAttribute("ClassName");
                attr.Value = target.GetType().FullName;
                xmlItem.Attributes.Append(attr);

                
                // 转换公式
                String itemXml = target.ToXml();
                // 构造节点
                if (!String.IsNullOrEmpty(itemXml))
                {
                    XmlDocument formulaDoc = new XmlDocument();
                    XmlDocument propDoc = new XmlDocument();
                    ret = true;
                    // On XmlException the result is false, yet the ClassName attribute and any
                    // Formula node already appended stay on xmlItem.
                    try
                    {
                        // 写Formula节点
                        formulaDoc.LoadXml(itemXml);
                        XmlNode node = xmlDoc.ImportNode(formulaDoc.DocumentElement, true);
                        xmlItem.AppendChild(node);

                        // 写表格属性节点
                        if (!String.IsNullOrEmpty(target.XmlDataProperty))
                        {
                            propDoc.LoadXml(target.XmlDataProperty);
                            XmlNode propNode = xmlDoc.ImportNode(propDoc.DocumentElement, true);
                            xmlItem.AppendChild(propNode);
                        }
                    }
                    catch (XmlException) 
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }
       
        /// <summary>
        /// 转换成Xml
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        protected override bool ToXmlElement(ref XmlElement xmlElement)
        {
            bool ret = false;
            if (xmlElement != null)
            {
                XmlDocument xmlDoc= xmlElement.OwnerDocument;

                // 添加属性
                XmlAttribute classAttr = xmlDoc.CreateAttribute("ClassName");
                XmlAttribute nameAttr = xmlDoc.CreateAttribute("Name");
                classAttr.Value = GetType().FullName;
                nameAttr.Value = FormulaName;
                // Only Name and ClassName are written; the base ToXmlElement is not called.
                xmlElement.Attributes.Append(nameAttr);
                xmlElement.Attributes.Append(classAttr);
                ret = true;
                
                foreach(BaseFormula item in items)
                {
                    XmlElement itemElem = xmlDoc.CreateElement("Item");
                    
                    // 转换每一个元素 
                    if (ListFormula.ToXmlItemElement(item, ref itemElem))
                    {
                        xmlElement.AppendChild(itemElem);
                    }
                    else
                    {
                        // A failed Item is not appended and later items are skipped, while earlier
                        // Items remain.
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }

        protected override bool NewToXmlElement(ref XmlElement xmlElement)
        {
            bool ret = false;
            if (xmlElement != null)
            {
                XmlDocument xmlDoc = xmlElement.OwnerDocument;

                foreach (BaseFormula item in items)
                {
                    // Every item is given the same element, in list order, and each call's result
                    // is ignored.
                    item.ToXmlItemElement(ref xmlElement);
                }
            }
            return ret;
        }












    }
}
