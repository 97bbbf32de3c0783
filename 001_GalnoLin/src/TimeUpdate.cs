/*
 * Bit values, so Year and Month combined give 3.
 */
namespace GalnoLin
{
    /// <summary>
    /// 数据的时间粒度；可按位组合（ResultView按位取年、月、日）
    /// </summary>
    public enum TimeUpdate
    {
        None = 0,
        Year = 1,
        Month = 2,
        Day = 4
    }
}
