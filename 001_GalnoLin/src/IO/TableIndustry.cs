/*
 * Loads every row of cft_table_industry once, at construction, into a dictionary from industry
 * name to industry id, both held as strings. The dictionary is handed out directly and is never
 * reloaded, so a change to the table needs a new TableIndustry. The connection must already be
 * open when the constructor runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using GalnoLin.Data;

namespace GalnoLin.IO
{
    // 数据库table的行业
    public class TableIndustry
    {
        protected Dictionary<string, string> _industries = new Dictionary<string,string>();
        protected string _industryTableName = "cft_table_industry";

        /// <summary>
        /// 构造全部行业编号的字典
        /// </summary>
        /// <param name="conn"></param>
        public TableIndustry(SQLiteConnection conn)
        {
            GetIndustries(conn);
        }

        /// <summary>
        /// 行业编号的字典，key为行业名称，value为行业编号
        /// </summary>
        public Dictionary<string, string> Industries
        {
            get
            {
                return _industries;
            }
        }
        /// <summary>
        /// 提取全部行业编号,负载到内存对象中
        /// </summary>
        /// <param name="conn"></param>
        private void GetIndustries(SQLiteConnection conn)
        {
            DataTable dt = new DataTable();

            using (SQLiteCommand comm = conn.CreateCommand())
            {
                comm.CommandText = "select id, name from " + _industryTableName;

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(comm);
                adapter.FillSchema(dt, SchemaType.Source);
                adapter.Fill(dt);

                foreach (DataRow dr in dt.Rows)
                {
                    // Keyed by the name column; Dictionary.Add throws ArgumentException on a
                    // repeated name, which aborts construction.
                    _industries.Add(dr[1].ToString(), dr[0].ToString());
                }
            }
        }
    }
}
