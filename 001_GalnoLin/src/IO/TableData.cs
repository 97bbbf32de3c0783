using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using Norronor.Core.Utils;

namespace GalnoLin.IO
{
    /// <summary>
    /// The rows of a table.db table between two dates.
    /// </summary>
    public class TableData
    {
        public class DATA_ROW
        {
            public DateTime time;
            public double[] data;
        }

        public List<DATA_ROW> ROWS { get; private set; }

        /// <summary>
        /// columns[0] is the time column (a key yyyy, yyyyMM or yyyyMMdd), the others are read as
        /// numbers, NaN where empty. Null when the table does not exist.
        /// </summary>
        public static TableData GetTable(string tableName, string[] columns, DateTime begin, DateTime end, SQLiteConnection conn)
        {
            TableData result = new TableData { ROWS = new List<DATA_ROW>() };
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("select * from \"" + tableName.Replace("\"", "\"\"") + "\"", conn))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A year or month key stands for the first day of its period.
                        DateTime time = DateTime.ParseExact(reader["时间"].ToString().PadRight(8, 'a').Replace("aa", "01"), "yyyyMMdd", CultureInfo.InvariantCulture);
                        if (time < begin || time > end)
                        {
                            continue;
                        }
                        DATA_ROW row = new DATA_ROW { time = time, data = new double[columns.Length - 1] };
                        for (int i = 1; i < columns.Length; i++)
                        {
                            object value = reader[DBKeywordUtils.Normalize(columns[i])];
                            row.data[i - 1] = value is DBNull ? double.NaN : Convert.ToDouble(value);
                        }
                        result.ROWS.Add(row);
                    }
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
            return result;
        }
    }
}
