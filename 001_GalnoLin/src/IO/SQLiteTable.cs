/*
 * Declares in-memory shapes for a table read through SQLite: TABLE_INFO holds table metadata, and
 * Table groups column names, that metadata and data rows. A static connection, assigned through
 * CONN, is shared by every SQLiteTable.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace GalnoLin.IO
{
    public class SQLiteTable
    {
        public struct Data
        {
            DateTime dt;
            List<float> values;
        }

        public class Table
        {
            protected List<string> table_columns = new List<string>();
            protected TABLE_INFO table_info = new TABLE_INFO();
            protected List<Data> data = new List<Data>();
            public List<string> COLUMNS { get { return table_columns; } }
            /// <summary>
            /// TABLE_INFO is a struct, so this getter returns a copy and edits to it don't reach
            /// the table; the lists are returned as the live instances.
            /// </summary>
            public TABLE_INFO TABLE_INFO { get { return table_info; } }
            public List<Data> DATA { get { return data; } }
        }

        public struct TABLE_INFO
        {
            public int id;
            public int column_id;
            public string source;
            public string info;
            public string unit;
            public string ftp;
            public string tablename;
        }

        protected Table table;
        static SQLiteConnection conn;

        public SQLiteTable()
        {
            
        }

        public static SQLiteConnection CONN { set { conn = value; } }
        public Table TABLE { get { return this.table; } }

        public static SQLiteTable GetTableInfoByID(int id)
        {
            SQLiteTable sqlite_table = null;

            return sqlite_table;
        }

        public static SQLiteTable GetTable(int id)
        {
            SQLiteTable sqlite_table = null;
            if (id>0 && conn != null)
            {
                new SQLiteTable();
            }
            return sqlite_table;
        }
    }
}
