/*
 * Projects a table onto the ShownColumns list. "时间" becomes a DateTime column and every other
 * listed column a double. Each source row's listed values are then copied in source order.
 */
using System.Collections.Generic;
using System.Data;
namespace Norronor.Core.Query.Filter
{
    public class ColumnFilter : FilterBase
    {
		public List<string> ShownColumns { get; set; }
		public ColumnFilter() { }
		public ColumnFilter(List<string> ShownColumns) {
			this.ShownColumns = ShownColumns;
		}
		public override DataTable Filter(DataTable src) {
			DataTable dt = new DataTable();
			foreach (string col in ShownColumns) {
				if(col == "时间")
					dt.Columns.Add(col, typeof(System.DateTime));
				else
					dt.Columns.Add(col, typeof(double));
			}
			foreach (DataRow row in src.Rows) {
				var newrow = dt.NewRow();
				foreach (string col in ShownColumns) {
					// The value must convert to the new column's type, and a listed column absent
					// from src throws.
					newrow[col] = row[col];
				}
				dt.Rows.Add(newrow);
			}
			return dt;
		}
    }
}
