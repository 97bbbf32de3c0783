namespace GalnoLin.Ayalyse
{
    /// <summary>
    /// 图表上可绘制对象的标记接口（DataPropertyForm实现）
    /// </summary>
    public interface IDrawObject
    {
    }
}
