/*
 * Drives one open table tab through the real client UI and records what each step shows, so that
 * the xUnit facts only compare stored results. TableTabRun's constructor runs every step once, in
 * a fixed order: date filter, column hiding, selection tip, export, version rewrite, permission
 * refusal, share box, month and week averages with a chart, then a value correction. Each later
 * step relies on the state the earlier ones leave behind, such as the reloaded daily rows and the
 * restored export right. GroupStatisticsTests calls the grouping and date-range helpers directly
 * on small hand-built tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GalnoLin.DataSearch;
using GalnoLin.entity;
using NPOI.SS.UserModel;
using PresentationControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What a user does with the open table 玉米现货价格 (daily, 2025-10-01 to 10-30, 锦州港 empty on
    /// 10-11), through the table control the data search page made for it.
    /// </summary>
    public class TableTabRun
    {
        /// <summary>The default export folder the session's Data\MyExcelData.xml names.</summary>
        public static readonly string ExportFolder = Path.Combine(Path.GetTempPath(), "client_exports");
        /// <summary>
        /// Each field holds the outcome of one step and is only ever set in the constructor, so
        /// every fact reads the result of the same single run.
        /// </summary>
        public readonly int FilteredRows, ResetRows;
        public readonly bool ColumnHiddenAfterUncheck;
        public readonly string Tip;
        public readonly string[] MonthAverage;
        public readonly string WeekChartRange;
        public readonly string ExportFile;
        public readonly string[][] ExportCells;
        public readonly int ExportsRecorded;
        public readonly XElement Listed;
        public readonly string VersionAfterUpdate;
        public readonly bool UpdatedFileIsAWorkbook;
        public readonly bool ExportRefused;
        public readonly bool ShareShown, ShareHidden;
        public readonly string Correction;

        /// <summary>
        /// Every step goes through run.Ui so that controls are touched on the thread that owns
        /// them. Private handlers are reached through DataSearchRun.Call or reflection, and nothing
        /// here is reset between steps.
        /// </summary>
        public TableTabRun(DataSearchRun run, TreeNode node)
        {
            // The local copy is fetched again, whatever another test left in it.
            run.Ui(() => GalnoLin.IO.LocalTableVersion.DeleteByID(102, GalnoLin.IO.DBNative.GetInstance().CONNECTION));
            var tab = run.Open(node);
            var control = (DataSearchUserControl)run.Ui(() => tab.Tag);
            var grid = DataSearchRun.Grid(tab);
            Func<int> rows = () => run.Ui(() => grid.Rows.Count);

            run.Ui(() =>
            {
                DataSearchRun.Field<DateTimePicker>(control, "dateTimePicker1").Value = new DateTime(2025, 10, 10);
                DataSearchRun.Field<DateTimePicker>(control, "dateTimePicker2").Value = new DateTime(2025, 10, 19);
            });
            // The picker range 10-10 to 10-19 takes in both ends, so the filter leaves 10 rows.
            // Reloading afterwards restores all 30 days.
            FilteredRows = rows();
            run.Ui(() => DataSearchRun.Call(control, "reloadButton_Click"));
            ResetRows = rows();

            run.Ui(() => DataSearchRun.Field<CheckBoxComboBox>(control, "checkBoxComboBox1").CheckBoxItems.First(x => x.Text == "锦州港").Checked = false);
            // Unchecking the item in the combo box should hide the matching grid column. The item
            // is checked again at once, so that the export later still holds both columns.
            ColumnHiddenAfterUncheck = run.Ui(() => !grid.Columns["锦州港"].Visible);
            run.Ui(() => DataSearchRun.Field<CheckBoxComboBox>(control, "checkBoxComboBox1").CheckBoxItems.First(x => x.Text == "锦州港").Checked = true);

            // 10-30, 10-29 and 10-28 of 大连港.
            Tip = run.Ui(() =>
            {
                // Rows run newest first, so rows 0 to 2 are 10-30, 10-29 and 10-28. Setting
                // CurrentCell first and then adding rows 1 and 2 leaves three selected cells.
                grid.CurrentCell = grid.Rows[0].Cells["大连港"];
                for (int i = 1; i < 3; i++)
                    grid.Rows[i].Cells["大连港"].Selected = true;
                // The change handler is invoked directly so that the tip is worked out for the
                // whole selection. The facts expect a count of 3, a sum of 6868 and an average of
                // 6868 / 3 = 2289.33.
                control.GetType().GetMethod("norronorDataGrid1_CurrentCellChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { grid, EventArgs.Empty });
                return grid.TipText;
            });

            ExportFile = Path.Combine(ExportFolder, "玉米现货价格导出.xls");
            // The server's log count is taken before the export so that only new
            // /click/downrecord.do lines are counted.
            var exports = CoreServerFixture.LogLines("/click/downrecord.do");
            Save(run, () => DataSearchRun.Call(control, "exportDataButton_Click"), ExportFile);
            // WaitFor keeps polling while the lambda returns null, that is, until the log grows.
            // The difference is then parsed, and the fact expects exactly one record.
            ExportsRecorded = int.Parse(ClientSession.WaitFor(() => CoreServerFixture.LogLines("/click/downrecord.do") > exports ? (CoreServerFixture.LogLines("/click/downrecord.do") - exports).ToString() : null));
            ExportCells = Cells(ExportFile);
            var list = Path.Combine(Application.StartupPath, "Data", "MyExcelData.xml");
            // The export must also be listed in MyExcelData.xml, matched by file name, with the
            // table's ID and data tree.
            Listed = XDocument.Load(list).Root.Elements("ExcelData").First(x => x.Attribute("FileName").Value == Path.GetFileName(ExportFile));

            // A rise of the server's version rewrites the listed file, as MainForm starts it.
            var doc = XDocument.Load(list);
            // Setting the stored tableversion to "old" and overwriting the file with plain text
            // leaves UpdateExcel a version mismatch. It should then fetch the table again and
            // rewrite the file as a workbook.
            doc.Root.Elements("ExcelData").First(x => x.Attribute("ID").Value == "102").Attribute("tableversion").Value = "old";
            doc.Save(list);
            File.WriteAllText(ExportFile, "old");
            run.Ui(() => new UpdateExcelData().UpdateExcel());
            VersionAfterUpdate = XDocument.Load(list).Root.Elements("ExcelData").First(x => x.Attribute("ID").Value == "102").Attribute("tableversion").Value;
            // Cells returns an empty array for a file that cannot be read as a workbook, so the
            // "old" text gives 0. A rewritten export holds a header, 30 data rows and footnotes,
            // which is more than 30 rows.
            UpdatedFileIsAWorkbook = Cells(ExportFile).Length > 30;

            // Without the export right nothing is asked or written.
            RemoteUser.exportpermission = 0;
            var dialogs = 0;
            // Open forms nested in CommonDialog are counted right after the click, and zero means
            // no save dialog was raised. The export right is set back to 1 afterwards, since later
            // steps do not depend on refusal.
            run.Ui(() => { DataSearchRun.Call(control, "exportDataButton_Click"); dialogs = Application.OpenForms.Cast<Form>().Count(x => x.GetType().DeclaringType == typeof(CommonDialog)); });
            ExportRefused = dialogs == 0;
            RemoteUser.exportpermission = 1;

            var share = DataSearchRun.Field<GroupBox>(control, "share");
            // The same button shows the share group box with its picture and then hides it again,
            // so it is clicked twice.
            run.Ui(() => DataSearchRun.Call(control, "shareButton_Click"));
            ShareShown = run.Ui(() => share.Visible && DataSearchRun.Field<PictureBox>(control, "sharepictureBox1").Image != null);
            run.Ui(() => DataSearchRun.Call(control, "shareButton_Click"));
            ShareHidden = run.Ui(() => !share.Visible);

            // The average menu's item for a period.
            Action<string> averageBy = period => run.Ui(() =>
            {
                var menu = DataSearchRun.Field<ContextMenuStrip>(control, "contextMenuStrip_statisticaldata");
                var average = (ToolStripMenuItem)menu.Items["平均值"];
                average.DropDownItems.Cast<ToolStripItem>().First(x => x.Text == period).PerformClick();
            });
            // The month average menu: 大连港 over 30 days, 锦州港 over its 29 values.
            averageBy("月");
            // Each grid row is flattened into a comma-joined list of its formatted cells. All 30
            // days fall in October, so a single month row is expected.
            MonthAverage = run.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray());

            // The week average up to 10-19 shows the weeks of 10-13, 10-06 and 09-29; a chart of
            // the three takes its range from them.
            averageBy("周");
            // The end date is set to 10-19 after the week average, so that the weeks shown, and
            // the rows selected next, are those up to 10-19.
            run.Ui(() => DataSearchRun.Field<DateTimePicker>(control, "dateTimePicker2").Value = new DateTime(2025, 10, 19));
            WeekChartRange = run.Ui(() =>
            {
                grid.ClearSelection();
                for (int i = 0; i < 3; i++)
                    grid.Rows[i].Cells["大连港"].Selected = true;
                // The chart is built from the three selected week cells, and its begin and end
                // times give the range that is checked, 20250929-20251013. The chart is then
                // closed so that it does not carry over.
                DataSearchRun.Call(control, "generateGridsButton_Click");
                var chart = GalnoLin.Analysis.AnalysisChart.GetInstance();
                var range = chart.ChartForm.BeginTime.ToString("yyyyMMdd") + "-" + chart.ChartForm.EndTime.ToString("yyyyMMdd");
                chart.Close();
                return range;
            });
            // A reload brings back the daily rows, so row 1 below is 10-29 again.
            run.Ui(() => DataSearchRun.Call(control, "reloadButton_Click"));

            var corrections = Path.Combine(CoreServerFixture.Work, "corrections.txt");
            // Only lines added after this count are treated as the new correction. A missing file
            // counts as 0 lines.
            var before = File.Exists(corrections) ? File.ReadAllLines(corrections).Length : 0;
            run.Ui(() => { grid.ClearSelection(); grid.Rows[1].Cells["大连港"].Selected = true; });
            // Later is used because the menu item opens ChangeErrorDataForm and the test has to
            // find that form and fill it in while it is open.
            run.Later(() => DataSearchRun.Call(control, "toolStripMenuItem3_Click"));
            var form = ClientSession.WaitFor(() => run.Ui(() => Application.OpenForms.OfType<ChangeErrorDataForm>().FirstOrDefault()));
            run.Ui(() =>
            {
                DataSearchRun.Field<TextBox>(form, "newValueBox").Text = "2290";
                form.GetType().GetMethod("Send", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, null);
            });
            // The line written is tab-separated: table ID, column, date, old value 2285, new value
            // 2290 and the user name.
            Correction = ClientSession.WaitFor(() => File.Exists(corrections) && File.ReadAllLines(corrections).Length > before ? File.ReadAllLines(corrections).Last() : null);
        }

        /// <summary>
        /// Runs what opens a save dialog, then types the path into it and presses Save.
        /// </summary>
        internal static void Save(DataSearchRun run, Action open, string path)
        {
            // The opening action is queued with Later rather than run through Ui, and the dialog
            // is then polled for among the open forms.
            run.Later(open);
            var dialog = ClientSession.WaitFor(() => run.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().DeclaringType == typeof(CommonDialog))));
            run.Ui(() =>
            {
                var controls = DataSearchRun.Descendants(dialog).ToList();
                // The only plain ComboBox with DropDown style is taken as the file-name box. The
                // Save button is matched in either English or Chinese text.
                controls.OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                controls.OfType<Button>().First(x => x.Text.Contains("Save") || x.Text.Contains("保存")).PerformClick();
            });
            // Save returns only once the file exists and is not empty.
            ClientSession.WaitFor(() => File.Exists(path) && new FileInfo(path).Length > 0 ? path : null);
        }

        /// <summary>
        /// Reads the first sheet as rows of strings. Numeric cells go through ToString, and other
        /// cells are read as strings. A missing row becomes an empty array, and any failure while
        /// opening or reading gives an empty array of rows.
        /// </summary>
        static string[][] Cells(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                    return Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => sheet.GetRow(i) == null ? new string[0]
                        : sheet.GetRow(i).Cells.Select(c => c.CellType == CellType.Numeric ? c.NumericCellValue.ToString() : c.StringCellValue).ToArray()).ToArray();
                }
            }
            catch (Exception)
            {
                return new string[0][];
            }
        }
    }

    /// <summary>
    /// The facts share one TableTabRun taken from the session, so the UI steps run once and not
    /// once per fact.
    /// </summary>
    [Collection("Windows")]
    public class TableTabTests
    {
        readonly TableTabRun run;

        public TableTabTests(ClientSession session)
        {
            run = session.DataSearch.TableTab;
        }

        [Fact]
        public void TheDateRangeFiltersTheRowsAndResetBringsThemBack()
        {
            Assert.Equal(10, run.FilteredRows);
            Assert.Equal(30, run.ResetRows);
        }

        [Fact]
        public void AnUncheckedColumnIsHidden()
        {
            Assert.True(run.ColumnHiddenAfterUncheck);
        }

        [Fact]
        public void TheSelectionTipCountsSumsAndAverages()
        {
            Assert.Contains("3", run.Tip);
            Assert.Contains("6868", run.Tip.Replace(",", ""));
            Assert.Contains("2289.33", run.Tip.Replace(",", ""));
        }

        [Fact]
        public void TheMonthAverageSkipsTheEmptyCell()
        {
            Assert.Equal(new[] { "2025年10月,2,249.23,2,264.72" }, run.MonthAverage);
        }

        [Fact]
        public void AChartOfAFilteredWeekAverageSpansTheSelectedWeeks()
        {
            Assert.Equal("20250929-20251013", run.WeekChartRange);
        }

        [Fact]
        public void AnExportWritesTheVisibleTableWithItsEmptyMarkAndFootnotesAndIsRecorded()
        {
            Assert.Equal(new[] { "时间", "大连港", "锦州港" }, run.ExportCells[0]);
            Assert.Equal(new[] { "2025年10月30日", "2295", "2310" }, run.ExportCells[1]);
            // Row 20 is the 20th data row counted from 10-30, which is 10-11. That is the day 锦州港
            // is empty, and the export writes "-" there.
            Assert.Equal("-", run.ExportCells[20][2]);
            Assert.Contains(run.ExportCells, row => row.Length > 0 && row[0].Contains("示例数据中心"));
            Assert.Equal(1, run.ExportsRecorded);
            Assert.Equal("102", run.Listed.Attribute("ID").Value);
            Assert.Equal("种植业-粮食-玉米-玉米现货价格", run.Listed.Attribute("DataTree").Value);
        }

        [Fact]
        public void AListedExportIsRewrittenWhenTheServersVersionRises()
        {
            Assert.NotEqual("old", run.VersionAfterUpdate);
            Assert.True(run.UpdatedFileIsAWorkbook);
        }

        [Fact]
        public void AUserWithoutTheExportRightIsRefused()
        {
            Assert.True(run.ExportRefused);
        }

        [Fact]
        public void TheShareBoxShowsTheCodeAndCloses()
        {
            Assert.True(run.ShareShown);
            Assert.True(run.ShareHidden);
        }

        [Fact]
        public void ACorrectedValueIsSentToTheServer()
        {
            Assert.Equal("102\t大连港\t20251029\t2285\t2290\tdemo", run.Correction);
        }
    }

    public class GroupStatisticsTests
    {
        /// <summary>
        /// Builds a two-column table from alternating time-key and value arguments, so the argument
        /// count must be even.
        /// </summary>
        static DataTable Daily(params object[] timesAndValues)
        {
            var table = new DataTable();
            table.Columns.Add("时间", typeof(string));
            table.Columns.Add("价格", typeof(double));
            for (int i = 0; i < timesAndValues.Length; i += 2)
                table.Rows.Add(timesAndValues[i], timesAndValues[i + 1]);
            return table;
        }

        static string[] Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).ToArray();
        }

        [Fact]
        public void PeriodsBreakAtWeekMonthAndQuarterBoundaries()
        {
            // Sunday 2025-03-30, Monday 03-31, Tuesday 04-01.
            var days = Daily("20250330", 1.0, "20250331", 2.0, "20250401", 4.0);
            // The Sunday 03-30 falls in the week that starts Monday 03-24. The week of 03-31
            // averages (2 + 4) / 2 = 3, and rows come newest first.
            Assert.Equal(new[] { "20250331=3", "20250324=1" }, Rows(new GroupStatisticsOfAverage().GroupStatisticsOfDate(days, Norronor.Core.Query.Group.GroupType.Week)));
            // Month totals split at the month boundary: April is 4 and March is 1 + 2 = 3.
            // Quarters split the same way, so Q1 and Q2 give two rows, and the whole year has a
            // minimum of 1.
            Assert.Equal(new[] { "202504=4", "202503=3" }, Rows(new GroupStatisticsOfTotal().GroupStatisticsOfDate(days, Norronor.Core.Query.Group.GroupType.Month)));
            Assert.Equal(2, new GroupStatisticsOfMax().GroupStatisticsOfDate(days, Norronor.Core.Query.Group.GroupType.Quarter).Rows.Count);
            Assert.Equal(new[] { "2025=1" }, Rows(new GroupStatisticsOfMin().GroupStatisticsOfDate(days, Norronor.Core.Query.Group.GroupType.Year)));
        }

        [Fact]
        public void TheYearSplitLinesUpDaysAcrossALeapAndAShortYear()
        {
            var days = Daily("20250301", 5.0, "20250228", 4.0, "20240301", 3.0, "20240229", 2.0, "20240228", 1.0);
            // The years are laid side by side on a single leap-year calendar keyed as 2016 dates.
            // 2025 has no 02-29, so that cell in the 20160229 row stays empty.
            var split = new GroupStatistics().GroupYearOnYearBasis(days, "0101");
            Assert.Equal(new[] { "时间", "价格2025年", "价格2024年" }, split.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "20160301,5,3", "20160229,,2", "20160228,4,1" }, split.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        [Fact]
        public void TheDateRangeKeepsTheRowsWhoseTimeKeysFallInIt()
        {
            var years = Daily("2019", 1.0, "2020", 2.0, "2021", 3.0, "2022", 4.0);
            // Year keys such as "2020" fall in the range from 2020-01-01 to 2021-12-31, so 2019
            // and 2022 drop out. The sort string orders what is left newest first.
            var kept = GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(new DateTime(2020, 1, 1), new DateTime(2021, 12, 31), years, "时间 Desc");
            Assert.Equal(new[] { "2021=3", "2020=2" }, Rows(kept));
            var months = Daily("202001", 1.0, "202002", 2.0, "202003", 3.0);
            Assert.Equal(new[] { "202002=2" }, Rows(GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(new DateTime(2020, 2, 1), new DateTime(2020, 2, 29), months, "时间 Desc")));
        }
    }
}
