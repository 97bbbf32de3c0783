namespace GalnoLin.Ayalyse
{
    /// <summary>
    /// 图表上可绘制对象的标记接口（DataPropertyForm实现）
    /// </summary>
    public interface IDrawObject
    {
    }

    /// <summary>
    /// 图表线条结果视图的标记接口（CustomTableControl、SinglePicker实现）
    /// </summary>
    public interface IChartLineResultView
    {
    }
}
