/*
 * Holds the display settings of one chart curve as a value type: chart type, name, which chart Y
 * axis it uses, color, physical unit, and two string fields, malines and isHide.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// <para>2011.08.10 添加</para>
    /// <para>lineType:曲线类型(折线，柱状等曲线表现方式类型属性)</para>
    /// <para>name:曲线名</para>
    /// <para>yType: Y轴类型属性,决定曲线使用哪个Y轴,左或右</para>
    /// <para>color: 曲线颜色属性</para>
    /// <para>unit: 曲线所属特性对应的物理单位</para>
    /// <para>isHide:隐藏状态标志属性。</para>
    /// </summary>
    public struct LineProperty
    {
        /// <summary>
        /// Y轴值，决定曲线属于左边还是右边Y轴。
        /// 2011.08.10 添加
        /// </summary>
        public enum LineAxisYType
        {
            Left, Right
        }

        /// <summary>
        /// Shared default with an empty name and Color.Empty; the other fields keep their defaults,
        /// so unit, malines and isHide are null.
        /// </summary>
        public static LineProperty Empty = new LineProperty { name = string.Empty, color = Color.Empty };

        public SeriesChartType lineType;
        public string name;
        public AxisType yType;
        public Color color;
        public string unit;
        public string malines;
        public string isHide;
    }
}
