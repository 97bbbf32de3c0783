/*
 * Regenerates a saved Excel export from its underlying table. The remote version is that of the
 * table, and the export counts as lost when its file is missing. Update acts only when the export
 * file exists and the leaf node grants permission. It syncs the table, reads it locally, moves the
 * end of the time and split filters to the latest timestamp, and applies the saved filters. It
 * then writes the workbook with remark lines and a time format, and saves the export record with
 * the new version.
 */
using System;
using System.IO;
using Norronor.Core.Configration;
using Norronor.Core.DataSync.VersionCompare.DbDataFile;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Query;
using Norronor.Core.Repository.FileRepository;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Norronor.Core.Utils;
using Norronor.Core.Query.Calculate;
using Norronor.Core.Query.Group;
using Norronor.Core.Storage;
using Norronor.Core.UI.TreeView;

namespace Norronor.Core.DataSync.VersionCompare.ExportFile
{
    /// <summary>
    /// 导出文件
    /// </summary>
    class ExportFile : DataFileBase
    {
        /// <summary>
        /// Read once from ExportConfig when the type is first used; a later change to the setting
        /// is not picked up.
        /// </summary>
        static readonly string _directory = ExportConfig.Default["ExportPath"].ToString();
        ExportInfo m_info;
        TableFile m_tablefile;
        CategoryTreeNode node;
        public ExportFile(ExportInfo info)
        {
            m_info = info;
            // Creating the TableFile calls the remote service for table info, so every ExportFile
            // construction needs the network.
            m_tablefile = new TableFile(info.Id);
            
        }
        protected override string FilePath { get { return Path.Combine(_directory, m_info.FileName); } }

        public override string LocalVersion
        {
            get
            {
                return m_info.Version;
            }
            protected set
            {
                m_info.Version = value;
            }
        }

        internal override string OriginVersion
        {
            // Uses the underlying table's version, so an export becomes stale exactly when its
            // table does.
            get { return m_tablefile.OriginVersion; }
        }

        protected override bool IsDataLost()
        {
            return !File.Exists(FilePath);
        }

        protected override void Update()
        {

            if (File.Exists(FilePath))
            {
                // NodePath is split on '-' into the path segments used for the leaf lookup, e.g.
                // "3-17-42" becomes ["3", "17", "42"]. This assignment also supplies node to
                // getExportRemarks.
                node = TreeStorage.IndustryTree.RetrieveLeafNode(m_info.Id, m_info.NodePath.Split('-').ToList());
                if (!node.HasPermission)
                    return;
                // The table is synced first so that GetTable reads rows at the new version.
                m_tablefile.Sync();
                // Read as LocalDataService gives it: display column names and 时间 as DateTime.
                var _table = new Service.LocalDataService().GetTable(m_info.Id, false).Content;
                // Max throws on a table with no rows. The result becomes the filter end date, so
                // the export always runs up to the latest loaded time.
                var end = _table.AsEnumerable().Select(x => (DateTime)x["时间"]).Max();
                m_info.FilterStorage.TimeFilter.EndDate = end;
                if (m_info.FilterStorage.DataSpiltFilter != null)
                {
                    m_info.FilterStorage.DataSpiltFilter.RowRangEnd = end;
                }
                _table = QueryHelper.Query(_table, m_info.FilterStorage);
                ExcelHelper.SaveDataTableToExcel(_table, FilePath, Path.GetFileName(FilePath), getExportRemarks(), getTimeFormate());
                // The version is saved only after the workbook has been written, so a failed write
                // leaves the export stale for the next run.
                m_info.Version = OriginVersion;
                ExportInfoRepository.Save(m_info);
            }

        }
        /// <summary>
        /// 获取时间表格式
        /// </summary>
        private string getTimeFormate()
        {

            // Split mode takes precedence, then grouping, then the table's own time type.
            if (m_info.FilterStorage.DataSpiltFilter != null) return DateTimeUtils.GetDateTimeFormatOnSplitMode(m_tablefile.Info.TimeType);
            if (m_info.FilterStorage.GroupCalculateFilter != null) return DateTimeUtils.GetDateTimeFormat(m_info.FilterStorage.GroupCalculateFilter.GroupType);
            return DateTimeUtils.GetDateTimeFormat(m_tablefile.Info.TimeType);
        }
        /// <summary>
        /// 获取导出时的备注信息
        /// </summary>
        private List<string> getExportRemarks()
        {
            var _reamarks = new List<string>();
            //曲线类别
            string _tag = string.Empty;
            if (m_info.FilterStorage.DataSpiltFilter != null)
            {
                _tag = "( 数据拆分 )";
            }
            if (m_info.FilterStorage.GroupCalculateFilter != null)
            {
                var _calculateString = CalculateHelper.GetCalculationDisplayName(m_info.FilterStorage.GroupCalculateFilter.CalculateType);
                var _groupString = GroupHelper.GetGroupDisplayName(m_info.FilterStorage.GroupCalculateFilter.GroupType);
                // When both filters are set, the group and calculation tag replaces the data-split
                // tag.
                _tag = "( " + _groupString + _calculateString + " )";
            }
            // node is assigned only in Update, so this method must run after the leaf lookup
            // there.
            _reamarks.Add("表名：" + node.getPath(3) + m_tablefile.Info.TableName + " ( 单位：" + m_tablefile.Info.Unit + " ) " + _tag);

            _reamarks.Add("数据来源：" + m_tablefile.Info.Source);
            _reamarks.Add("周期：" + m_tablefile.Info.GetTimeTypeFriendlyName());
            _reamarks.Add("更新时间：" + m_tablefile.Info.UpdateTime.ToString("yyyy-MM-dd"));
            _reamarks.Add("说明：" + m_tablefile.Info.Info);
            return _reamarks;
        }
    }
}
