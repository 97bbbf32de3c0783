/*
 * XML contracts for remote responses whose root element is "result": a user record and table
 * metadata. Dates and the time type reach the serializer through string and int shadow properties,
 * while the typed properties are marked XmlIgnore.
 */
using System;
using System.Xml.Serialization;

namespace Norronor.Core.Entity.Transfer
{
    [Serializable()]
    [XmlRoot("result")]
    public class NorronorUser
    {
        public int errorCode { get; set; }
        public string description { get; set; }
        public string account { get; set; }
        public string privilege { get; set; }
        public string TreeVisiblePermission { get; set; }
        public int userType { get; set; }
        public string name { get; set; }
        public string salesManager { get; set; }
        public string salesManagerPhone { get; set; }
        [XmlIgnore]
        public DateTime validDate { get; set; }
        [XmlElement("validDate")]
        public string validDateString
        {
            get { return validDate.ToString("yyyy-MM-dd HH:mm:ss"); }
            // The getter writes "yyyy-MM-dd HH:mm:ss". DateTime.Parse uses the current culture and
            // throws on bad text, which fails the whole deserialization.
            set { validDate = DateTime.Parse(value); }
        }

        public int excessDays { get; set; }

        public int export { get; set; }
    }

    /// <summary>
    /// 表格信息实体类
    /// </summary>
    [Serializable()]
    [XmlRoot("result")]
    public class TableInfo
    {

        /// <summary>
        /// 表ID，此属性不进行序列化
        /// </summary>
        [XmlIgnore()]
        public long ID { get; set; }

        /// <summary>
        /// 表单位
        /// </summary>
        [XmlElement("unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [XmlElement("datasource")]
        public string Source { get; set; }

        /// <summary>
        /// 列号
        /// </summary>
        [XmlElement("headerid")]
        public int ColumnID { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        [XmlElement("cnName")]
        public string TableName { get; set; }

        /// <summary>
        /// 表格更新时间，此属性不参与序列化
        /// </summary>
        [XmlIgnore()]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 数据更新时间
        /// </summary>
        [XmlElement("dataUpdateTime")]
        public string UpdateTimeString
        {
            get { return UpdateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            // Same round trip as validDateString, using the "yyyy-MM-dd HH:mm:ss" format and a
            // culture-dependent parse.
            set { UpdateTime = DateTime.Parse(value); }
        }

        /// <summary>
        /// 更新频率
        /// </summary>
        [XmlElement("updateFreq")]
        public int UpdateFreq { get; set; }

        /// <summary>
        /// 更新时间类型
        /// </summary>
        [XmlIgnore()]
        public TimeType TimeType { get; set; }

        [XmlElement("timeType")]
        public int TimeTypeInt
        {
            get { return (int)TimeType; }
            // The int is cast without a range check. An unknown number gives an unnamed TimeType
            // value, which GetTimeTypeFriendlyName maps to its fallback label.
            set { TimeType = (TimeType)value; }
        }

        /// <summary>
        /// 数据质量
        /// </summary>
        [XmlElement("quality")]
        public int Quality { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [XmlElement("dataExplain")]
        public string Info { get; set; }

        /// <summary>
        /// 获取更新时间显示名称
        /// </summary>
        public string GetTimeTypeFriendlyName()
        {
            // Five known time types get their own period label, and any other value gets the
            // generic fallback label.
            switch (TimeType)
            {
                case Entity.TimeType.Year: return "年度";
                case Entity.TimeType.Month: return "月度";
                case Entity.TimeType.Week: return "周度";
                case Entity.TimeType.Day: return "日度";
                case Entity.TimeType.Quarter: return "季度";
                default: return "视具体情况";
            }
        }
    }
}
