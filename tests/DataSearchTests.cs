/*
 * Drives the data search page of a running client through one scripted pass, records what each
 * step leaves behind, and checks those records with xUnit facts. DataSearchRun does all the work
 * in its constructor on the test thread. It pushes each control access onto the main window's UI
 * thread with Invoke, and polls with ClientSession.WaitFor where results show up later. The steps
 * depend on their order: favourites are added before the star checks, and earlier opens decide
 * which tabs later steps reopen, chart and close. The nested runs are built between the chart step
 * and the closing steps, and DataSearchTests only reads the recorded fields.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GalnoLin;
using GalnoLin.Analysis;
using GalnoLin.Common;
using GalnoLin.Controls;
using GalnoLin.DataSearch;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data search page of the client session's main window, used as a user does: tree
    /// clicks, favourites, the search, the tabs and a chart from a selection. Runs while the
    /// main window is open; the tests check what each step left behind.
    /// </summary>
    public class DataSearchRun
    {
        readonly MainForm main;
        readonly DataSearch_Form page;
        /// <summary>
        /// The page's tab control, read from its private field; each tab page carries in Tag the
        /// control whose grid and buttons the helpers below read by reflection.
        /// </summary>
        readonly NorronorTabControlEx tabs;
        /// <summary>
        /// These fields are filled once, in order, by the constructor and are only read afterwards.
        /// </summary>
        public readonly string FirstTab;
        public readonly int FirstRows;
        public readonly string[] TypeTree;
        public readonly string RefusedTab;
        public readonly string[] RefusedColumns;
        public readonly int RefusedRows;
        public readonly bool RefusedExportAsked;
        public readonly string[] FavouritesAfterAdd, FavouritesTreeAfterAdd, FavouritesAfterRemove;
        public readonly int StarAfterAdd, StarAfterRemove;
        public readonly int IndustryLeavesAfterUnstar;
        public readonly string[] FavouritesAfterUnstar, FavouritesTreeAfterUnstar;
        public readonly string[] SearchFound;
        public readonly string TabAfterSearch;
        public readonly int TabsBeforeReopen, TabsAfterReopen;
        public readonly string SelectedAfterReopen;
        public readonly int ClicksRecorded;
        public readonly string[] ChartSeries;
        public readonly double[] ChartFirstSeries;
        public readonly string[] TabsAfterCloseOne, TabsAfterCloseOthers;
        public readonly int TabsAfterCloseAll;
        /// <summary>
        /// Built by the constructor with this run passed in, after the chart step and before the
        /// tab-closing steps, so any tab they leave open is counted by those steps.
        /// </summary>
        public readonly TableTabRun TableTab;
        public readonly ChartRun Chart;
        public readonly AnalysisRun Analysis;

        public DataSearchRun(MainForm main)
        {
            this.main = main;
            page = main.dataSearchPage;
            tabs = Field<NorronorTabControlEx>(page, "norronorTabControlEx1");
            // The industry tree is the one the application context holds, fetched on the UI thread
            // like every other control access here.
            var industry = Ui(() => Program.GalnoLinlicationContext.GetInstance().TREEVIEW);

            // The first permitted table opens when the page is shown.
            var first = ClientSession.WaitFor(() => Ui(() => tabs.TabPages.Count > 0 ? tabs.TabPages[0] : null));
            // Waits until the first tab's grid has rows; the facts expect ten.
            FirstRows = WaitForRows(first);
            FirstTab = Ui(() => first.Text);
            // Baseline count of the server's click log lines, taken before the later opens, so
            // ClicksRecorded is the difference and ignores clicks logged earlier.
            var clicks = CoreServerFixture.LogLines("/click/talbesearch.do");
            // Texts of the type tree's root nodes only, not of their children.
            TypeTree = Ui(() => Field<NorronorTreeView>(page, "norronorTreeView_type").Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray());

            // The industry tree's nodes are clicked only after switching the page to 产业链.
            Ui(() => page.ChangeTabcontrol("产业链"));
            // Meta returns -1 for untagged nodes, so only tagged nodes match; the first with meta
            // id 301 opens the refused table.
            Click(industry, Ui(() => industry.SearchNodes(x => Meta(x) == 301)[0]), MouseButtons.Left);
            // Found by its text rather than as the selected tab, and waited for because the tab
            // appears only once the click has been handled.
            var refused = ClientSession.WaitFor(() => Ui(() => tabs.TabPages.Cast<TabPage>().FirstOrDefault(x => x.Text == "草鱼-草鱼批发价格")));
            RefusedTab = refused.Text;
            // The lambda returns null while the grid has no columns, so the wait lasts until the
            // headers are in; rows are then read once, and the facts expect headers with no rows.
            RefusedColumns = ClientSession.WaitFor(() => Ui(() => { var grid = Grid(refused); return grid.Columns.Count > 0 ? grid.Columns.Cast<DataGridViewColumn>().Select(x => x.HeaderText).ToArray() : null; }));
            RefusedRows = Ui(() => Grid(refused).Rows.Count);
            // The export handler is called directly; afterwards any open form whose type is nested
            // in CommonDialog counts as the export having asked for a file, which the facts expect
            // not to happen here.
            RefusedExportAsked = Ui(() => { Call(refused.Tag, "exportDataButton_Click"); return Application.OpenForms.Cast<Form>().Any(x => x.GetType().DeclaringType == typeof(CommonDialog)); });

            // Right-click on 粮食 adds its tables; right-click in 我的收藏 removes them.
            Click(industry, Ui(() => industry.Nodes[0].Nodes[0]), MouseButtons.Right);
            // Read from the favourites file on disk, so this checks what was stored rather than
            // what the tree shows.
            FavouritesAfterAdd = Favourites();
            var favourites = Field<NorronorTreeView>(page, "norronorTreeView_mycollection");
            // SearchNodes with an always-true test lists every node of the favourites tree,
            // parents and children alike.
            FavouritesTreeAfterAdd = Ui(() => favourites.SearchNodes(x => true).Select(x => x.Text).ToArray());
            // The star is the ImageIndex of the first tab's collection button: 1 once 粮食 was
            // added, since 玉米产量 lies under it, and 0 after removal.
            StarAfterAdd = Ui(() => Star(first));
            // The star of a tab opened from 产业链 takes the table out of 我的收藏 only.
            var imports = Open(Ui(() => industry.SearchNodes(x => Meta(x) == 103)[0]));
            // OnSaveButton is run as the star of the tab opened from 产业链 for meta id 103.
            Ui(() => Call(imports.Tag, "OnSaveButton"));
            // Counts the nodes with meta id 103 left in the industry tree; the facts expect 1, so
            // unstarring there leaves the node in place.
            IndustryLeavesAfterUnstar = Ui(() => industry.SearchNodes(x => Meta(x) == 103).Count);
            FavouritesAfterUnstar = Favourites();
            FavouritesTreeAfterUnstar = Ui(() => favourites.SearchNodes(x => true).Select(x => x.Text).ToArray());
            // Closed again by its Tag so the later tab lists do not include it.
            Ui(() => tabs.ClosePageByTag(imports.Tag));
            Ui(() => page.ChangeTabcontrol("我的收藏"));
            // A right-click on the favourites root removes its whole branch; the facts then expect
            // an empty list and the first tab's star back at 0.
            Click(favourites, Ui(() => favourites.Nodes[0]), MouseButtons.Right);
            FavouritesAfterRemove = Favourites();
            StarAfterRemove = Ui(() => Star(first));

            // The search button shows the results as a dialog.
            Ui(() => Field<TextBox>(page, "searchTextBox2").Text = "价格");
            // Posted with BeginInvoke rather than Invoke so the test thread is not held while the
            // results dialog is open and can poll for it below.
            main.BeginInvoke(new Action(() => Call(page, "searchButton_Click")));
            var search = ClientSession.WaitFor(() => Ui(() => Application.OpenForms.OfType<SearchResult>().FirstOrDefault()));
            // The result grid is waited for separately because its DataTable may be bound after
            // the dialog appears.
            var found = ClientSession.WaitFor(() => Ui(() => Field<DataGridView>(search, "resultGrid").DataSource as DataTable));
            SearchFound = found.Rows.Cast<DataRow>().Select(x => (string)x["表名"]).ToArray();
            // OpenTable takes a row index, so the position of 鸡蛋日度价格 among the found names is
            // passed as is; with the expected results that is 3.
            var egg = Array.IndexOf(SearchFound, "鸡蛋日度价格");
            Ui(() => search.GetType().GetMethod("OpenTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(search, new object[] { egg }));
            // The opened table becomes the selected tab, named with its category prefix.
            TabAfterSearch = Ui(() => tabs.SelectedTab.Text);

            TabsBeforeReopen = Ui(() => tabs.TabPages.Count);
            Ui(() => page.ChangeTabcontrol("产业链"));
            // Meta id 101 is the table already open in the first tab, so this click must select
            // that tab and leave the tab count unchanged.
            Click(industry, Ui(() => industry.SearchNodes(x => Meta(x) == 101)[0]), MouseButtons.Left);
            TabsAfterReopen = Ui(() => tabs.TabPages.Count);
            SelectedAfterReopen = Ui(() => tabs.SelectedTab.Text);
            // The refused table, the un-starred one and the searched one opened new tabs; the server records each.
            ClicksRecorded = int.Parse(ClientSession.WaitFor(() => CoreServerFixture.LogLines("/click/talbesearch.do") > clicks ? (CoreServerFixture.LogLines("/click/talbesearch.do") - clicks).ToString() : null));

            // Three years of the four provinces make four lines of three points.
            Ui(() =>
            {
                // Column 0, the time, is left unselected; only the data columns from index 1 on
                // are selected, in rows 0 to 2.
                var grid = Grid(first);
                grid.ClearSelection();
                for (int row = 0; row < 3; row++)
                    for (int column = 1; column < grid.Columns.Count; column++)
                        grid.Rows[row].Cells[column].Selected = true;
                // The tab's Tag is the table control itself, whose private chart button handler is
                // called with a null sender.
                var control = (DataSearchUserControl)first.Tag;
                control.GetType().GetMethod("generateGridsButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
            });
            // The chart is read from the form held by the AnalysisChart singleton, which the
            // handler above is expected to fill.
            var chart = Ui(() => Field<Chart>(AnalysisChart.GetInstance().ChartForm, "chart1"));
            ChartSeries = Ui(() => chart.Series.Select(x => x.Name).ToArray());
            // First Y value of each point of the first series; the facts expect 29669, 30206 and
            // 30743, rising by 537 each year.
            ChartFirstSeries = Ui(() => chart.Series[0].Points.Select(x => x.YValues[0]).ToArray());
            // Meta id 106 opens the soybean table that ChartRun receives next to the first tab.
            var soybean = Open(Ui(() => industry.SearchNodes(x => Meta(x) == 106)[0]));
            Chart = new ChartRun(this, first, soybean);
            Analysis = new AnalysisRun(this, main);

            // TableTab receives the tree node with meta id 102, not an open tab.
            TableTab = new TableTabRun(this, Ui(() => industry.SearchNodes(x => Meta(x) == 102)[0]));

            // Closes the last tab in the strip; the facts expect the four tabs from 种植业-玉米产量 to
            // 大豆-大豆供需平衡表 to remain.
            Ui(() => tabs.ClosePageByTag(tabs.TabPages[tabs.TabPages.Count - 1].Tag));
            TabsAfterCloseOne = Tabs();
            Ui(() =>
            {
                // The close-others handler works from the stored mouse position, so the private
                // location field is set to a point just inside tab index 1, 草鱼-草鱼批发价格, which is
                // then the only tab kept.
                var keep = tabs.GetTabRect(1);
                typeof(DataSearch_Form).GetField("_norronorTabControlMouseLocation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new System.Drawing.Point(keep.X + 2, keep.Y + 2));
                Call(page, "toolStripMenuItem2_Click");
            });
            TabsAfterCloseOthers = Tabs();
            // The close-all menu handler; afterwards no tab remains.
            Ui(() => Call(page, "toolStripMenuItem1_Click"));
            TabsAfterCloseAll = Ui(() => tabs.TabPages.Count);
        }

        /// <summary>
        /// Runs func on the main window's UI thread through Invoke and waits for it; the boxed
        /// result is cast back to T.
        /// </summary>
        internal T Ui<T>(Func<T> func)
        {
            return (T)main.Invoke(func);
        }

        internal void Ui(Action action)
        {
            main.Invoke(action);
        }

        /// <summary>
        /// Posts action to the UI thread and returns at once, without waiting for it to run.
        /// </summary>
        internal void Later(Action action)
        {
            main.BeginInvoke(action);
        }

        /// <summary>
        /// Switches to 产业链, clicks node in its own tree and takes whichever tab is selected
        /// afterwards as the one opened. It then waits until that tab's grid has rows, so it suits
        /// only tables that return rows.
        /// </summary>
        internal TabPage Open(TreeNode node)
        {
            Ui(() => page.ChangeTabcontrol("产业链"));
            Click(Ui(() => (NorronorTreeView)node.TreeView), node, MouseButtons.Left);
            var tab = Ui(() => tabs.SelectedTab);
            WaitForRows(tab);
            return tab;
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each child before that child's own
        /// descendants.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Reads a private instance field by name; with a wrong name GetField returns null and the
        /// call throws.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Invokes a private handler with a null sender and EventArgs.Empty, so it fits only
        /// methods taking (object, EventArgs).
        /// </summary>
        internal static void Call(object target, string name)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        static long Meta(TreeNode node)
        {
            var tag = node.Tag as NorronorTreeView.TreeItemTag;
            return tag == null ? -1 : tag.meta_id;
        }

        internal static NorronorDataGrid Grid(TabPage tab)
        {
            return Field<NorronorDataGrid>(tab.Tag, "norronorDataGrid1");
        }

        static int Star(TabPage tab)
        {
            return Field<Button>(tab.Tag, "addCollectionButton").ImageIndex;
        }

        /// <summary>
        /// The count travels as a string so that null can mean no rows yet; a grid that stays empty
        /// keeps the wait going.
        /// </summary>
        internal int WaitForRows(TabPage tab)
        {
            return int.Parse(ClientSession.WaitFor(() => Ui(() => Grid(tab).Rows.Count > 0 ? Grid(tab).Rows.Count.ToString() : null)));
        }

        string[] Tabs()
        {
            return Ui(() => tabs.TabPages.Cast<TabPage>().Select(x => x.Text).ToArray());
        }

        /// <summary>
        /// Keeps each line's text before the first tab; a missing file counts as no favourites.
        /// </summary>
        static string[] Favourites()
        {
            var file = Path.Combine(CoreServerFixture.Work, "favourites", "demo.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(x => x.Split('\t')[0]).ToArray() : new string[0];
        }

        /// <summary>
        /// A click on the node as the tree gets it from the mouse.
        /// </summary>
        void Click(NorronorTreeView tree, TreeNode node, MouseButtons button)
        {
            // Calls the TreeView's protected OnNodeMouseClick with one click at 0,0 on the UI
            // thread, so the tree's NodeMouseClick handlers run as they would for a real click.
            Ui(() => typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) }));
        }
    }

    /// <summary>
    /// Tests in the Windows collection share its fixtures and are not run in parallel with each
    /// other.
    /// </summary>
    [Collection("Windows")]
    public class DataSearchTests
    {
        readonly DataSearchRun run;

        public DataSearchTests(ClientSession session)
        {
            // The run comes from the session; each fact only reads its recorded fields.
            run = session.DataSearch;
        }

        [Fact]
        public void TheTreesFillAndTheFirstPermittedTableOpens()
        {
            Assert.Equal(new[] { "年度数据", "月度数据", "周度数据", "日度数据", "季度数据" }, run.TypeTree);
            Assert.Equal("种植业-玉米产量", run.FirstTab);
            Assert.Equal(10, run.FirstRows);
        }

        [Fact]
        public void ARefusedTableShowsItsHeadersOnly()
        {
            Assert.Equal("草鱼-草鱼批发价格", run.RefusedTab);
            Assert.Equal(new[] { "时间", "北京", "广州" }, run.RefusedColumns);
            Assert.Equal(0, run.RefusedRows);
            Assert.False(run.RefusedExportAsked);
        }

        [Fact]
        public void RightClickAddsABranchToTheFavouritesAndRemovesIt()
        {
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, run.FavouritesAfterAdd);
            Assert.Equal(new[] { "种植业", "粮食", "玉米", "玉米产量", "玉米现货价格", "玉米进口量", "小麦", "小麦产量", "小麦周度价格" }, run.FavouritesTreeAfterAdd);
            Assert.Equal(1, run.StarAfterAdd);
            Assert.Empty(run.FavouritesAfterRemove);
            Assert.Equal(0, run.StarAfterRemove);
        }

        [Fact]
        public void TheStarOfATabOpenedFromTheIndustryTreeRemovesTheFavouriteOnly()
        {
            Assert.Equal(1, run.IndustryLeavesAfterUnstar);
            // The third entry and the node 玉米进口量 disappear, while the industry tree keeps its node
            // with meta id 103.
            Assert.Equal(new[] { "1", "2", "4", "5" }, run.FavouritesAfterUnstar);
            Assert.Equal(new[] { "种植业", "粮食", "玉米", "玉米产量", "玉米现货价格", "小麦", "小麦产量", "小麦周度价格" }, run.FavouritesTreeAfterUnstar);
        }

        [Fact]
        public void TheSearchFindsTablesByAWordAndOpensTheChosenOne()
        {
            Assert.Equal(new[] { "玉米现货价格", "小麦周度价格", "生猪周度价格", "鸡蛋日度价格", "草鱼批发价格" }, run.SearchFound);
            Assert.Equal("鸡蛋-鸡蛋日度价格", run.TabAfterSearch);
        }

        [Fact]
        public void ReopeningAnOpenTableSwitchesToItsTabAndClicksAreRecorded()
        {
            Assert.Equal(run.TabsBeforeReopen, run.TabsAfterReopen);
            Assert.Equal("种植业-玉米产量", run.SelectedAfterReopen);
            Assert.Equal(3, run.ClicksRecorded);
        }

        [Fact]
        public void ASelectionOfSeveralRowsDrawsOneLinePerColumn()
        {
            Assert.Equal(new[] { "玉米玉米产量[全国]", "玉米玉米产量[黑龙江]", "玉米玉米产量[吉林]", "玉米玉米产量[山东]" }, run.ChartSeries);
            Assert.Equal(new[] { 29669d, 30206d, 30743d }, run.ChartFirstSeries);
        }

        [Fact]
        public void TabsCloseOneByOneAllButOneAndAll()
        {
            Assert.Equal(new[] { "种植业-玉米产量", "草鱼-草鱼批发价格", "鸡蛋-鸡蛋日度价格", "大豆-大豆供需平衡表" }, run.TabsAfterCloseOne);
            // Only the tab that was at index 1 survives the close-others step.
            Assert.Equal(new[] { "草鱼-草鱼批发价格" }, run.TabsAfterCloseOthers);
            Assert.Equal(0, run.TabsAfterCloseAll);
        }
    }
}
