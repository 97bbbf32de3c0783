using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PresentationControls
{
    /// <summary>
    /// A drop-down window that hosts one control (the CheckBoxComboBox list container) through a
    /// ToolStripControlHost. The hosted control becomes a direct child of this popup, which is
    /// what CheckBoxComboBoxListControlContainer and CheckBoxComboBoxListControl rely on when they
    /// call ProcessResizing from their WndProc.
    /// </summary>
    [ToolboxItem(false)]
    public class Popup : ToolStripDropDown
    {
        private Control _Content;
        private ToolStripControlHost _Host;

        public Popup(Control content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            _Content = content;
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            DropShadowEnabled = false;

            _Host = new ToolStripControlHost(content);
            // TopLeft keeps the hosted control at 0,0 of the popup while its size changes.
            _Host.ControlAlign = ContentAlignment.TopLeft;
            _Host.AutoSize = false;
            _Host.Padding = Padding.Empty;
            _Host.Margin = Padding.Empty;
            Items.Add(_Host);
            Size = content.Size;
        }

        /// <summary>
        /// Opens the popup under the owner control, with the hosted control sized to size.
        /// </summary>
        internal void Show(Control owner, Size size)
        {
            Size = size;
            _Host.Size = size;
            _Content.Bounds = new Rectangle(Point.Empty, size);
            Show(owner, new Point(0, owner.Height));
        }

        /// <summary>
        /// Called by the hosted controls for every message they receive. The popup has a fixed
        /// size set in Show, so it handles no sizing message and always returns false: the message
        /// then goes on to the control's own window procedure.
        /// </summary>
        public bool ProcessResizing(ref Message m)
        {
            return false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Keeps the host, and with it the hosted control, filling the popup.
            if (_Host != null && _Host.Size != Size)
            {
                _Host.Size = Size;
                _Content.Bounds = new Rectangle(Point.Empty, Size);
            }
        }
    }
}
