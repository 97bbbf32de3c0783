using System;
using Norronor.Core.Entity;
using Norronor.Core.Query.Group;

namespace Norronor.Core.Utils
{
    /// <summary>
    /// Time keys of the data tables: yyyy for years, yyyyMM for months and quarters, yyyyMMdd for
    /// weeks and days.
    /// </summary>
    public static class DateTimeUtils
    {
        public static DateTime IntTimeToDateTime(int time, TimeType timeType)
        {
            switch (timeType)
            {
                case TimeType.Year: return new DateTime(time, 1, 1);
                case TimeType.Month:
                case TimeType.Quarter: return new DateTime(time / 100, time % 100, 1);
                default: return new DateTime(time / 10000, time / 100 % 100, time % 100);
            }
        }

        /// <summary>
        /// Format of the time column when a table is exported.
        /// </summary>
        public static string GetDateTimeFormat(TimeType timeType)
        {
            switch (timeType)
            {
                case TimeType.Year: return "yyyy年";
                case TimeType.Month:
                case TimeType.Quarter: return "yyyy年MM月";
                default: return "yyyy年MM月dd日";
            }
        }

        /// <summary>
        /// Format of the time column after a group calculation: one row per group start.
        /// </summary>
        public static string GetDateTimeFormat(GroupType groupType)
        {
            switch (groupType)
            {
                case GroupType.Year: return "yyyy年";
                case GroupType.Month:
                case GroupType.Quarter: return "yyyy年MM月";
                default: return "yyyy年MM月dd日";
            }
        }

        /// <summary>
        /// A split table's rows carry stand-in years (see DataSpiltFilter), so only month and day
        /// are shown.
        /// </summary>
        public static string GetDateTimeFormatOnSplitMode(TimeType timeType)
        {
            return timeType == TimeType.Month || timeType == TimeType.Quarter ? "MM月" : "MM月dd日";
        }

        /// <summary>
        /// Year needs yyyy, Month or Quarter need yyyyMM, Week or Day need yyyyMMdd; the string must
        /// then also pass the date check below.
        /// </summary>
        public static bool IsValidDateTimeString(string date, TimeType timeType)
        {
            /*时间格式是否符合查询要求*/
            int date_length = date.Length;
            if (((timeType == TimeType.Year) && (date_length == 4)) || (((timeType == TimeType.Month) || (timeType == TimeType.Quarter)) && (date_length == 6)) || (((timeType == TimeType.Day) || (timeType == TimeType.Week)) && (date_length == 8)))
            {
                if (IsValidDate(date))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsValidDate(string date)
        {
            bool res = true;
            try
            {
                DateTime dt = new DateTime();
                string[] formats = { "yyyyMMdd" };
                //转换字符串，当时间是类似于20050000这样的时，转换成20050101
                if (!DateTime.TryParseExact(date.PadRight(8, 'a').Replace("aa", "01"), formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    res = false;
                }
                // The year must lie in 1900..2999; a non-numeric prefix throws and gives false.
                if ((Convert.ToDouble(date.Substring(0, 4)) > 2999) || (Convert.ToDouble(date.Substring(0, 4)) < 1900))
                {
                    res = false;
                }
            }
            catch
            {
                res = false;
            }
            return res;
        }
    }
}
