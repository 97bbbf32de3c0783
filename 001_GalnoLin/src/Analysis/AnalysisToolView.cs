/*
 * Shows the analysis gallery's charts for a variety and theme picked from two drop-down lists
 * above the inherited chart grid. Setting DataAnalysisCollection fills the variety list, and
 * picking a variety fills the theme list. Picking a theme runs ShowTheme, which hands that theme's
 * charts to the base view and asks Addmap_items to load them. The first theme is shown through a
 * queued call once the control's handle exists, and RelayoutSingleChart only accepts charts of the
 * theme now shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 分析图库：按品种和主题显示 Data\NorronorFxData.xml 中的图表。
    /// 图表网格、搜索、双击编辑和导出与“我的图库”相同。
    /// </summary>
    public class AnalysisToolView : AnalysisMyCharView
    {
        public class ChartInformation
        {
            public XmlElement XMLInformation;
            public Chart XMLchart;
            public string XmlChartName;
        }

        public class SupplyAndDemandItem
        {
            public string infoText;
            public List<ChartInformation> XMLCharts;
        }

        public delegate void AddMapItems(string variety, string theme);
        public delegate void ReSetNorronorFxChart(string variety, string theme, string chart_name);

        /// <summary>
        /// 载入一个品种和主题的全部图表
        /// </summary>
        public AddMapItems Addmap_items;
        /// <summary>
        /// 重新载入一个图表
        /// </summary>
        public ReSetNorronorFxChart reSetNorronorFxChart;

        private ComboBox varietyBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private ComboBox themeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private Label infoLabel = new Label { AutoSize = true, Margin = new Padding(12, 8, 0, 0) };
        private Dictionary<string, Dictionary<string, SupplyAndDemandItem>> dataAnalysisCollection;

        public AnalysisToolView()
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.AddRange(new Control[] { varietyBox, themeBox, infoLabel });
            // 图表网格放在品种和主题栏之下
            Controls[0].Top = bar.Height;
            Controls.Add(bar);
            // Replacing the theme list moves its selection onto the new list, so a variety change
            // ends in ShowTheme for one of that variety's themes.
            varietyBox.SelectedIndexChanged += (sender, e) => themeBox.DataSource = dataAnalysisCollection[varietyBox.Text].Keys.ToList();
            themeBox.SelectedIndexChanged += (sender, e) => ShowTheme();
            // The base view names only the chart, so the current variety and theme are added here
            // and a reload always targets the theme on screen.
            reSetChart = chart_name => reSetNorronorFxChart(varietyBox.Text, themeBox.Text, chart_name);
            HandleCreated += ShowFirstTheme;
        }

        /// <summary>
        /// 品种 → 主题 → 图表
        /// </summary>
        public Dictionary<string, Dictionary<string, SupplyAndDemandItem>> DataAnalysisCollection
        {
            get { return dataAnalysisCollection; }
            set
            {
                dataAnalysisCollection = value;
                varietyBox.DataSource = value.Keys.ToList();
            }
        }

        /// <summary>
        /// 分析页先显示本视图再接上 Addmap_items，所以首次显示之后才载入所选主题
        /// </summary>
        private void ShowFirstTheme(object sender, EventArgs e)
        {
            // This is unhooked first so a recreated handle does not show the theme again, and
            // BeginInvoke defers ShowTheme until the current message has been handled.
            HandleCreated -= ShowFirstTheme;
            BeginInvoke(new MethodInvoker(ShowTheme));
        }

        /// <summary>
        /// 显示所选主题的图表，并载入其中尚无数据的图表
        /// </summary>
        private void ShowTheme()
        {
            SupplyAndDemandItem item = dataAnalysisCollection[varietyBox.Text][themeBox.Text];
            infoLabel.Text = item.infoText;
            // Chart names must be unique within a theme, or ToDictionary throws ArgumentException.
            myChartInforamtionCollection = item.XMLCharts.ToDictionary(d => d.XmlChartName);
            LoadIntoMyChartViews(this, EventArgs.Empty);
            if (Addmap_items != null)
            {
                Addmap_items(varietyBox.Text, themeBox.Text);
            }
        }

        /// <summary>
        /// 像用户那样选出品种和主题（例如网页要求的主题），选中的主题随即载入
        /// </summary>
        public void ShowTheme(string variety, string theme)
        {
            // Setting the variety refills the theme list before the theme is picked, and picking
            // the theme then raises ShowTheme.
            varietyBox.SelectedItem = variety;
            themeBox.SelectedItem = theme;
        }

        /// <summary>
        /// 换上载入后的图表；别的主题的线程载入的图表只留在缓存里
        /// </summary>
        public new void RelayoutSingleChart(string chartName)
        {
            // This looks only in the theme now selected, so a name from another theme gives null
            // and nothing is laid out again.
            ChartInformation chart = dataAnalysisCollection[varietyBox.Text][themeBox.Text].XMLCharts.FirstOrDefault(d => d.XmlChartName == chartName);
            if (chart != null)
            {
                // This replaces the entry that the base view looks up by name when it lays the
                // chart out.
                myChartInforamtionCollection[chartName] = chart;
                base.RelayoutSingleChart(chartName);
            }
        }
    }
}
