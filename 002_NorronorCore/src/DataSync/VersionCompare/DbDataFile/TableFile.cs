/*
 * One remote table identified by a numeric id. Its local version is kept in a version repository
 * row, and its remote version and table info come from RemoteProxy. On update the downloaded rows
 * replace the local database table. The first row supplies the columns, the table is dropped and
 * recreated, and it is then filled through the IConverter callback Convert, which adds only rows
 * whose first cell is a valid date string for the table's time type.
 */
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Entity.Transfer;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Utils;
using Norronor.Core.Remote;
using System.Data;
namespace Norronor.Core.DataSync.VersionCompare.DbDataFile
{

    internal class TableFile : DbDataFile, IConverter
    {
        #region field
        TableHeadeRepository header_mapper = new TableHeadeRepository();
        TableVersionRepository version_mapper = new TableVersionRepository();
        long m_id;
        TableInfo m_tableInfo;
        TableRepository m_dbTable;
        string _orginVersion;
        #endregion

        public TableInfo Info
        {
            get
            {
                return m_tableInfo;

            }
        }

        #region Property
        /// <summary>
        /// 本地版本号
        /// </summary>
        public override string LocalVersion
        {
            get
            {
                string _version;
                var _model = version_mapper.FindById(m_id);
                // When no version row exists, one is inserted with an empty version and "" is
                // returned. A new table therefore differs from any non-empty remote version and
                // downloads on its first Sync.
                if (_model != null)
                {
                    _version = _model.Version;
                }
                else
                {
                    _version = string.Empty;
                    version_mapper.Insert(new TableVersion(m_id, _version));
                }

                return _version;
            }
            protected set
            {
                var _model = new TableVersion(m_id, value);
                version_mapper.Update(_model);
            }
        }

        /// <summary>
        /// 线上版本号
        /// </summary>
        internal override string OriginVersion
        {
            get
            {
                // The remote version is fetched once per instance and cached, so a change on the
                // server after the first read is not seen by this object.
                if (_orginVersion == null) _orginVersion = RemoteProxy.GetTableFileVersion(m_id);
                return _orginVersion;
            }
        }
        #endregion
        public TableFile(long id)
        {
            m_id = id;
            m_dbTable = new TableRepository(m_id);
            // Construction already calls the remote service for the table info, which Convert
            // needs for its date check.
            m_tableInfo = RemoteProxy.GetTableInfo(id);
        }
        #region method
        protected override void Merge()
        {
            // Data[0] is the header row and the remaining rows are data; an empty download throws
            // here.
            var _header = Data[0];
            if (m_dbTable.IsExist) m_dbTable.Drop();
            m_dbTable.Create(_header);
            m_dbTable.UpdateTable(this);
        }

        protected override string DownloadFile()
        {
            return RemoteProxy.GetTableFile(m_id);
        }
        #endregion

        #region IConverter 成员

        public void Convert(System.Data.DataTable dt)
        {
            // Starts at 1 to skip the header row. Rows whose first cell does not match the table's
            // time type are silently dropped.
            for (int i = 1; i < Data.Length; i++)
            {
                if (DateTimeUtils.IsValidDateTimeString(Data[i][0], m_tableInfo.TimeType))
                    buildRow(dt, Data[i]);
            }
        }

        private void buildRow(DataTable dt, string[] items)
        {
            // Column 0 of the DataTable is left unset and cells go to columns 1 onward, so a
            // 4-cell row needs exactly 5 columns.
            if (dt.Columns.Count != items.Length + 1)
            {
                throw new System.Exception("列数不匹配");
            }
            var newRow = dt.NewRow();
            for (int i = 0; i < items.Length; i++)
            {
                if (i == 0)
                {
                    // The first cell must parse as an int or this throws. Other cells become
                    // doubles, and unparsable text such as "" or "-" is stored as NaN.
                    newRow[i + 1] = int.Parse(items[i]);
                }
                else
                {
                    double t_result = 0;
                    var _isSuccess = double.TryParse(items[i], out t_result);
                    if (_isSuccess) newRow[i + 1] = t_result;
                    else newRow[i + 1] = double.NaN;
                }
            }
            dt.Rows.Add(newRow);
        }
        #endregion
    }
}
