/*
 * Wraps a DataTable with its TableInfo and a version string, and derives a header list and a date
 * range from the content. The date methods read each row's second column as a DateTime. They take
 * the last row as the start and the first row as the end, so rows are expected newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Norronor.Core.Entity.Transfer;

namespace Norronor.Core.Entity
{
    public class NorronorTable
    {
        public TableInfo Info { get; set; }
        public DataTable Content { get; set; }

        public string Version { get; private set; }

        public NorronorTable(TableInfo Info, DataTable Content, string Version)
        {
            this.Info = Info;
            this.Content = Content;
            this.Version = Version;
        }

        public List<string> GetHeader()
        {
            List<string> result = new List<string>();

            foreach (DataColumn item in Content.Columns)
            {
                // Both bookkeeping columns are left out, so the result holds only the data
                // columns, in table order.
                if (item.ColumnName == "id" || item.ColumnName =="时间")
                {
                    continue;
                }

                result.Add(item.ColumnName);
            }

            return result;
        }

        public DateTime GetStartDate()
        {
            var dateTimes = from row in Content.AsEnumerable() select (DateTime)row[1];
            // An empty table yields DateTime.MinValue instead of throwing; a non-date value in
            // column 1 makes the cast throw.
            return dateTimes.DefaultIfEmpty().Last();
        }

        public DateTime GetEndDate()
        {
            var dateTimes = from row in Content.AsEnumerable() select (DateTime)row[1];
            return dateTimes.DefaultIfEmpty().First();
        }
    }
}
