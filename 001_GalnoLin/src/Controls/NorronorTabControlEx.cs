/*
 * Draws each tab itself, with an × close mark near its right edge, and closes a page through
 * TabPageClose or by removing it. WndProc keeps left-button presses on a mark away from the base
 * class, so the tab is not selected. It remembers the pressed page and closes it only when the
 * button is released over that same page's mark; ClosePageByTag takes the same route. Mouse moves
 * record the mark under the pointer in hotCloseIndex, which OnDrawItem paints red. Every close or
 * removal resets it, because tab indexes shift.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalnoLin.Controls
{
    /// <summary>
    /// 自绘标签页控件：标签按 BaseColor、BorderColor 绘制，每个标签右侧有一个关闭标记（×）。
    /// 点击关闭标记时引发 TabPageClose，sender 为该 TabPage；由事件处理者移除标签页，
    /// 没有处理者时控件自己移除。
    /// </summary>
    public class NorronorTabControlEx : TabControl
    {
        /// <summary>
        /// 关闭标记的边长
        /// </summary>
        private const int CloseMarkSize = 8;
        /// <summary>
        /// 关闭标记与标签右边缘的距离
        /// </summary>
        private const int CloseMarkMargin = 6;
        /// <summary>
        /// 标签水平内边距的最小值，保证文字右侧放得下关闭标记
        /// </summary>
        private const int MinPaddingX = CloseMarkSize + CloseMarkMargin;

        /// <summary>
        /// Colour setters below invalidate, so a change shows at once.
        /// </summary>
        private Color arrowColor = Color.Black;
        private Color baseColor = Color.White;
        private Color borderColor = Color.LightGray;
        /// <summary>
        /// 鼠标所在的关闭标记所属标签的序号，-1 表示不在任何关闭标记上
        /// </summary>
        private int hotCloseIndex = -1;
        /// <summary>
        /// 在关闭标记上按下左键的标签页，松开时仍在同一标记上才关闭
        /// </summary>
        private TabPage pressedPage;

        /// <summary>
        /// 点击标签的关闭标记或调用 ClosePageByTag 时引发，sender 为要关闭的 TabPage
        /// </summary>
        public event EventHandler TabPageClose;

        public NorronorTabControlEx()
        {
            // ResizeRedraw repaints every tab on resize, and double buffering keeps the frequent
            // redraws from flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // OwnerDrawFixed makes the control call OnDrawItem for every tab.
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            // Starts at the minimum horizontal padding of 14 (8 + 6), so each tab is at least 28
            // px wider than its text.
            base.Padding = new Point(MinPaddingX, 3);
        }

        /// <summary>
        /// 关闭标记（×）的颜色
        /// </summary>
        public Color ArrowColor
        {
            get
            {
                return arrowColor;
            }
            set
            {
                arrowColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 未选中标签的底色；透明时用控件的 BackColor
        /// </summary>
        public Color BaseColor
        {
            get
            {
                return baseColor;
            }
            set
            {
                baseColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 标签边框的颜色；透明时不画边框
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 标签内边距。水平方向不小于关闭标记所需的宽度，标签宽度由文字宽度加两倍内边距得到。
        /// </summary>
        public new Point Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                // Example: setting (6, 3) stores (14, 3); setting (20, 3) keeps 20.
                base.Padding = new Point(Math.Max(value.X, MinPaddingX), value.Y);
            }
        }

        /// <summary>
        /// 关闭 Tag 等于 tag 的第一个标签页，与点击其关闭标记相同（引发 TabPageClose）
        /// </summary>
        public void ClosePageByTag(object tag)
        {
            foreach (TabPage page in this.TabPages)
            {
                // object.Equals also matches when both are null, so ClosePageByTag(null) closes
                // the first page without a Tag.
                if (object.Equals(page.Tag, tag))
                {
                    // Returns at once, because the handler or Remove changes TabPages while this
                    // foreach is enumerating it.
                    ClosePage(page);
                    return;
                }
            }
        }

        private void ClosePage(TabPage page)
        {
            // Copied to a local, so an unsubscribe between the check and the call cannot leave a
            // null delegate to invoke.
            EventHandler handler = TabPageClose;
            if (handler != null)
            {
                // 处理者负责移除标签页（并清理与之相关的数据）
                handler(page, EventArgs.Empty);
            }
            else
            {
                this.TabPages.Remove(page);
            }
            // Indexes shift after a removal, so a kept index would paint the neighbouring tab's
            // mark red.
            hotCloseIndex = -1;
            this.Invalidate();
        }

        /// <summary>
        /// 第 index 个标签上关闭标记的位置
        /// </summary>
        private Rectangle GetCloseRect(int index)
        {
            Rectangle tab = this.GetTabRect(index);
            // Example: for a tab rect (100, 0, 80, 20), Right is 180, so the mark is (180 - 6 - 8,
            // (20 - 8) / 2, 8, 8) = (166, 6, 8, 8).
            return new Rectangle(tab.Right - CloseMarkMargin - CloseMarkSize,
                tab.Top + (tab.Height - CloseMarkSize) / 2, CloseMarkSize, CloseMarkSize);
        }

        /// <summary>
        /// 点 p 所在的关闭标记的标签序号，不在任何关闭标记上返回 -1
        /// </summary>
        private int CloseMarkIndexAt(Point p)
        {
            for (int i = 0; i < this.TabCount; i++)
            {
                Rectangle r = GetCloseRect(i);
                // The hit area is grown to 14×14, the same square that OnDrawItem fills red when
                // hot.
                r.Inflate(3, 3);
                if (r.Contains(p))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_LBUTTONUP = 0x0202;
            const int WM_LBUTTONDBLCLK = 0x0203;
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_LBUTTONUP)
            {
                long lparam = m.LParam.ToInt64();
                // lParam holds the client x in its low word and y in its high word; the short
                // casts keep them signed.
                Point p = new Point((short)(lparam & 0xFFFF), (short)((lparam >> 16) & 0xFFFF));
                int index = CloseMarkIndexAt(p);
                if (m.Msg == WM_LBUTTONUP)
                {
                    // pressedPage is cleared before closing, so a release that misses the mark
                    // still ends the press.
                    TabPage pressed = pressedPage;
                    pressedPage = null;
                    if (pressed != null)
                    {
                        // Compares the page rather than the index, so the release must land on the
                        // mark of the very page that was pressed.
                        if (index >= 0 && this.TabPages[index] == pressed)
                        {
                            ClosePage(pressed);
                        }
                        // A release after a press on a mark is swallowed, matching the swallowed
                        // press. A release with no recorded press goes on to the base class.
                        return;
                    }
                }
                else if (index >= 0)
                {
                    // 按下时不交给基类，点击关闭标记不会先选中该标签；
                    // 双击的第二下不算，免得关掉移到鼠标下的下一个标签
                    if (m.Msg == WM_LBUTTONDOWN)
                    {
                        pressedPage = this.TabPages[index];
                    }
                    return;
                }
            }
            // Other messages, and clicks outside any mark, get normal TabControl handling such as
            // selecting the clicked tab.
            base.WndProc(ref m);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // A removed tab shifts the indexes of those after it, so any hot mark is dropped.
            hotCloseIndex = -1;
            // Mono 移除选中的标签页后，SelectedIndex 指向的新标签页没有显示出来，这里补上
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                // Deferred with BeginInvoke so ShowSelectedPage runs after the removal and
                // selection change finish; BeginInvoke needs a window handle, hence the check.
                this.BeginInvoke((MethodInvoker)ShowSelectedPage);
            }
        }

        private void ShowSelectedPage()
        {
            // The control may have been disposed between posting and running.
            if (this.IsDisposed)
            {
                return;
            }
            TabPage page = this.SelectedTab;
            if (page != null && !page.Visible)
            {
                // 重新选中一次，由 TabControl 显示该页并引发 SelectedIndexChanged
                int index = this.SelectedIndex;
                // Assigning the same index again would change nothing, so going through -1 forces
                // a real selection change.
                this.SelectedIndex = -1;
                this.SelectedIndex = index;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = CloseMarkIndexAt(e.Location);
            // Invalidates only when the hot mark changes, not on every mouse move.
            if (index != hotCloseIndex)
            {
                hotCloseIndex = index;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the red highlight once the pointer leaves the control.
            if (hotCloseIndex != -1)
            {
                hotCloseIndex = -1;
                this.Invalidate();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Drawing may be requested for an index the control no longer has, for example during
            // removal.
            if (e.Index < 0 || e.Index >= this.TabCount)
            {
                return;
            }
            Graphics g = e.Graphics;
            TabPage page = this.TabPages[e.Index];
            Rectangle bounds = this.GetTabRect(e.Index);
            bool selected = e.Index == this.SelectedIndex;

            // 底色：选中的标签为白色，其余用 BaseColor（透明时用控件背景色）
            Color back = selected ? Color.White : (baseColor.A == 0 ? this.BackColor : baseColor);
            using (SolidBrush brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, bounds);
            }
            if (borderColor.A != 0)
            {
                using (Pen pen = new Pen(borderColor))
                {
                    g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Left, bounds.Top);
                    g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
                    g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                    // The selected tab's bottom edge is left open so the tab joins its page.
                    if (!selected)
                    {
                        g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                    }
                }
            }

            // 文字：左侧留出内边距，右侧让出关闭标记
            Rectangle textRect = new Rectangle(bounds.Left + 4, bounds.Top,
                bounds.Width - 4 - CloseMarkMargin - CloseMarkSize - 2, bounds.Height);
            Color textColor = page.ForeColor;
            // The text is centred in a rect 20 px narrower than the tab. Example: an 80-wide tab
            // gives 60 px from Left + 4, ending 2 px before the mark. EndEllipsis trims longer
            // text, and NoPrefix shows & as written.
            TextRenderer.DrawText(g, page.Text, this.Font, textRect, textColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

            // 关闭标记：鼠标悬停时画红色底
            Rectangle close = GetCloseRect(e.Index);
            Color markColor = arrowColor;
            // A hot mark gets the same 14×14 square as its hit area, filled red, with the × in
            // white.
            if (e.Index == hotCloseIndex)
            {
                Rectangle hot = close;
                hot.Inflate(3, 3);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(232, 17, 35)))
                {
                    g.FillRectangle(brush, hot);
                }
                markColor = Color.White;
            }
            // The smoothing mode is saved and restored, because the same Graphics is handed to
            // DrawItem subscribers afterwards.
            SmoothingMode oldMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(markColor, 1.6f))
            {
                // The two diagonals of the 8×8 square form the ×.
                g.DrawLine(pen, close.Left, close.Top, close.Right, close.Bottom);
                g.DrawLine(pen, close.Right, close.Top, close.Left, close.Bottom);
            }
            g.SmoothingMode = oldMode;

            // 让 DrawItem 的订阅者在上面继续绘制
            base.OnDrawItem(e);
        }
    }
}
