/*
 * Maps a GroupType to its display label and to the IGroup that buckets rows by period.
 * GroupType.None, or any value not listed in a switch, yields an empty label and a null grouper.
 */
namespace Norronor.Core.Query.Group
{
    class GroupHelper
    {
        public static string GetGroupDisplayName(GroupType type)
        {
            string ret = string.Empty;
            switch (type) {
                case GroupType.None:
                    break;
                case GroupType.Week:
                    ret = "周";
                    break;
                case GroupType.Month:
                    ret = "月";
                    break;
                case GroupType.Quarter:
                    ret ="季度";
                    break;
                case GroupType.Year:
                    ret = "年";
                    break;
            }
            return ret;
        }
     
        /// <summary>
        /// A new grouper is created on each call. Callers must handle the null result for None
        /// before calling Group.
        /// </summary>
        public static IGroup GetGroupImplement(GroupType groupType) {
            IGroup ret = null;
            switch (groupType) {
                case GroupType.None:
                    break;
                case GroupType.Week:
                    ret = new WeekGroup();
                    break;
                case GroupType.Month:
                    ret = new MonthGroup();
                    break;
                case GroupType.Quarter:
                    ret = new QuarterGroup();
                    break;
                case GroupType.Year:
                    ret = new YearGroup();
                    break;
            }
            return ret;
        }
    }
}
