/*
 * Keeps one clickable tab per formula placed on the chart and asks the chart, through events, to
 * insert a curve or to clear all curves. InsertFormula and clicks on dimmed tabs both end in
 * Insert, which raises insertEvent and marks the tab shown. AnalysisTabCard_Clear only dims the
 * tabs, while the Clear label disposes them and raises tabChardChanged. Each tab's Shown flag is
 * the card's only record of which curves are on the chart.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalnoLin.Analysis.Formula;
using GalnoLin.Analysis.MyChart;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 图表生成器左侧的曲线卡片：每个插入图表的公式一个标签。
    /// 标签亮显表示曲线在图表上；图表被清空（AnalysisTabCard_Clear）后标签变暗，点击变暗的标签把该曲线重新插入图表。
    /// “清空”删除所有标签并通知图表一并清空（tabChardChanged）。
    /// </summary>
    public class AnalysisTabCard : UserControl
    {
        /// <summary>
        /// 插入图表的一条曲线：公式及其名称、单位、来源
        /// </summary>
        public class FORMULA_INFO
        {
            /// <summary>
            /// Copied from the formula when its tab is created and not refreshed later.
            /// </summary>
            public BaseFormula formula;
            public string Name;
            public string Unit;
            public string Source;
        }

        public delegate void TabChardChangedEventHandler();

        /// <summary>
        /// 把卡片上已有的曲线重新插入图表之前触发，图表可借此清除与之不符的图形
        /// </summary>
        public event EventHandler InsertOwner;
        /// <summary>
        /// 要求图表插入一条曲线
        /// </summary>
        public event EventHandler<CustomEventArgs<FORMULA_INFO>> insertEvent;
        /// <summary>
        /// 卡片上的标签被清空
        /// </summary>
        public event TabChardChangedEventHandler tabChardChanged;

        /// <summary>
        /// PaintTab chooses between these by comparing a tab with the selected field.
        /// </summary>
        private static readonly Color TabColor = Color.FromArgb(66, 98, 138), SelectedColor = Color.FromArgb(98, 140, 192);
        private static readonly Color ShownText = Color.White, HiddenText = Color.FromArgb(150, 168, 192);

        private class Tab : Label
        {
            public FORMULA_INFO Info;
            public bool Shown;
        }

        private readonly FlowLayoutPanel tabs = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Null after InitTabCard until the next tab is selected.
        /// </summary>
        private Tab selected;

        public AnalysisTabCard()
        {
            BackColor = Color.FromArgb(51, 77, 111);
            Panel header = new Panel { Dock = DockStyle.Top, Height = 32 };
            header.Controls.Add(new Label { Text = "图表曲线", Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) });
            Label clear = new Label { Text = "清空", Dock = DockStyle.Right, Width = 44, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Cursor = Cursors.Hand };
            clear.Click += (sender, e) =>
            {
                // An empty card raises no tabChardChanged.
                if (tabs.Controls.Count == 0) return;
                InitTabCard();
                if (tabChardChanged != null) tabChardChanged();
            };
            header.Controls.Add(clear);
            Controls.Add(tabs);
            Controls.Add(header);
            tabs.SizeChanged += (sender, e) =>
            {
                // Keeps the existing tabs as wide as the panel when it resizes.
                foreach (Control c in tabs.Controls) c.Width = TabWidth;
            };
        }

        private int TabWidth
        {
            // Subtracts the 4+4 pixel tab margins, with a floor of 40: a client width of 200 gives
            // 192, and one of 30 gives 40.
            get { return Math.Max(40, tabs.ClientSize.Width - 8); }
        }

        /// <summary>
        /// 初始化卡片：删除所有标签，不触发事件
        /// </summary>
        public void InitTabCard()
        {
            // Disposing a control removes it from its parent, so the count drops on each pass and
            // the loop ends.
            selected = null;
            while (tabs.Controls.Count > 0) tabs.Controls[0].Dispose();
        }

        /// <summary>
        /// 图表已清空：所有标签变暗，可再点击插入
        /// </summary>
        public void AnalysisTabCard_Clear()
        {
            foreach (Tab tab in tabs.Controls) PaintTab(tab, false);
        }

        /// <summary>
        /// 为公式加一个标签（同一公式已有标签则选中它）并插入图表
        /// </summary>
        public void InsertFormula(BaseFormula formula)
        {
            if (formula == null) return;
            // Every child of tabs is a Tab, so the cast holds. A formula already on the card
            // reuses its tab.
            Tab tab = tabs.Controls.Cast<Tab>().FirstOrDefault(t => t.Info.formula == formula);
            if (tab == null)
            {
                tab = new Tab
                {
                    Info = new FORMULA_INFO { formula = formula, Name = formula.FormulaName, Unit = formula.DataUnit, Source = formula.Source },
                    Text = formula.FormulaName,
                    AutoSize = false,
                    AutoEllipsis = true,
                    Size = new Size(TabWidth, 30),
                    Margin = new Padding(4, 2, 4, 2),
                    Padding = new Padding(6, 0, 0, 0),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Cursor = Cursors.Hand,
                };
                toolTip.SetToolTip(tab, string.Format("{0}\n单位：{1}\n来源：{2}", tab.Info.Name, tab.Info.Unit, tab.Info.Source));
                tab.Click += (sender, e) => OnTabClick((Tab)sender);
                tabs.Controls.Add(tab);
            }
            SelectTab(tab);
            // A new tab starts with Shown false, so it is always inserted. Unlike a click, this
            // path does not raise InsertOwner.
            if (!tab.Shown) Insert(tab);
        }

        private void OnTabClick(Tab tab)
        {
            SelectTab(tab);
            if (tab.Shown) return;
            // Raised only when a dimmed tab is clicked, and before insertEvent.
            if (InsertOwner != null) InsertOwner(this, EventArgs.Empty);
            Insert(tab);
        }

        private void Insert(Tab tab)
        {
            if (insertEvent != null) insertEvent(this, new CustomEventArgs<FORMULA_INFO> { EventParameter = tab.Info });
            // The tab is marked shown even when no handler is attached to insertEvent.
            PaintTab(tab, true);
        }

        private void SelectTab(Tab tab)
        {
            selected = tab;
            // Repaints each tab with its current Shown value, so only the new selection keeps the
            // highlight.
            foreach (Tab t in tabs.Controls) PaintTab(t, t.Shown);
            tabs.ScrollControlIntoView(tab);
        }

        private void PaintTab(Tab tab, bool shown)
        {
            tab.Shown = shown;
            tab.BackColor = tab == selected ? SelectedColor : TabColor;
            tab.ForeColor = shown ? ShownText : HiddenText;
        }
    }
}
