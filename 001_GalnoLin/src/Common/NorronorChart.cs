/*
 * A Chart subclass that defines nothing of its own beyond an empty constructor.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GalnoLin.Common
{
    /// <summary>
    /// 绘制图表
    /// </summary>
    public class NorronorChart : Chart
    {
        public NorronorChart()
        {
        }
    }
}
