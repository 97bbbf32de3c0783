/*
 * XML-serializable export records under an ExportInfoList root element. Id, Version, FileName and
 * NodePath are written as attributes and FilterStorage as a child element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Norronor.Core.Query;

namespace Norronor.Core.Entity.Persistence
{
    [XmlRoot("ExportInfoList")]
    public class ExportInfoList : List<ExportInfo>
    {
    }

    /// <summary>
    /// 导出信息
    /// </summary>
    public class ExportInfo
    {
        [XmlAttribute]
        public long Id { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// ExportFile splits this on '-' to find the leaf node.
        /// </summary>
        [XmlAttribute]
        public string NodePath { get; set; }

        public FilterStorage FilterStorage { get; set; }
    }
}
