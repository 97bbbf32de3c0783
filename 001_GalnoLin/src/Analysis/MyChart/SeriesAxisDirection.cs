/*
 * Chooses which Y axis a data series is plotted against.
 */
namespace GalnoLin.Analysis.MyChart
{
    /// <summary>
    /// 数据序列所用的Y轴：左轴（主轴）或右轴（次轴）
    /// </summary>
    public enum SeriesAxisDirection
    {
        Left,
        Right
    }
}
