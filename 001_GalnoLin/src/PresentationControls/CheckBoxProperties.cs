using System.ComponentModel;
using System.Drawing;

namespace PresentationControls
{
    /// <summary>
    /// Appearance shared by all the check boxes of a CheckBoxComboBox drop-down.
    /// CheckBoxComboBoxItem.ApplyProperties copies it onto one check box.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CheckBoxProperties
    {
        private Color _ForeColor = SystemColors.ControlText;

        public CheckBoxProperties()
        {
        }

        /// <summary>
        /// Text colour of the check boxes.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
            }
        }
    }
}
