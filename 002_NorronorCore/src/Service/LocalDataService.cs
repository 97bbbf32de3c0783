/*
 * Serves the client's local data: the cached industry and type trees, synced tables prepared for
 * display, header lists, bookmarks, export, and the context menu of calculations offered for a
 * table's time granularity. Tables come from TableFile, which syncs them when asked, and from
 * TableRepository. Stored column names are restored with DBKeywordUtils.UnNormalize, and integer
 * "时间" values become DateTime through the table's TimeType. The tree getters return whatever
 * TreeStorage holds, so they return null until InitializeTree has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Norronor.Core.DataSync.VersionCompare.DbDataFile;
using Norronor.Core.Entity;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Entity.Transfer;
using Norronor.Core.Query.Calculate;
using Norronor.Core.Query.Group;
using Norronor.Core.Remote;
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Repository.FileRepository;
using Norronor.Core.Storage;
using Norronor.Core.UI.ContextMenu;
using Norronor.Core.UI.TreeView;
using Norronor.Core.Utils;

namespace Norronor.Core.Service
{
    public class LocalDataService
    {
		/// <summary>
		/// Loads both trees once; later calls do nothing while either tree is loaded.
		/// </summary>
		public void InitializeTree()
		{
			TreeStorage.Initialize();
		}

        public CategoryTreeNode GetIndustryTree()
        {
			return TreeStorage.IndustryTree;
        }

    	/// <summary>
    	/// Reads the industry tree as a table straight from the database repository rather than
    	/// from the tree cached in TreeStorage.
    	/// </summary>
    	public DataTable GetInustryTreeDataTable()
		{
    		var tree = new Repository.DBRepository.IndustryTreeRepository();
			return tree.GetDataTable();
		}

        public CategoryTreeNode GetTypeTree()
        {
			return TreeStorage.TypeTree;
        }

        /// <summary>
        /// With withUpdate false the sync is skipped and the local database is read as it stands.
        /// LocalVersion is read after any sync.
        /// </summary>
        public Norronor.Core.Entity.NorronorTable GetTable(long Id, bool withUpdate = true)
        {
            var TableConfig = new TableFile(Id);
            if (withUpdate)
                TableConfig.Sync();
            TableRepository Tabletrs = new TableRepository(Id);
            return new Norronor.Core.Entity.NorronorTable(TableConfig.Info, format(Tabletrs.GetDataTable(), TableConfig.Info.TimeType), TableConfig.LocalVersion);
        }

        /// <summary>
        /// Renames dt's columns in place, so the caller's table is changed too. Column index 1 must
        /// be "时间", because the clone makes that column DateTime. Each "时间" value must be stored as
        /// a long and is cast to int before conversion with the table's TimeType.
        /// </summary>
        private DataTable format(DataTable dt, TimeType TimeType)
        {
            foreach (DataColumn c in dt.Columns)
                c.ColumnName = DBKeywordUtils.UnNormalize(c.ColumnName);

            // A column's DataType can only change while its table holds no rows. That is why the
            // schema is cloned empty and rows are copied one by one.
            var retDt = dt.Clone();
            retDt.Columns[1].DataType = typeof(DateTime);
            foreach (DataRow row in dt.Rows) 
            {
                var newrow = retDt.NewRow();
                foreach (DataColumn c in dt.Columns) 
                {
                    if (c.ColumnName == "时间") 
                    {
                        var time = (long)row["时间"];
                        newrow[c.ColumnName] = DateTimeUtils.IntTimeToDateTime((int)time, TimeType);
                    }
                    else 
                        newrow[c.ColumnName] = row[c.ColumnName];
                }
                retDt.Rows.Add(newrow);
            }
            return retDt;
        }
        /// <summary>
        /// Always syncs first, and returns null when headers is null. The result has one double
        /// column per distinct requested header, with "时间" added last as DateTime. A requested
        /// header missing from the stored table still gets a column, and its cells stay DBNull.
        /// </summary>
        public Norronor.Core.Entity.NorronorTable GetTable(long Id, string[] headers)
        {
            NorronorTable Table =null;
			if (headers != null)
            {
                DataTable retTable =null;
                var tableconfig = new TableFile(Id);
                tableconfig.Sync();
                TableRepository Tabletrs = new TableRepository(Id);
                var dt =Tabletrs.GetDataTable();
                foreach (DataColumn c in dt.Columns)
                    c.ColumnName = DBKeywordUtils.UnNormalize(c.ColumnName);
                retTable = new DataTable(dt.TableName);
                foreach (var title in headers)
                {
                    // Duplicate headers are added once, and "时间" is skipped here so that it is
                    // always the final column.
                    if (!retTable.Columns.Contains(title) && title != "时间")
                    {
                        retTable.Columns.Add(new DataColumn(title, typeof(double)));   
                    }
                }
                if (!retTable.Columns.Contains("时间"))
                {
                    retTable.Columns.Add(new DataColumn("时间", typeof(DateTime)));
                }
                foreach (DataRow row in dt.Rows)
                {
                    var newrow = retTable.NewRow();
                    foreach (var title in headers)
                    {
                        // Only headers present in the stored table are copied; the others keep
                        // DBNull.
                        if (dt.Columns.Contains(title) && title != "时间")
                            newrow[title] = row[title];
                    }
                    // As in format, the stored time must be a boxed long and is narrowed to int
                    // before conversion.
                    var time = (long)row["时间"];
                    newrow["时间"] = DateTimeUtils.IntTimeToDateTime((int)time, tableconfig.Info.TimeType);
                    retTable.Rows.Add(newrow);
                }
                Table = new NorronorTable(tableconfig.Info, retTable, tableconfig.LocalVersion);
            }
            return Table;
        }
        /// <summary>
        /// Header names of a table, from its header block in table_headers.
        /// </summary>
        public string[] GetTableHeader(long id)
        {
            // The remote table info supplies the header block's ColumnID, and the local header
            // repository then yields the names in the order FindMany returns them.
            string[] header = new TableHeadeRepository().FindMany(RemoteProxy.GetTableInfo(id).ColumnID).Select(x => x.Name).ToArray();
            return header;
        }
        public Bookmark GetBookmarks(string account)
		{
			return RemoteProxy.GetBookmarks(account);
		}

		public BookmarkResult Bookmark(string account, int[] ids)
		{
			return RemoteProxy.Bookmark(account, ids);
		}

		public BookmarkResult UnBookmark(string account, int[] ids) 
		{
			return RemoteProxy.UnBookmark(account, ids);
		}


		/// <summary>
		/// Builds a root menu with one CalculateMenu per CalculateType except None. Each one holds
		/// GroupMenus only for the periods allowed by the table's time type.
		/// </summary>
		public MenuBase GetContextMenus(TimeType timeType)
		{
			GroupType maxMenuType = _convert(timeType);

			MenuBase root = new RootMenu();
			foreach (CalculateType ct in CalculateType.GetValues(typeof(CalculateType))) {
				if (ct == CalculateType.None)
					continue;

				MenuBase calMenu = new CalculateMenu(root, ct, CalculateHelper.GetCalculationDisplayName(ct));
				foreach (GroupType gt in GroupType.GetValues(typeof(GroupType))) {
					if (gt == GroupType.None)
						continue;
					// This compares enum values numerically, so only group types numbered above
					// the one named like the table's TimeType are offered.
					if (gt > maxMenuType) {
						MenuBase groupMenu = new GroupMenu(calMenu, gt, GroupHelper.GetGroupDisplayName(gt));
						calMenu.Add(groupMenu);
					}
				}
				root.Add(calMenu);
			}
			// The split menu is offered only for TimeType values numbered above Day.
			if (timeType > TimeType.Day) {
				MenuBase spliteMenu = new SpliteMenu(root);
				root.Add(spliteMenu);
			}
			return root;
		}


		/// <summary>
		/// The file-name part of path is passed as a separate argument alongside the full path.
		/// </summary>
		public void Export(DataTable dt, string path, List<string> info,string timeFormate)
		{
            ExcelHelper.SaveDataTableToExcel(dt, path, Path.GetFileName(path), info,timeFormate);
		}

		/// <summary>
		/// Enum.TryParse overwrites ret even when parsing fails, setting it to the enum's zero
		/// value.
		/// </summary>
		private GroupType _convert(TimeType timeType) {
			GroupType ret = GroupType.None;
			GroupType.TryParse(timeType.ToString(), out ret);
			return ret;
		}

        public void SaveExportInfo(ExportInfo exportInfo)
        {
            ExportInfoRepository.Save(exportInfo);
        }
    }
 }
