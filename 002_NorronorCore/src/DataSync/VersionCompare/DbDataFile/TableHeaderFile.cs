/*
 * Keeps the table-header list in step with the server. Its local version is the "HeaderVersion"
 * setting in TreeFileConfig, saved on every assignment, and its remote version is fetched once and
 * cached. Merge turns the downloaded rows into header items, then drops, recreates and bulk-fills
 * the header table.
 */
using System.Collections.Generic;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Configration;
using Norronor.Core.Remote;

namespace Norronor.Core.DataSync.VersionCompare.DbDataFile
{
    class TableHeaderFile : DbDataFile
    {
        TableHeadeRepository mapper = new TableHeadeRepository();

        /// <summary>
        /// 本地版本号
        /// </summary>
        public override string LocalVersion 
        { 
            get { return TreeFileConfig.Default["HeaderVersion"].ToString(); } 
            protected set { TreeFileConfig.Default["HeaderVersion"] = value; TreeFileConfig.Default.Save(); }
        }

        string _orginVersion;
        internal override string OriginVersion 
        { 
            get 
            {
                if(_orginVersion == null) _orginVersion = RemoteProxy.GetTableHeadersFileVersion();
                return _orginVersion;
            } 
        }

        protected override string DownloadFile()
        {
            return RemoteProxy.GetTableHeadersFile();
        }

        protected override void Merge()
        {
            var _items = _convert();
            if (mapper.IsExist) mapper.Drop();
            mapper.Create();
            mapper.BulkInsert(_items);
        }

        private List<TableHeaderItem> _convert()
        {
            var _list = new List<TableHeaderItem>();
            foreach (var _line in Data)
            {
                // Each row is a block id followed by header names, and every name becomes one item
                // with that id; e.g. "12,Date,Price" yields (12, "Date") and (12, "Price"). A
                // first cell that is not a valid long leaves the id at 0, not -1, because TryParse
                // writes 0 on failure.
                var _BlockId = -1L;
                for (int i = 0; i < _line.Length; i++)
                {
                    if (i == 0)
                    {
                        long.TryParse(_line[i], out _BlockId);
                    }
                    else
                    {
                        var _header = _line[i];
                        _list.Add(new TableHeaderItem(_BlockId, _header));
                    }
                }
            }
            return _list;
        }
    }
}
