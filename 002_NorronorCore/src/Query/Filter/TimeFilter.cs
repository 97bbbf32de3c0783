/*
 * Keeps only the rows whose 时间 lies between StartDate and EndDate, both ends inclusive, in a table
 * with the source's columns.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml.Serialization;

namespace Norronor.Core.Query.Filter
{
    public class TimeFilter : FilterBase
    {
        /// <summary>
        /// The XML "date" type serializes only the date part, so a time of day set here is lost
        /// through XML.
        /// </summary>
        [XmlElement(DataType = "date")]
        public System.DateTime StartDate
        {
            get;
            set;
        }
        [XmlElement(DataType = "date")]
        public System.DateTime EndDate
        {
            get;
            set;
        }
        public TimeFilter()
            : base()
        {
        }
        public TimeFilter(System.DateTime StartDate, System.DateTime EndDate)
            : this()
        {
            this.StartDate = StartDate;
            this.EndDate = EndDate;
        }
        public override DataTable Filter(DataTable src)
        {
            DataTable target = src.Clone();
            var query = src.AsEnumerable().Where(x => (System.DateTime)x["时间"] >= StartDate && (System.DateTime)x["时间"] <= EndDate);
            // When nothing matches, the empty clone is returned with the source columns.
            if (query.Count() > 0)
            {
                query.CopyToDataTable(target, LoadOption.OverwriteChanges);
            }
            return target;
        }
    }
}
