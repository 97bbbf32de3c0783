using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PresentationControls
{
    /// <summary>
    /// The check box shown in the drop-down of a CheckBoxComboBox for one of its items.
    /// Its CheckedChanged reaches the owner's CheckBoxCheckedChanged through the
    /// CheckBoxComboBoxItemList it is added to (CheckBoxComboBox.CheckBoxItems), so a box that is
    /// not in that list yet raises nothing.
    /// </summary>
    [ToolboxItem(false)]
    public class CheckBoxComboBoxItem : CheckBox
    {
        private CheckBoxComboBox _CheckBoxComboBox;
        private object _ComboBoxItem;

        public CheckBoxComboBoxItem(CheckBoxComboBox owner, object comboBoxItem)
        {
            DoubleBuffered = true;
            _CheckBoxComboBox = owner;
            _ComboBoxItem = comboBoxItem;
            Padding = new Padding(4, 0, 0, 0);
            AutoEllipsis = true;
            // The text is the item as the owner displays it, e.g. the column name for a string.
            if (_CheckBoxComboBox != null)
            {
                Text = _CheckBoxComboBox.GetItemDisplayText(comboBoxItem);
            }
            else
            {
                Text = Convert.ToString(comboBoxItem);
            }
            if (_CheckBoxComboBox != null)
            {
                ApplyProperties(_CheckBoxComboBox.CheckBoxProperties);
            }
        }

        /// <summary>
        /// The object in the owner's Items that this check box stands for.
        /// </summary>
        public object ComboBoxItem
        {
            get
            {
                return _ComboBoxItem;
            }
        }

        /// <summary>
        /// The wheel over a check box scrolls the drop-down it is in.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            HandledMouseEventArgs handled = e as HandledMouseEventArgs;
            if (handled != null)
            {
                handled.Handled = true;
            }
            if (_CheckBoxComboBox != null)
            {
                _CheckBoxComboBox.ScrollDropDown(e.Delta);
            }
        }

        /// <summary>
        /// Copies the shared check box appearance onto this check box.
        /// </summary>
        public void ApplyProperties(CheckBoxProperties properties)
        {
            if (properties == null)
            {
                return;
            }
            ForeColor = properties.ForeColor;
        }
    }
}
