using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalnoLin.entity;

namespace GalnoLin.IO
{
    /// <summary>
    /// The client's local data: the tree files in data\ and the tables of table.db.
    /// </summary>
    public class ClientDB
    {
        static ClientDB instance;

        public static ClientDB GetInstance()
        {
            if (instance == null)
            {
                instance = new ClientDB();
            }
            return instance;
        }

        SQLiteConnection Connection
        {
            get { return DBNative.GetInstance().CONNECTION; }
        }

        /// <summary>
        /// Fetches the type tree file when the server has another version or the file is gone;
        /// false when the server cannot be read.
        /// </summary>
        public bool UpdateTypeTree()
        {
            CacheConfig config = CacheConfig.GetLocalConfig();
            RemoteTree.Address address = RemoteTree.GetAddress(RemoteServices.TypeTreeVersionURL);
            if (address.version == string.Empty)
            {
                return false;
            }
            if (address.version != config.TYPE_TREE_VERSION || !File.Exists(Path.Combine(Application.StartupPath, "data", config.TYPE_TREE_NAME)))
            {
                RemoteTree tree = RemoteTree.GetTreeFromUrl(address.url_path);
                if (tree == null)
                {
                    return false;
                }
                config.TYPE_TREE_NAME = Path.GetFileName(tree.FilePath);
                config.TYPE_TREE_VERSION = address.version;
            }
            return true;
        }

        /// <summary>
        /// The table's rows between the time keys begin and end (yyyy, yyyyMM or yyyyMMdd; 0 = no
        /// limit), column 0 the time. The local copy is fetched again when the server has another
        /// version; null when there is none.
        /// </summary>
        public DataTable RequestTable(long id, int begin, int end)
        {
            string name = "TableName_ID_" + id;
            RemoteTable.Address address = RemoteTable.GetFromID(id);
            LocalTableVersion local = LocalTableVersion.GetTableVersion(id, Connection);
            RemoteTableInfo remoteInfo = null;
            if (address.version != string.Empty && (local == null || local.Version != address.version || !LocalTable.IsExistTable(name, Connection)))
            {
                DataTable remote = RemoteTable.GetTable(address.url_path);
                if (remote != null)
                {
                    remoteInfo = RemoteTableInfo.GetFromID(id);
                    int timeType = remoteInfo.TableInfo.TimeType;
                    LocalTable.DropTable(name, Connection);
                    LocalTable.CreateTable(name, remote.Columns.Cast<DataColumn>().Skip(1).Select(c => c.ColumnName).ToArray(), Connection);
                    LocalTable.InsertData(name, remote, timeType, Connection);
                    LocalTableVersion.AddItem(new LocalTableVersion() { ID = id, Version = address.version }, Connection);
                }
            }
            // DBNative gives the pickers a table's columns from its tableinfo row.
            if (address.version != string.Empty && TableInfo.GetFormID(id, Connection) == null)
            {
                // The table info fetched for the download serves here too.
                TableInfo info = (remoteInfo ?? RemoteTableInfo.GetFromID(id)).TableInfo;
                info.FTP = address.url_path;
                info.Version = address.version;
                TableInfo.AddItem(info, Connection);
            }
            return LocalTable.IsExistTable(name, Connection) ? LocalTable.GetTable(name, begin, end, Connection) : null;
        }

        /// <summary>
        /// The table's column names, the time column first; null when the server has none.
        /// </summary>
        public string[] RequestColumnByTableID(long id)
        {
            string line = new HttpData().ReadUrl(string.Format(RemoteServices.getDataColumnHeaderUrl, id));
            return string.IsNullOrEmpty(line) ? null : line.Split(',').Select(x => x.Trim('[', ']')).ToArray();
        }

        public TableIndustry GetIndustriesFromSQLite()
        {
            return new TableIndustry(Connection);
        }

        /// <summary>
        /// A cursor over the lines of the tree file data\treeName; it starts before the first line.
        /// Null when the file is missing.
        /// </summary>
        public TreePostion GetTree(string treeName)
        {
            string path = Path.Combine(Application.StartupPath, "data", treeName);
            return File.Exists(path) ? new TreePostion(new StreamReader(path), null) : null;
        }

        public class TreePostion
        {
            readonly StreamReader reader;
            TreePostion next;

            public TreePostion(StreamReader reader, string value)
            {
                this.reader = reader;
                Value = value;
            }

            public string Value { get; private set; }

            /// <summary>
            /// The next line's position, read on first use; null after the last line.
            /// </summary>
            public TreePostion Next
            {
                get
                {
                    if (next == null)
                    {
                        string line = reader.ReadLine();
                        if (line != null)
                        {
                            next = new TreePostion(reader, line);
                        }
                    }
                    return next;
                }
            }

            public void Close()
            {
                reader.Close();
            }
        }
    }
}
