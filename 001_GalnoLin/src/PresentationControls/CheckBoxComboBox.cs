using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PresentationControls
{
    /// <summary>
    /// A ComboBox whose drop-down shows one check box per item instead of the usual list.
    /// The drop-down is a Popup holding a CheckBoxComboBoxListControlContainer with a
    /// CheckBoxComboBoxListControl in it; the list control builds its check boxes from Items each
    /// time it is shown. When a box is checked or unchecked, CheckBoxCheckedChanged is raised with
    /// that box as sender and the text becomes the checked items, separated by ", ".
    /// </summary>
    public class CheckBoxComboBox : ComboBox
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        /// <summary>
        /// A click that arrives this soon (ms) after the drop-down closed is the click that
        /// closed it, and does not open it again.
        /// </summary>
        private const int ReopenDelay = 200;

        private CheckBoxComboBoxListControlContainer _Container;
        private CheckBoxComboBoxListControl _ListControl;
        private Popup _Popup;
        private CheckBoxProperties _CheckBoxProperties = new CheckBoxProperties();
        private string _DisplayMemberSingleItem = "";
        private int _PopupClosedTick;

        /// <summary>
        /// Raised when one of the check boxes in CheckBoxItems is checked or unchecked; the sender
        /// is that CheckBoxComboBoxItem.
        /// </summary>
        public event EventHandler CheckBoxCheckedChanged;

        public CheckBoxComboBox()
        {
            // The container goes into the popup before anything can create its handle, because
            // its WndProc and the list control's expect that parent chain.
            _Container = new CheckBoxComboBoxListControlContainer();
            _Popup = new Popup(_Container);
            _ListControl = new CheckBoxComboBoxListControl(this);
            _ListControl.Dock = DockStyle.Fill;
            _Container.Controls.Add(_ListControl);
            _ListControl.Items.CheckBoxCheckedChanged += Items_CheckBoxCheckedChanged;
            _Popup.Closed += Popup_Closed;
            _PopupClosedTick = Environment.TickCount - ReopenDelay;
        }

        #region "Public Properties"
        /// <summary>
        /// The check boxes of the drop-down, one per item in Items once it has been shown.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckBoxComboBoxItemList CheckBoxItems
        {
            get
            {
                return _ListControl.Items;
            }
        }

        /// <summary>
        /// Appearance applied to every check box of the drop-down.
        /// </summary>
        public CheckBoxProperties CheckBoxProperties
        {
            get
            {
                return _CheckBoxProperties;
            }
            set
            {
                _CheckBoxProperties = value ?? new CheckBoxProperties();
                foreach (CheckBoxComboBoxItem item in CheckBoxItems)
                {
                    item.ApplyProperties(_CheckBoxProperties);
                }
            }
        }

        /// <summary>
        /// The property of an item shown as the text of its check box. When empty, the item is
        /// shown as the ComboBox shows it (DisplayMember, or ToString).
        /// </summary>
        [DefaultValue("")]
        public string DisplayMemberSingleItem
        {
            get
            {
                return _DisplayMemberSingleItem;
            }
            set
            {
                _DisplayMemberSingleItem = value ?? "";
            }
        }
        #endregion

        #region "Drop-down"
        /// <summary>
        /// The text of the check box for one item.
        /// </summary>
        internal string GetItemDisplayText(object item)
        {
            if (item != null && !string.IsNullOrEmpty(_DisplayMemberSingleItem))
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(_DisplayMemberSingleItem, true);
                if (property != null)
                {
                    object value = property.GetValue(item);
                    return value == null ? string.Empty : value.ToString();
                }
            }
            return GetItemText(item);
        }

        private void ShowCheckBoxDropDown()
        {
            if (_Popup.Visible)
            {
                _Popup.Close();
                return;
            }
            // The check boxes take the font of the combo box through the popup.
            _Popup.Font = Font;
            // Built now so the boxes can be measured; the list control builds them again when it
            // becomes visible, keeping the same boxes.
            _ListControl.SynchroniseControlsWithComboBoxItems();
            _Popup.Show(this, GetDropDownSize());
        }

        private Size GetDropDownSize()
        {
            int rowHeight = 0;
            int textWidth = 0;
            foreach (CheckBoxComboBoxItem item in CheckBoxItems)
            {
                rowHeight = Math.Max(rowHeight, item.Height);
                // The check mark and the space after it take about 24 pixels.
                int itemWidth = TextRenderer.MeasureText(item.Text, item.Font).Width + 24 + item.Padding.Horizontal;
                textWidth = Math.Max(textWidth, itemWidth);
            }
            if (rowHeight == 0)
            {
                rowHeight = Font.Height + 8;
            }
            int rows = Math.Max(1, Math.Min(CheckBoxItems.Count, MaxDropDownItems));
            // The container draws a one-pixel border on each side.
            int height = rows * rowHeight + 2;
            int width = textWidth + 2;
            if (CheckBoxItems.Count > rows)
            {
                width += SystemInformation.VerticalScrollBarWidth;
            }
            width = Math.Max(width, Width);
            Size max = _Container.MaximumSize;
            return new Size(Math.Min(width, max.Width), Math.Min(height, max.Height));
        }

        /// <summary>
        /// Scrolls the open drop-down by the turn of the mouse wheel, one row per notch.
        /// </summary>
        internal void ScrollDropDown(int wheelDelta)
        {
            if (!_Popup.Visible || CheckBoxItems.Count == 0)
            {
                return;
            }
            int rowHeight = CheckBoxItems[0].Height;
            int y = -_ListControl.AutoScrollPosition.Y - wheelDelta / 120 * rowHeight;
            _ListControl.AutoScrollPosition = new Point(0, Math.Max(0, y));
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _PopupClosedTick = Environment.TickCount;
        }

        private void Items_CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            EventHandler handler = CheckBoxCheckedChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
            UpdateTextFromCheckBoxes();
        }

        /// <summary>
        /// Sets the text to the checked items, in the order of CheckBoxItems.
        /// </summary>
        private void UpdateTextFromCheckBoxes()
        {
            StringBuilder text = new StringBuilder();
            foreach (CheckBoxComboBoxItem item in CheckBoxItems)
            {
                if (item.Checked)
                {
                    if (text.Length > 0)
                    {
                        text.Append(", ");
                    }
                    text.Append(item.Text);
                }
            }
            Text = text.ToString();
        }
        #endregion

        #region "Events and overrides"
        /// <summary>
        /// A left click on the box (the button part; the text part is the edit box) opens the
        /// check box drop-down instead of the list, or closes it when it is open.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                if (!Focused)
                {
                    Focus();
                }
                if (unchecked(Environment.TickCount - _PopupClosedTick) >= ReopenDelay)
                {
                    ShowCheckBoxDropDown();
                }
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Should the list drop down all the same (for example from the keyboard), it is closed
        /// again and the check box drop-down is shown.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)delegate
            {
                DroppedDown = false;
                if (!_Popup.Visible)
                {
                    ShowCheckBoxDropDown();
                }
            });
        }

        /// <summary>
        /// F4 and Alt+Down open the check box drop-down. Delete and the keys that would select
        /// another item do nothing, since the text follows the check boxes.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                e.Handled = true;
                ShowCheckBoxDropDown();
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Delete:
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                    e.Handled = true;
                    return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Typing does not change the text (Ctrl+C still copies it).
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar != '\x03')
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// The wheel does not select another item either; it scrolls the drop-down when it is open.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            HandledMouseEventArgs handled = e as HandledMouseEventArgs;
            if (handled != null)
            {
                handled.Handled = true;
            }
            ScrollDropDown(e.Delta);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container is disposed while it still sits in the popup, since its WndProc
                // (and the list control's) reads that parent.
                _Container.Dispose();
                _Popup.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
