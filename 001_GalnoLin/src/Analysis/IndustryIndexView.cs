using System.Windows.Forms;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 产业指数视图：分析页持有它，尚无页面显示它
    /// </summary>
    public class IndustryIndexView : Form
    {
    }
}
