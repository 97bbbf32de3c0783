/*
 * Drives the analysis page of a running client session through one scripted pass and keeps what it
 * saw in read-only fields, which the xunit facts below only assert on. AnalysisRun's constructor
 * takes every step in a fixed order. It does UI work through run.Ui and reaches private fields and
 * handlers by reflection. The pass changes state that later steps rely on: it widens and narrows
 * the main window, opens a web page, and writes a chart into the gallery XML file that it deletes
 * again at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using GalnoLin;
using GalnoLin.Analysis;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The analysis page of the client session's main window, as its menu page and the web pages
    /// call it: the gallery, its columns, a reloaded chart, a theme asked for by a web page, and
    /// 我的图库 with the chart the chart window saved.
    /// </summary>
    public class AnalysisRun
    {
        /// <summary>
        /// The saved-chart XML file, which the pass edits directly and reads back after the delete.
        /// </summary>
        static readonly string Gallery = Path.Combine(Application.StartupPath, "Data", "MyChartData.xml");
        public readonly string[] GalleryCharts, SavedCharts, EditorSeries;
        public readonly double DifferenceFirst;
        public readonly int CornSeries, ColumnsAt1000, ColumnsAt1800, SeriesAfterReload, FoundByProduct, FoundByWheat, InfosAfterDelete;
        public readonly string ThemeAsked;
        public readonly bool RefusedSaysSo, PictureSaved, ExcelGotPicture;

        public AnalysisRun(DataSearchRun run, MainForm main)
        {
            var page = main.analysisPage;
            var tools = DataSearchRun.Field<AnalysisToolView>(page, "indexView");
            // Gives the chart registered under a name once it has at least one series, and null
            // before that. WaitFor is therefore handed a value that stays null while the chart
            // loads, and each check runs on the UI thread.
            Func<AnalysisMyCharView, string, Chart> loaded = (view, name) => ClientSession.WaitFor(() => run.Ui(() =>
                view.myChartInforamtionCollection.ContainsKey(name) && view.myChartInforamtionCollection[name].XMLchart.Series.Count > 0 ? view.myChartInforamtionCollection[name].XMLchart : null));
            run.Ui(() => { main.ShowPage(page); page.ShowItem("布瑞克分析"); });
            var difference = loaded(tools, "玉米与小麦产量差");
            var corn = loaded(tools, "玉米产量");
            GalleryCharts = run.Ui(() => Grid(tools).Controls.Cast<Control>().Select(x => x.Name).ToArray());
            DifferenceFirst = run.Ui(() => difference.Series[0].Points[0].YValues[0]);
            CornSeries = run.Ui(() => corn.Series.Count);

            // The grid's column count is read before and after widening the window to 1800. The
            // width is then set to 1000, so the later steps run at that width.
            ColumnsAt1000 = run.Ui(() => Grid(tools).ColumnCount);
            run.Ui(() => main.Width = 1800);
            ColumnsAt1800 = run.Ui(() => Grid(tools).ColumnCount);
            run.Ui(() => main.Width = 1000);

            // A chart that failed to load is reloaded by a click on it.
            run.Ui(() => { corn.Series.Clear(); Click(tools, corn); });
            // Reading through loaded again waits for the reload that the click started, so the
            // series count is taken only after the chart has series again.
            SeriesAfterReload = loaded(tools, "玉米产量").Series.Count;

            // Clicking the 公告 item of the page bar opens a web page, taken from main's private
            // currentPage field. Its SwitchToAnalysis call asks for the wheat price theme, and the
            // combo box texts are joined to show which theme the tool view took.
            var web = run.Ui(() => { DataSearchRun.Field<ToolStrip>(main, "pageBar").Items.Cast<ToolStripItem>().First(x => x.Text == "公告").PerformClick(); return DataSearchRun.Field<WebForm>(main, "currentPage"); });
            run.Ui(() => web.SwitchToAnalysis("价格", "小麦"));
            loaded(tools, "小麦周度价格");
            ThemeAsked = run.Ui(() => string.Join("/", DataSearchRun.Descendants(tools).OfType<ComboBox>().Select(x => x.Text)));

            var mine = DataSearchRun.Field<AnalysisMyCharView>(page, "inmychartdataView");
            run.Ui(() => page.ShowItem("我的图库"));
            var saved = loaded(mine, "玉米产量对比");
            SavedCharts = run.Ui(() => Grid(mine).Controls.Cast<Control>().Select(x => x.Name).ToArray());
            // Each search gives the number of chart items left in the grid. The last search, with
            // empty text, has its count ignored.
            FoundByProduct = Search(run, mine, "产量");
            FoundByWheat = Search(run, mine, "小麦");
            Search(run, mine, "");

            // A saved chart over a table demo may not view.
            var doc = XDocument.Load(Gallery);
            doc.Root.Add(new XElement("Info", new XAttribute("Title", "草鱼价格"), new XAttribute("Text", ""),
                new XElement("SingleComput", new XAttribute("timeBegin", "20250101"), new XAttribute("timeEnd", "0"),
                    new XElement("ComputArgs", new XAttribute("Name", "草鱼"), new XAttribute("Type", "线状图"), new XAttribute("Unit", "元/公斤"), new XAttribute("AxisY", "Primary"),
                        new XElement("Table", new XAttribute("Column", "北京"), "301")))));
            doc.Save(Gallery);
            // The Info written straight into the file shows only after this reload by title. The
            // double click that follows must make the client report a refusal, which is looked for
            // among ClientSession.Answered.
            run.Ui(() => page.ReloadNorronorMyChartData("草鱼价格"));
            var fish = loaded(mine, "草鱼价格");
            run.Ui(() => Call(mine, "ChartItem_MouseDoubleClick", fish, EventArgs.Empty));
            RefusedSaysSo = ClientSession.Answered.Any(x => x.StartsWith("无权限的数据项"));

            // The editor window is opened through run.Later rather than run.Ui. Its series names
            // are read once it is Visible, and then it is closed.
            var editor = AnalysisChart.GetInstance();
            run.Later(() => Call(mine, "ChartItem_MouseDoubleClick", saved, EventArgs.Empty));
            EditorSeries = ClientSession.WaitFor(() => run.Ui(() => editor.Visible ? DataSearchRun.Field<Chart>(editor.ChartForm, "chart1").Series.Select(x => x.Name).ToArray() : null));
            run.Ui(() => editor.Close());

            // The picture is deleted first so the PNG check passes only on a fresh write. The
            // count of 保存成功！ messages taken before the save lets the wait end on a new one.
            var picture = Path.Combine(Path.GetTempPath(), "client_gallery.png");
            File.Delete(picture);
            var told = ClientSession.Answered.Count(x => x == "保存成功！");
            TableTabRun.Save(run, () => AnalysisMyCharView.SaveChartToPicture(saved, EventArgs.Empty), picture);
            ClientSession.WaitFor(() => ClientSession.Answered.Count(x => x == "保存成功！") > told ? "" : null);
            // These four bytes are the PNG file signature.
            PictureSaved = File.ReadAllBytes(picture).Take(4).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            // The log is deleted first so that only this export can put AddPicture into it.
            File.Delete(ChartRun.ExcelLog);
            run.Ui(() => AnalysisMyCharView.SaveChartToExcel(saved, EventArgs.Empty));
            ExcelGotPicture = File.ReadAllText(ChartRun.ExcelLog).Contains("AddPicture");

            // Deleting the added chart through its handler must remove its Info from the gallery
            // file. The file is loaded again to count what is left.
            run.Ui(() => Call(mine, "ChartItem_DeleteMyChartData", fish, EventArgs.Empty));
            InfosAfterDelete = XDocument.Load(Gallery).Root.Elements("Info").Count(x => (string)x.Attribute("Title") == "草鱼价格");
            run.Ui(() => main.ShowPage(main.dataSearchPage));
        }

        /// <summary>
        /// The view's private tableLayoutPanel1, read by reflection. Its child controls are
        /// compared by Name with chart titles.
        /// </summary>
        static TableLayoutPanel Grid(AnalysisMyCharView view)
        {
            return (TableLayoutPanel)typeof(AnalysisMyCharView).GetField("tableLayoutPanel1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
        }

        static void Click(AnalysisMyCharView view, Chart chart)
        {
            Call(view, "AnalysisMyCharView_MouseClick", chart, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        }

        /// <summary>
        /// Invokes a private instance handler by name. A wrong name gives null from GetMethod, and
        /// the Invoke call then throws.
        /// </summary>
        static void Call(AnalysisMyCharView view, string method, params object[] args)
        {
            typeof(AnalysisMyCharView).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, args);
        }

        static int Search(DataSearchRun run, AnalysisMyCharView view, string text)
        {
            // Sets the search box, runs the button handler, and counts the grid's controls, all in
            // one UI call.
            return run.Ui(() => { DataSearchRun.Field<TextBox>(view, "textBox1").Text = text; view.button1_Click(view, EventArgs.Empty); return Grid(view).Controls.Count; });
        }
    }

    [Collection("Windows")]
    public class AnalysisTests
    {
        readonly AnalysisRun run;

        public AnalysisTests(ClientSession session)
        {
            // The run is built once for the shared session, and every fact only reads its fields.
            run = session.DataSearch.Analysis;
        }

        [Fact]
        public void TheGalleryComputesItsChartsFromTheTables()
        {
            // The names are expected in this order, which is the order of the grid's controls.
            Assert.Equal(new[] { "玉米产量", "玉米与小麦产量差" }, run.GalleryCharts);
            Assert.Equal(2, run.CornSeries);
            // 2016: 26000 of maize less 13000 of wheat.
            Assert.Equal(13000, run.DifferenceFirst);
            Assert.Equal(2, run.SeriesAfterReload);
        }

        [Fact]
        public void TheColumnsFollowTheWidth()
        {
            Assert.Equal(2, run.ColumnsAt1000);
            Assert.Equal(3, run.ColumnsAt1800);
        }

        [Fact]
        public void AWebPageOpensTheThemeItAsksFor()
        {
            Assert.Equal("小麦/价格", run.ThemeAsked);
        }

        [Fact]
        public void MyGalleryListsSearchesOpensExportsAndDeletesSavedCharts()
        {
            Assert.Equal(new[] { "玉米产量对比" }, run.SavedCharts);
            Assert.Equal(1, run.FoundByProduct);
            Assert.Equal(0, run.FoundByWheat);
            Assert.Contains("玉米玉米产量[全国]", run.EditorSeries);
            Assert.True(run.RefusedSaysSo);
            Assert.True(run.PictureSaved);
            Assert.True(run.ExcelGotPicture);
            Assert.Equal(0, run.InfosAfterDelete);
        }
    }
}
