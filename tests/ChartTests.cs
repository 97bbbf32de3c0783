/*
 * ChartRun drives the chart window through one fixed sequence on the client's UI thread, through
 * run.Ui, and stores each outcome in a readonly field; the ChartTests facts only read those
 * fields. Each step acts on what the step before left: the range is set before the data export
 * that the export test reads, the series tabs are closed and cleared before the pie is built, and
 * the zoom runs last before the window closes. ChartTests reaches the one ChartRun through the
 * shared ClientSession of the "Windows" collection. MaLinesTests checks MakeMaLines on its own
 * series, with no window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;
using GalnoLin.Analysis;
using GalnoLin.Analysis.MyChart;
using GalnoLin.Controls;
using GalnoLin.DataSearch;
using GalnoLin.entity;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The chart window as the data search page left it: 玉米产量's four provinces over
    /// 2023–2025, then a pie of one row of 大豆供需平衡表.
    /// </summary>
    public class ChartRun
    {
        /// <summary>
        /// ClientSession hands this path to the client in the EXCEL_STANDIN_LOG environment
        /// variable before the client starts; ChartRun deletes it before SaveChartToExcel and reads
        /// back whatever text that export left.
        /// </summary>
        public static readonly string ExcelLog = Path.Combine(Path.GetTempPath(), "client_excel.txt");
        public readonly double[] MaxLine;
        /// <summary>
        /// Points of the first series after the 2021–2025 range is applied; the test expects 5.
        /// </summary>
        public readonly int PointsAfterRange;
        /// <summary>
        /// Info nodes titled 玉米产量对比 after the first and after the second save under that name; the
        /// test expects 1 both times.
        /// </summary>
        public readonly int InfosAfterSave, InfosAfterSecondSave;
        public readonly string ExcelCalls;
        /// <summary>
        /// True when, with exportpermission at 0, SaveChartToExcelAsData leaves no form open whose
        /// type is declared inside CommonDialog.
        /// </summary>
        public readonly bool DataExportRefused;
        public readonly string DataFile;
        /// <summary>
        /// Series counts before closing the second tab, after closing it, and after ClearAll.
        /// </summary>
        public readonly int SeriesBeforeClose, SeriesAfterClose, SeriesAfterClear;
        /// <summary>
        /// Y values of every point of every series once the pie has been built.
        /// </summary>
        public readonly double[] PieSlices;
        public readonly SeriesChartType TypeAfterChange;
        public readonly bool HiddenSeriesEnabled;
        public readonly Docking LegendDocking;
        public readonly string Picture;
        public readonly byte[] PictureHeader;
        /// <summary>
        /// What AxisLeftMax reads back right after "abc" is assigned to it.
        /// </summary>
        public readonly string MaxAfterBadNumber;
        public readonly double AxisMaximum;
        /// <summary>
        /// BeginTime and EndTime as the zoom-in handler leaves them.
        /// </summary>
        public readonly DateTime[] WindowAfterZoomIn;

        /// <summary>
        /// Each step runs on the UI thread through run.Ui and reads its result there. Private
        /// controls are found by field name through DataSearchRun.Field, and private handlers are
        /// invoked by reflection with a null or button sender. The order is fixed: clearing removes
        /// every series, so the data export and the series close must come before it, and the pie
        /// must come after it.
        /// </summary>
        public ChartRun(DataSearchRun run, TabPage table, TabPage soybean)
        {
            // ChartForm holds the chart, the series tabs, the legend combo box and the axis
            // control used below.
            var window = run.Ui(() => AnalysisChart.GetInstance());
            var form = window.ChartForm;
            var chart = DataSearchRun.Field<Chart>(form, "chart1");
            var tabs = DataSearchRun.Field<NorronorTabControlEx>(form, "tabControl1");
            // Re-reads the series names on the UI thread at each call, so the counts before and
            // after closing and clearing each see the chart as it stands then.
            Func<string[]> names = () => run.Ui(() => chart.Series.Select(x => x.Name).ToArray());

            // Max of the first series' tab.
            run.Ui(() => DataSearchRun.Descendants((Control)tabs.TabPages[0].Tag).OfType<CheckBox>().First(x => x.Text == "Max").Checked = true);
            // Distinct collapses the max line's points to the values they hold; the test expects
            // one value, 30743.
            MaxLine = run.Ui(() => chart.Series.First(x => x.Name.EndsWith("-最大值")).Points.Select(p => p.YValues[0]).Distinct().ToArray());

            // The first tab's Tag is the control holding the first series' options, so the type
            // and visibility changes below land on chart.Series[0].
            var first = run.Ui(() => (Control)tabs.TabPages[0].Tag);
            run.Ui(() => DataSearchRun.Descendants(first).OfType<RadioButton>().First(x => x.Name == "radioButton2").Checked = true);
            TypeAfterChange = run.Ui(() => chart.Series[0].ChartType);
            run.Ui(() => DataSearchRun.Descendants(first).OfType<CheckBox>().First(x => x.Text == "隐藏").Checked = true);
            HiddenSeriesEnabled = run.Ui(() => chart.Series[0].Enabled);
            // Unchecking 隐藏 again brings the first series back for the steps that follow.
            run.Ui(() => DataSearchRun.Descendants(first).OfType<CheckBox>().First(x => x.Text == "隐藏").Checked = false);
            // LegendDocking is read right after this choice, and the test expects Docking.Bottom
            // from it.
            run.Ui(() => DataSearchRun.Field<ComboBox>(form, "comboBox1").SelectedIndex = 4);
            LegendDocking = run.Ui(() => chart.Legends[0].Docking);

            Picture = Path.Combine(Path.GetTempPath(), "client_chart.png");
            // Deleting first makes the header below come from this save alone.
            File.Delete(Picture);
            TableTabRun.Save(run, () => form.SaveChartToPicture(null, EventArgs.Empty), Picture);
            // The test compares these bytes with the PNG signature 0x89 'P' 'N' 'G'.
            PictureHeader = File.ReadAllBytes(Picture).Take(4).ToArray();

            run.Ui(() =>
            {
                // button3_Click applies this range; with yearly data, 2021 to 2025 gives the five
                // points the test expects.
                form.BeginTime = new DateTime(2021, 1, 1);
                form.EndTime = new DateTime(2025, 1, 1);
                form.GetType().GetMethod("button3_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            });
            PointsAfterRange = run.Ui(() => chart.Series[0].Points.Count);

            var axis = DataSearchRun.Field<NorronorChartAxisAttribute>(form, "norronorChartAxisAttribute1");
            // The test only requires that the bad text doesn't read back as "abc".
            MaxAfterBadNumber = run.Ui(() => { axis.AxisLeftMax = "abc"; return axis.AxisLeftMax; });
            // Reading AxisY.Maximum of the first chart area shows that the good number reached the
            // chart itself: 50000.
            AxisMaximum = run.Ui(() => { axis.AxisLeftMax = "50000"; return chart.ChartAreas[0].AxisY.Maximum; });

            // Two saves under the same name; the gallery must hold one node of that name after
            // each.
            InfosAfterSave = Save(run, window);
            InfosAfterSecondSave = Save(run, window);

            // A missing log after the export leaves ExcelCalls empty, which fails the test's
            // Contains checks.
            File.Delete(ExcelLog);
            run.Ui(() => form.SaveChartToExcel(null, EventArgs.Empty));
            ExcelCalls = File.Exists(ExcelLog) ? File.ReadAllText(ExcelLog) : "";

            // With exportpermission 0 the data export must open no file dialog; the right is
            // restored to 1 before the real export below.
            RemoteUser.exportpermission = 0;
            DataExportRefused = run.Ui(() => { form.SaveChartToExcelAsData(null, EventArgs.Empty); return !Application.OpenForms.Cast<Form>().Any(x => x.GetType().DeclaringType == typeof(CommonDialog)); });
            RemoteUser.exportpermission = 1;
            DataFile = Path.Combine(Path.GetTempPath(), "client_chart_data.xls");
            File.Delete(DataFile);
            // Answered is filled by ClientSession's message box timer; counting before the export
            // lets the wait below see a new 数据导出成功.
            var exported = ClientSession.Answered.Count(x => x == "数据导出成功");
            TableTabRun.Save(run, () => form.SaveChartToExcelAsData(null, EventArgs.Empty), DataFile);
            // WaitFor needs a reference result, so "" marks the new message and null means not
            // yet.
            ClientSession.WaitFor(() => ClientSession.Answered.Count(x => x == "数据导出成功") > exported ? "" : null);

            SeriesBeforeClose = names().Length;
            // Closes only the second series tab; the test asks for fewer series, not a set number.
            run.Ui(() => tabs.ClosePageByTag(tabs.TabPages[1].Tag));
            SeriesAfterClose = names().Length;
            // What 清除数据 does once the user confirms.
            run.Ui(() => form.ClearAll());
            SeriesAfterClear = names().Length;

            // One row of all twelve columns: the ten largest and 其它.
            run.Ui(() =>
            {
                // Starting at column 1 leaves column 0 out of the selection; every other cell of
                // row 0 is selected.
                var grid = DataSearchRun.Grid(soybean);
                grid.ClearSelection();
                for (int column = 1; column < grid.Columns.Count; column++)
                    grid.Rows[0].Cells[column].Selected = true;
                // generateGridsButton_Click on the soybean tab's Tag builds the chart from that
                // selection.
                DataSearchRun.Call(soybean.Tag, "generateGridsButton_Click");
            });
            // ClearAll ran before this, so the points read here belong only to what the pie step
            // added.
            PieSlices = run.Ui(() => chart.Series.SelectMany(x => x.Points).Select(p => p.YValues[0]).ToArray());

            // Zooming into a two-day window.
            WindowAfterZoomIn = run.Ui(() =>
            {
                // Two days apart; the zoom-in handler runs with the enlarge button as sender, and
                // the test expects both dates back unchanged.
                form.BeginTime = new DateTime(2023, 1, 1);
                form.EndTime = new DateTime(2023, 1, 3);
                form.GetType().GetMethod("ChartScaling_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { DataSearchRun.Field<ToolStripButton>(form, "toolStripButton_enLarge"), EventArgs.Empty });
                return new[] { form.BeginTime, form.EndTime };
            });
            // Closing the window ends the run; every field has been read by now.
            run.Ui(() => window.Close());
        }

        /// <summary>Saves to 我的图库 as 玉米产量对比 and counts the charts of that name.</summary>
        static int Save(DataSearchRun run, AnalysisChart window)
        {
            // The handler is started through run.Later, and the lines below find its
            // SaveChartDialog among the open forms, fill in the name and accept it with OK.
            run.Later(() => window.GetType().GetMethod("OnSaveChartMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty }));
            var dialog = ClientSession.WaitFor(() => run.Ui(() => Application.OpenForms.OfType<SaveChartDialog>().FirstOrDefault()));
            run.Ui(() => { dialog.ChartName = "玉米产量对比"; dialog.DialogResult = DialogResult.OK; });
            // "closed" is only a non-null marker that ends the wait once no SaveChartDialog is
            // open.
            ClientSession.WaitFor(() => run.Ui(() => Application.OpenForms.OfType<SaveChartDialog>().Any() ? null : "closed"));
            // Saved or refused, a message follows; the gallery is read once it has been answered.
            System.Threading.Thread.Sleep(1500);
            // ClientSession resets MyChartData.xml to an empty ChartData element at start, so this
            // count starts from zero; the XPath counts Info elements with that Title at any depth.
            return int.Parse(run.Ui(() =>
            {
                var doc = new XmlDocument();
                doc.Load(Path.Combine(Application.StartupPath, "Data", "MyChartData.xml"));
                return doc.SelectNodes("//Info[@Title='玉米产量对比']").Count.ToString();
            }));
        }

    }

    [Collection("Windows")]
    public class ChartTests
    {
        readonly ChartRun run;

        public ChartTests(ClientSession session)
        {
            // The ChartRun was built once while the session ran; each fact only reads its fields.
            run = session.DataSearch.Chart;
        }

        [Fact]
        public void TheDataExportWritesTheChartsPointsOnASheetNamedAfterTheFile()
        {
            using (var stream = File.OpenRead(run.DataFile))
            {
                var sheet = NPOI.SS.UserModel.WorkbookFactory.Create(stream).GetSheetAt(0);
                // The sheet name is the file name with its extension.
                Assert.Equal("client_chart_data.xls", sheet.SheetName);
                Assert.Equal("时间,玉米玉米产量[全国],玉米玉米产量[黑龙江],玉米玉米产量[吉林],玉米玉米产量[山东]", string.Join(",", sheet.GetRow(0).Cells));
                // Row 1 holds 2025, so the years run newest first; 30743 is the same value the max
                // line holds.
                Assert.Equal("2025年,30743,4638,3549,3140", string.Join(",", sheet.GetRow(1).Cells));
                // The five years the chart's range holds, 2021 to 2025.
                Assert.Equal(5, sheet.LastRowNum);
            }
        }

        [Fact]
        public void TheMaxLineHoldsTheSeriesLargestValue()
        {
            // 30743 is the 全国 value for 2025, the largest in the first series.
            Assert.Equal(new[] { 30743d }, run.MaxLine);
        }

        [Fact]
        public void ASeriesTabChangesItsTypeAndVisibility()
        {
            // Only a change away from Line is asserted, not which type radioButton2 picks.
            Assert.NotEqual(SeriesChartType.Line, run.TypeAfterChange);
            Assert.False(run.HiddenSeriesEnabled);
        }

        [Fact]
        public void TheLegendMovesToTheBottomAndThePictureIsSaved()
        {
            Assert.Equal(Docking.Bottom, run.LegendDocking);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, run.PictureHeader);
        }

        [Fact]
        public void TheAxisMaximumRefusesABadNumberAndTakesAGoodOne()
        {
            // Any read-back value but the bad text passes.
            Assert.NotEqual("abc", run.MaxAfterBadNumber);
            Assert.Equal(50000d, run.AxisMaximum);
        }

        [Fact]
        public void ZoomingInLeavesAWindowOfTwoDaysOrLessAsItIs()
        {
            // A window of two days is left as it was, so both dates come back unchanged.
            Assert.Equal(new[] { new DateTime(2023, 1, 1), new DateTime(2023, 1, 3) }, run.WindowAfterZoomIn);
        }

        [Fact]
        public void ANewDateRangeRebindsTheSeries()
        {
            Assert.Equal(5, run.PointsAfterRange);
        }

        [Fact]
        public void TheChartIsSavedToTheGalleryOnceUnderOneName()
        {
            Assert.Equal(1, run.InfosAfterSave);
            Assert.Equal(1, run.InfosAfterSecondSave);
        }

        [Fact]
        public void ExportsGoToExcelAndTheDataExportNeedsTheRight()
        {
            // Both texts must appear in the calls the Excel export logged.
            Assert.Contains("AddPicture", run.ExcelCalls);
            Assert.Contains("Visible = True", run.ExcelCalls);
            Assert.True(run.DataExportRefused);
        }

        [Fact]
        public void ASeriesClosesAloneAndClearRemovesAll()
        {
            // Closing one tab must drop its series without clearing the others.
            Assert.True(run.SeriesAfterClose < run.SeriesBeforeClose);
            Assert.Equal(0, run.SeriesAfterClear);
        }

        [Fact]
        public void OneRowMakesAPieOfTheTenLargestAndTheRest()
        {
            // 2025: 总供给 13847 the largest; 库存消费比 12.03 and 出口 11.35 make 其它.
            Assert.Equal(11, run.PieSlices.Length);
            Assert.Equal(13847d, run.PieSlices.Max());
            // The 其它 slice: 12.03 + 11.35 = 23.38.
            Assert.Contains(23.38, run.PieSlices.Select(x => Math.Round(x, 2)));
        }
    }

    /// <summary>
    /// Needs no window, so it stands outside the "Windows" collection.
    /// </summary>
    public class MaLinesTests
    {
        [Fact]
        public void EachPointAveragesTheDaysEndingAtIt()
        {
            var series = new Series();
            for (int i = 1; i <= 6; i++)
                series.Points.AddXY(new DateTime(2025, 1, i), (double)i);
            // Six points with values 1 to 6 and a window of 5 give (1+2+3+4+5)/5 = 3 at 1
            // January's fifth day and (2+3+4+5+6)/5 = 4 at the sixth.
            var ma = MaLines.MakeMaLines(series, 5);
            Assert.Equal(new[] { 3d, 4d }, ma.Points.Select(p => p.YValues[0]));
            Assert.Equal(new DateTime(2025, 1, 5).ToOADate(), ma.Points[0].XValue);
            // A window of 7 is longer than the 6 points, so no series comes back.
            Assert.Null(MaLines.MakeMaLines(series, 7));
        }
    }
}
