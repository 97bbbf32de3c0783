/*
 * Holds descriptive metadata for one data table and can fill part of it from an XML string. The
 * metadata covers cycles, unit, source, name, update times and headers. Load maps element names
 * under the root to setters, so only unit, datasource, cnName, dataUpdateTime and dataExplain come
 * from XML. All other properties keep whatever callers assign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Diagnostics;
namespace Norronor.Core.Entity
{
    public class TableInfomation
    {
        /// <summary>
        /// 数据周期
        /// </summary>
        public enum DateCycleType
        {
            Day, Week, Month, Quarter, Year
        }

        public DateCycleType DateCycle { get; set; }

        /// <summary>
        /// 表格编号
        /// </summary>
        public long TableID { get; set; }

        /// <summary>
        /// 数据单位（万元/GWh）
        /// </summary>
        public string DataUnit { get; set; }

        /// <summary>
        /// 数据统计来源
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// 表格名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 表格来源
        /// </summary>
        public string TableSource { get; set; }

        /// <summary>
        /// 表格最近更新周期
        /// </summary>
        public DateCycleType UpdateCycle { get; set; }

        /// <summary>
        /// 表格最近更新时间
        /// </summary>
        public DateTime TableUpdateTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string TableNote { get; set; }

        /// <summary>
        /// 表格最近裁切时间
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// 列标题
        /// </summary>
        public IList<String> Headers { get; set; }


        public int ColumnID { get; set; }

        public string FTP { get; set; }


        public delegate void ReadXmlFunc(XmlNode xmlElem);
        public void Load(string xmlContent)
        {
            
            // Null or empty input leaves every property unchanged.
            if (string.IsNullOrEmpty(xmlContent))
            {
                return;
            }
            // Each handler takes the value of the element's first child, which is its text for an
            // element like <unit> holding plain text. If that first child is itself an element,
            // the value is null.
            Dictionary<string, ReadXmlFunc> lookup = new Dictionary<string, ReadXmlFunc>(){
                    {"unit",xmlElem=>{ DataUnit = xmlElem.FirstChild.Value; }}, 
                    {"datasource",xmlElem=>{ DataSource =xmlElem.FirstChild.Value; }},
                    {"cnName",xmlElem=>{ TableName = xmlElem.FirstChild.Value; }},
                    {"dataUpdateTime",xmlElem=>{ LastUpdate = DateTime.Parse( xmlElem.FirstChild.Value); }},
                    {"dataExplain",xmlElem=>{ TableNote = xmlElem.FirstChild.Value; }},
                    

                };

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the XML are not
                // fetched during parsing.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlContent);
                XmlElement xmlElem = xmlDoc.DocumentElement;
                foreach (XmlNode xmlNode in xmlElem.ChildNodes)
                {
                    // Only direct children of the root are visited. Unknown names and elements
                    // with no content are skipped, and a repeated name overwrites the earlier
                    // value.
                    if (lookup.Keys.Contains(xmlNode.Name) && xmlNode.FirstChild != null)
                        lookup[xmlNode.Name](xmlNode);
                }
            }
            catch (XmlException err)
            {
                // Malformed XML is only traced, and any properties already set before the error
                // stay set. DateTime.Parse errors are not XmlExceptions and are not caught here.
                Trace.WriteLine(err.Message);
            }
        }
    }
}
