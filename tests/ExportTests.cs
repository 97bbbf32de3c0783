/*
 * Checks the spreadsheet export of LocalDataService and the time helpers of DateTimeUtils. The
 * theory builds a one-row day table and exports it to .xls and .xlsx in the temp folder. It reads
 * the file back with NPOI and checks the header, the time in month format, a number, a blank for
 * NaN and a remark line. The facts check the format strings for each time and group type, and
 * which time strings count as valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norronor.Core.Entity;
using Norronor.Core.Service;
using Norronor.Core.Utils;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class ExportTests
    {
        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void ExportWritesHeadersFormattedTimesNumbersAndRemarks(string extension)
        {
            var table = QueryTests.DayTable("2015-03-01", 2.5d, double.NaN);
            // Without id the columns are 时间, 价格 and 产量, so 价格 is cell 1 and the NaN 产量 is cell 2.
            table.Columns.Remove("id");
            // The file name is also the expected sheet name.
            var path = Path.Combine(Path.GetTempPath(), "export_test" + extension);
            new LocalDataService().Export(table, path, new List<string> { "表名：玉米", "周期：月度" }, DateTimeUtils.GetDateTimeFormat(TimeType.Month));

            using (var stream = File.OpenRead(path))
            {
                var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                Assert.Equal("export_test" + extension, sheet.SheetName);
                Assert.Equal("价格", sheet.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("2015年03月", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal(2.5d, sheet.GetRow(1).GetCell(1).NumericCellValue);
                Assert.Equal(CellType.Blank, sheet.GetRow(1).GetCell(2).CellType);
                Assert.Equal("周期：月度", sheet.GetRow(6).GetCell(0).StringCellValue);
            }
        }

        [Fact]
        public void TimeFormatsFollowTheTimeTypeTheGroupAndTheSplitMode()
        {
            Assert.Equal("yyyy年", DateTimeUtils.GetDateTimeFormat(TimeType.Year));
            // A quarter time is shown by its month; 201505 becomes 1 May 2015 below.
            Assert.Equal("yyyy年MM月", DateTimeUtils.GetDateTimeFormat(TimeType.Quarter));
            Assert.Equal("yyyy年MM月dd日", DateTimeUtils.GetDateTimeFormat(TimeType.Week));
            Assert.Equal("yyyy年MM月", DateTimeUtils.GetDateTimeFormat(Norronor.Core.Query.Group.GroupType.Quarter));
            Assert.Equal("MM月dd日", DateTimeUtils.GetDateTimeFormatOnSplitMode(TimeType.Day));
            Assert.Equal(new DateTime(2015, 5, 1), DateTimeUtils.IntTimeToDateTime(201505, TimeType.Quarter));
            Assert.Equal(new DateTime(2015, 5, 9), DateTimeUtils.IntTimeToDateTime(20150509, TimeType.Week));
        }

        [Fact]
        public void TimeStringsMustFitTheTimeTypeAndBeRealDates()
        {
            Assert.True(DateTimeUtils.IsValidDateTimeString("2015", TimeType.Year));
            Assert.True(DateTimeUtils.IsValidDateTimeString("201512", TimeType.Quarter));
            Assert.False(DateTimeUtils.IsValidDateTimeString("201513", TimeType.Month));
            Assert.False(DateTimeUtils.IsValidDateTimeString("2015", TimeType.Day));
            // 18991231 is rejected although it is a real date, just as four digits are rejected
            // for a day type.
            Assert.False(DateTimeUtils.IsValidDateTimeString("18991231", TimeType.Day));
            Assert.False(DateTimeUtils.IsValidDateTimeString("2015年1", TimeType.Month));
        }
    }
}
