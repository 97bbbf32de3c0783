/*
 * Checks the core services end to end against the local HTTP and FTP servers, the table.db SQLite
 * file and the cache folder in the test output folder. The fixture runs the metadata update once
 * for the class, keeping its progress callbacks in Steps and any failure in Error, and then builds
 * the tree. The tests read the trees, tables, headers, bookmarks, searches and exports built on
 * that state. Scalar opens its own connection so a test can inspect or edit rows behind the
 * services, and LogLines counts requests in the server's log to show that a call reached the
 * server. Parallel runs are disabled for the assembly because every test shares these files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Query;
using Norronor.Core.Query.Filter;
using Norronor.Core.Service;
using Norronor.Core.UI.TreeView;
using NPOI.SS.UserModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// NorronorCore against the local servers that the README starts (HTTP on 8765, FTP on 2121,
    /// work folder stubs/work); table.db and cache/ are the ones in the test output folder.
    /// </summary>
    public class CoreServerFixture
    {
        /// <summary>
        /// Absolute path to the servers' work folder, reached by going four levels up from the
        /// assembly's output folder; LogLines reads server.log from here.
        /// </summary>
        public static readonly string Work = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/work"));
        /// <summary>
        /// Filled by the update callbacks in call order; a count is stored negated so it can be
        /// told apart from the step numbers that follow it.
        /// </summary>
        public readonly List<int> Steps = new List<int>();
        /// <summary>
        /// Last exception handed to the failure callback; it stays null when the update reports
        /// none.
        /// </summary>
        public Exception Error;

        public CoreServerFixture()
        {
            // A header version kept in user.config by an earlier run would skip the headers a fresh table.db needs.
            Norronor.Core.Configration.TreeFileConfig.Default.HeaderVersion = "";
            // The first callback receives a count, stored as its negative, the second receives
            // each step, and the third receives an error. A run that passes
            // MetaFileUpdateBringsTheTreesAndHeaders leaves -4, 1, 2, 3, 4: a count of four, then
            // steps one to four.
            new LocalDataFileService().MetaFileUpdated(count => Steps.Add(-count), Steps.Add, (e, msg) => Error = e);
            // Runs only after MetaFileUpdated has returned.
            new LocalDataService().InitializeTree();
        }

        /// <summary>
        /// The count covers the whole log, earlier runs included, so callers compare a before and
        /// after value or only test for more than zero.
        /// </summary>
        public static int LogLines(string path)
        {
            return File.ReadAllLines(Path.Combine(Work, "server.log")).Count(x => x.Contains(path));
        }
    }

    public class CoreServerTests : IClassFixture<CoreServerFixture>
    {
        readonly CoreServerFixture fixture;

        public CoreServerTests(CoreServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Each call opens a new connection to table.db in the current folder and converts the
        /// first cell of the result to long. For a delete or update, ExecuteScalar gives null and
        /// Convert.ToInt64(null) gives 0, so the helper also serves for plain statements.
        /// </summary>
        static long Scalar(string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=table.db"))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void IndustryTreeSyncFillsTheTreeTablesOnce()
        {
            var service = new LocalDataFileService();
            service.IndustryTreeSync();
            var rows = new LocalDataService().GetInustryTreeDataTable();
            Assert.Equal(10, rows.Rows.Count);
            Assert.Equal("种植业", rows.Rows[0]["industryName"]);
            Assert.Equal("玉米产量", rows.Rows[0]["tableName"]);
            Assert.Equal(101L, rows.Rows[0]["ID"]);
            // The operation tag's opid after the first sync is the baseline; the second sync must
            // leave it unchanged and must not add rows beyond the same 10.
            var opid = Scalar("select opid from operation_tags where module='IndustryTreeDataSync'");

            service.IndustryTreeSync();
            Assert.Equal(opid, Scalar("select opid from operation_tags where module='IndustryTreeDataSync'"));
            Assert.Equal(10, new LocalDataService().GetInustryTreeDataTable().Rows.Count);
        }

        [Fact]
        public void MetaFileUpdateBringsTheTreesAndHeaders()
        {
            Assert.Null(fixture.Error);
            // A count of four followed by steps one to four, in that order, with no error
            // reported.
            Assert.Equal(new[] { -4, 1, 2, 3, 4 }, fixture.Steps);
            var service = new LocalDataService();
            var industry = (OriginCategoryTreeNode)service.GetIndustryTree();
            // Blank parts in the file share the parent above them.
            Assert.Equal(new[] { "种植业", "畜牧业", "水产业" }, industry.Children.Select(x => x.Name));
            Assert.Equal(new[] { "粮食", "油料" }, industry.Children.First().Children.Select(x => x.Name));
            // Leaf 102 is the corn table; its CYL_ID tag is 2, the id that the bookmark test
            // passes.
            var corn = industry.RetrieveLeafNode(102);
            Assert.Equal("种植业-粮食-玉米", corn.getPath(3));
            Assert.Equal(2L, corn.Tags["CYL_ID"]);

            var type = (ForkCategoryTreeNode)service.GetTypeTree();
            Assert.Equal(new[] { "年度数据", "月度数据", "周度数据", "日度数据", "季度数据" }, type.Children.Select(x => x.Name));
            // Linking the type tree to the industry tree lets the first leaf under the fourth type
            // node (日度数据) resolve to the very same corn node object. With the permission code set
            // to "110", the last child of the second type node reports no permission.
            type.OriginCategoryTree = industry;
            industry.PermissionCode = "110";
            Assert.Same(corn, ((ForkCategoryTreeNode)type.Children.ElementAt(3).Leaves.First()).EquivalentOriginNode);
            Assert.False(type.Children.ElementAt(1).Children.Last().HasPermission);

            Assert.Equal(new[] { "大连港", "锦州港" }, service.GetTableHeader(102));
        }

        [Fact]
        public void GetTableDownloadsOnceThenReadsTheLocalCopy()
        {
            // Drops the stored version of table 102, so the first GetTable below starts without a
            // local version; Scalar returns 0 here.
            Scalar("delete from table_version where id = 102");
            var service = new LocalDataService();
            var table = service.GetTable(102);
            Assert.Equal(new DateTime(2025, 10, 1), table.Content.Rows[0]["时间"]);
            Assert.Equal(2200d, table.Content.Rows[0]["大连港"]);
            // The file's "-" is NaN, which SQLite keeps as NULL.
            Assert.Equal(DBNull.Value, table.Content.Rows[10]["锦州港"]);
            Assert.Equal("日度", table.Info.GetTimeTypeFriendlyName());

            // Edits the local SQLite table directly; reading -1 back shows that the second
            // GetTable uses the local copy and does not download again.
            Scalar("update TableName_ID_102 set 大连港 = -1 where 时间 = 20251001");
            Assert.Equal(-1d, service.GetTable(102).Content.Rows[0]["大连港"]);

            // Asking for one column returns that column plus the time column, with time last.
            var part = service.GetTable(102, new[] { "锦州港" }).Content;
            Assert.Equal(new[] { "锦州港", "时间" }, part.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void AnExpressionOverTwoTablesReadsBackWithItsTimesAndValues()
        {
            var service = new DataExpressionService();
            // Variables are bound to tree paths, not to tables; each path ends in the table name.
            service.SetVariant("$a", "种植业-粮食-玉米-玉米产量");
            service.SetVariant("$b", "种植业-粮食-小麦-小麦产量");
            var result = service.DoExpression("$a/($a-$b)").ToDataTable();
            Assert.Equal(new[] { "时间", "全国", "山东" }, result.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new DateTime(2016, 1, 1), result.Rows[0]["时间"]);
            Assert.Equal(2d, result.Rows[0]["全国"]);
            Assert.Equal(26d, result.Rows[0]["山东"]);
        }

        /// <summary>
        /// Error code 0 means success and 2 means a wrong password, with the message in
        /// description.
        /// </summary>
        [Fact]
        public void LoginAcceptsTheRightPasswordOnly()
        {
            var service = new LoginService();
            var user = service.Login("demo", "demo123");
            Assert.Equal(0, user.errorCode);
            Assert.Equal("演示用户", user.name);
            Assert.Equal("110", user.privilege);
            Assert.Equal(new DateTime(2027, 12, 31), user.validDate);

            var refused = service.Login("demo", "wrong");
            Assert.Equal(2, refused.errorCode);
            Assert.Equal("密码错误", refused.description);

            // Saving with false keeps the auto-login flag but drops the password. Saving with true
            // keeps the password: the file must not hold it as plain text, yet GetUserCache
            // returns it as entered.
            service.SaveUserInfoToCache(new NorronorUserCache { LoginName = "demo", LoingPassword = "demo123", IsAutoLogin = true }, false);
            Assert.Null(service.GetUserCache().LoingPassword);
            Assert.True(service.GetUserCache().IsAutoLogin);
            service.SaveUserInfoToCache(new NorronorUserCache { LoginName = "demo", LoingPassword = "demo123" }, true);
            Assert.DoesNotContain("demo123", File.ReadAllText("cache/userInfo.dat"));
            Assert.Equal("demo123", service.GetUserCache().LoingPassword);
            service.Logout("demo");
            Assert.True(CoreServerFixture.LogLines("/login/exit.do") > 0);
        }

        [Fact]
        public void BookmarksAreAddedListedAndRemoved()
        {
            var service = new LocalDataService();
            // 2 and 7 are CYL_ID values; 2 is the corn table 102, so it shows up under 种植业 with id
            // "102".
            Assert.True(service.Bookmark("bookmarker", new[] { 2, 7 }).state);
            var levels = service.GetBookmarks("bookmarker").Items;
            Assert.Equal(new[] { "种植业", "畜牧业" }, levels.Select(x => x.item));
            Assert.Equal("玉米现货价格", levels[0].Level1[0].Level1[0].Item[0].Value);
            Assert.Equal("102", levels[0].Level1[0].Level1[0].Item[0].id);

            var industry = (OriginCategoryTreeNode)service.GetIndustryTree();
            // InitBookmarks marks the tree leaves that appear in the bookmark list.
            industry.InitBookmarks(service.GetBookmarks("bookmarker"));
            Assert.True(industry.RetrieveLeafNode(102).Bookmarked);

            Assert.True(service.UnBookmark("bookmarker", new[] { 2, 7 }).state);
            // Once no bookmarks are left, Items is null rather than an empty list.
            Assert.Null(service.GetBookmarks("bookmarker").Items);
        }

        [Fact]
        public void KeywordSearchPagesThroughMatchingTables()
        {
            var service = new KeywordSearchResultService();
            // The last two arguments act as page number and page size here. With a page size of 1,
            // page 1 holds 玉米现货价格 and page 2 holds the table with cyl_id 5, read back as uint.
            var page = service.Search("种植业", "", "价格", 1, 1);
            Assert.Equal(1, page.Rows.Count);
            Assert.Equal("玉米现货价格", page.Rows[0]["cnName"]);
            Assert.Equal(5u, service.Search("种植业", "", "价格", 2, 1).Rows[0]["cyl_id"]);
            // A keyword with no matches gives an empty table, not null.
            Assert.Equal(0, service.Search("", "", "没有", 1, 10).Rows.Count);
        }

        [Fact]
        public void FeedBackIsRecordedByTheServer()
        {
            // Logs in first, then takes the log counts before the calls, so each feedback call
            // must add exactly one matching line.
            new LoginService().Login("demo", "demo123");
            var exports = CoreServerFixture.LogLines("/click/downrecord.do");
            var clicks = CoreServerFixture.LogLines("/click/talbesearch.do");
            var service = new FeedBackService();
            service.ExportFeedBack("demo", 101);
            service.TreeNodeClickFeedBack("demo", 1);
            Assert.Equal(exports + 1, CoreServerFixture.LogLines("/click/downrecord.do"));
            Assert.Equal(clicks + 1, CoreServerFixture.LogLines("/click/talbesearch.do"));
        }

        [Fact]
        public void ExcelFileUpdateRewritesASavedExportWithTheLatestData()
        {
            var service = new LocalDataService();
            ((OriginCategoryTreeNode)service.GetIndustryTree()).PermissionCode = "110";
            var file = "玉米产量导出.xlsx";
            // The placeholder text is not a workbook; opening it with WorkbookFactory below only
            // works if ExcelFileUpdated rewrote the file.
            File.WriteAllText(file, "old");
            service.SaveExportInfo(new ExportInfo
            {
                Id = 101, Version = "old", FileName = file, NodePath = "种植业-粮食-玉米",
                FilterStorage = new FilterStorage
                {
                    TimeFilter = new TimeFilter(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31)),
                    ColumnFilter = new ColumnFilter(new List<string> { "时间", "全国" }),
                    SortFilter = new SortFilter("时间", "ASC")
                }
            });
            Exception error = null;
            // The two progress callbacks are passed as null; only the error callback is given.
            new LocalDataFileService().ExcelFileUpdated(null, null, (e, msg) => error = e);
            Assert.Null(error);

            using (var stream = File.OpenRead(file))
            {
                var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                // Row 1 holds the first year label and row 6 a later one; row 10 holds the
                // caption, which joins the node path and the table name.
                Assert.Equal("2020年", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("2025年", sheet.GetRow(6).GetCell(0).StringCellValue);
                Assert.StartsWith("表名：种植业-粮食-玉米玉米产量", sheet.GetRow(10).GetCell(0).StringCellValue);
            }
            // The saved version "old" must have been replaced in export_list.xml after the
            // rewrite.
            Assert.NotEqual("old", Norronor.Core.Utils.XmlUtils.xmlDeserialize<ExportInfoList>(File.ReadAllText("cache/export_list.xml")).Single(x => x.Id == 101).Version);
        }
    }
}
