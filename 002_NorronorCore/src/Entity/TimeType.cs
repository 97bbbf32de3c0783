/*
 * Time granularities with fixed numeric values; Quarter takes five, after Day.
 */
namespace Norronor.Core.Entity
{
        /// <summary>
    /// 枚举――时间类型：年、季、月、周、日
    /// </summary>
    public enum TimeType
    {
        Year = 1,
        Month = 2,
        Week = 3,
        Day = 4,
        Quarter = 5
    }
}
