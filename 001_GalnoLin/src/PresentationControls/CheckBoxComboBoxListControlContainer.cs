/*
 * A bordered, window-coloured user control, sized between 1 and 500 pixels, that lets its parent
 * Popup handle resize messages first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PresentationControls
{
    [ToolboxItem(false)]
    public class CheckBoxComboBoxListControlContainer : UserControl
    {
        public CheckBoxComboBoxListControlContainer()
        {
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            AutoScaleMode = AutoScaleMode.Inherit;
            ResizeRedraw = true;
            MinimumSize = new Size(1, 1);
            MaximumSize = new Size(500, 500);
        }

        #region "Events and overrides"
        protected override void WndProc(ref Message m)
        {
            // Expects the parent to be a Popup; messages that ProcessResizing reports as handled
            // skip the default processing.
            if ((Parent as Popup).ProcessResizing(ref m))
            {
                return;
            }
            base.WndProc(ref m);
        }
        #endregion
    }
}
