/*
 * Holds eight axis text boxes and turns each committed edit into one of eight events whose sender
 * is the new text. Every box, and every property setter, goes through Commit. Commit compares the
 * text with the last accepted value kept in the box's Tag and calls the raiser stored for that
 * box. Unit and interval events are always accepted. Max and min handlers may return false, and
 * the box then falls back to its Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoLin.Analysis.MyChart
{
    /// <summary>
    /// 图表坐标轴设置：左轴、右轴各有单位、间隔、最大值、最小值四个输入框。
    /// 输入框失去焦点或按回车且文字有变化时触发对应事件，事件的sender是新的文字；
    /// 最大值、最小值的处理函数返回false表示不接受，输入框恢复为原来的值。
    /// 通过属性赋值时同样触发事件（例如设置单位即改变坐标轴标题）。
    /// </summary>
    public class NorronorChartAxisAttribute : UserControl
    {
        /// <summary>
        /// 返回false表示不接受新的值
        /// </summary>
        public delegate bool AxisValueChangedEventHandler(object sender, EventArgs e);

        public event EventHandler AxisLeftUnitChanged;
        public event EventHandler AxisRightUnitChanged;
        public event EventHandler AxisLeftIntervalChanged;
        public event EventHandler AxisRightIntervalChanged;
        /// <summary>
        /// Handlers are asked in turn; the first one to return false rejects the value and the rest
        /// are skipped.
        /// </summary>
        public event AxisValueChangedEventHandler AxisLeftMaxChanged;
        public event AxisValueChangedEventHandler AxisRightMaxChanged;
        public event AxisValueChangedEventHandler AxisLeftMinChanged;
        public event AxisValueChangedEventHandler AxisRightMinChanged;

        private TextBox leftUnit, leftInterval, leftMax, leftMin;
        private TextBox rightUnit, rightInterval, rightMax, rightMin;
        // 每个输入框文字改变时调用的事件，返回是否接受；已接受的值存在输入框的Tag里
        private readonly Dictionary<TextBox, Func<string, bool>> raisers = new Dictionary<TextBox, Func<string, bool>>();

        public NorronorChartAxisAttribute()
        {
            BackColor = Color.White;
            Size = new Size(256, 185);
            // Two 119-pixel groups, the left at x 6 and the right at x 131, sit side by side in
            // the 256-pixel control.
            GroupBox left = AddGroup("左轴", 6), right = AddGroup("右轴", 131);
            leftUnit = AddBox(left, 0, "单位", t => Raise(AxisLeftUnitChanged, t));
            leftInterval = AddBox(left, 1, "间隔", t => Raise(AxisLeftIntervalChanged, t));
            leftMax = AddBox(left, 2, "最大值", t => Raise(AxisLeftMaxChanged, t));
            leftMin = AddBox(left, 3, "最小值", t => Raise(AxisLeftMinChanged, t));
            rightUnit = AddBox(right, 0, "单位", t => Raise(AxisRightUnitChanged, t));
            rightInterval = AddBox(right, 1, "间隔", t => Raise(AxisRightIntervalChanged, t));
            rightMax = AddBox(right, 2, "最大值", t => Raise(AxisRightMaxChanged, t));
            rightMin = AddBox(right, 3, "最小值", t => Raise(AxisRightMinChanged, t));
        }

        /// <summary>
        /// Setters commit too, so assigning a new value raises the matching event just as typing it
        /// would.
        /// </summary>
        public string AxisLeftUnit { get { return leftUnit.Text; } set { Commit(leftUnit, value); } }
        public string AxisLeftInterval { get { return leftInterval.Text; } set { Commit(leftInterval, value); } }
        public string AxisLeftMax { get { return leftMax.Text; } set { Commit(leftMax, value); } }
        public string AxisLeftMin { get { return leftMin.Text; } set { Commit(leftMin, value); } }
        public string AxisRightUnit { get { return rightUnit.Text; } set { Commit(rightUnit, value); } }
        public string AxisRightInterval { get { return rightInterval.Text; } set { Commit(rightInterval, value); } }
        public string AxisRightMax { get { return rightMax.Text; } set { Commit(rightMax, value); } }
        public string AxisRightMin { get { return rightMin.Text; } set { Commit(rightMin, value); } }

        private GroupBox AddGroup(string text, int x)
        {
            GroupBox group = new GroupBox { Text = text, Location = new Point(x, 4), Size = new Size(119, 174), ForeColor = Color.FromArgb(102, 102, 102) };
            Controls.Add(group);
            return group;
        }

        private TextBox AddBox(GroupBox group, int row, string caption, Func<string, bool> raiser)
        {
            // Rows 0 to 3 sit at y 24, 60, 96 and 132 inside the 174-pixel group.
            int y = 24 + row * 36;
            group.Controls.Add(new Label { Text = caption, Location = new Point(4, y + 3), Size = new Size(46, 18) });
            // An empty Tag is the first accepted value, so committing empty text raises nothing.
            TextBox box = new TextBox { Location = new Point(50, y), Size = new Size(62, 21), Tag = string.Empty };
            box.Leave += (sender, e) => Commit(box, box.Text);
            box.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter) Commit(box, box.Text);
                else if (e.KeyCode == Keys.Escape) box.Text = (string)box.Tag;
                else return;
                // Reached only for Enter and Escape, so other keys type normally.
                e.SuppressKeyPress = true;
            };
            group.Controls.Add(box);
            raisers[box] = raiser;
            return box;
        }

        /// <summary>
        /// 把文字写入输入框；与上次接受的值不同时触发事件，不被接受则恢复原值
        /// </summary>
        private void Commit(TextBox box, string text)
        {
            // A null from a property setter becomes empty text.
            text = text ?? string.Empty;
            box.Text = text;
            // Unchanged text, including a repeated Enter, raises no event.
            if (text == (string)box.Tag) return;
            // With Tag 100, typing abc into a max box whose handler returns false puts 100 back.
            if (raisers[box](text)) box.Tag = text;
            else box.Text = (string)box.Tag;
        }

        private static bool Raise(EventHandler handler, string text)
        {
            // The sender is the text, not this control, and the result is always true.
            if (handler != null) handler(text, EventArgs.Empty);
            return true;
        }

        private static bool Raise(AxisValueChangedEventHandler handler, string text)
        {
            if (handler != null)
            {
                // A multicast invocation would return only the last handler's result, so each
                // handler is called separately.
                foreach (AxisValueChangedEventHandler h in handler.GetInvocationList())
                {
                    if (!h(text, EventArgs.Empty)) return false;
                }
            }
            return true;
        }
    }
}
