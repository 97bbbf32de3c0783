using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Utils
{
    public static class DataTableConverter
    {
        /// <summary>
        /// One column per public property of T, one row per item; a null list gives the columns
        /// only.
        /// </summary>
        public static DataTable ListToDataTable<T>(List<T> list)
        {
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
                table.Columns.Add(property.Name, property.PropertyType);
            if (list != null)
                foreach (var item in list)
                    table.Rows.Add(properties.Select(x => x.GetValue(item, null) ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
