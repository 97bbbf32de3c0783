using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PresentationControls
{
    [ToolboxItem(false)]
    public class CheckBoxComboBoxListControl : ScrollableControl
    {
        private CheckBoxComboBox _CheckBoxComboBox;
        private CheckBoxComboBoxItemList _Items = new CheckBoxComboBoxItemList();

        public CheckBoxComboBoxListControl(CheckBoxComboBox owner)
        {
            //Avoids flicker when populating the combo
            DoubleBuffered = true;

            _CheckBoxComboBox = owner;

            BackColor = SystemColors.Window;
            AutoScroll = true;
            ResizeRedraw = true;
            MinimumSize = new Size(1, 1);
            MaximumSize = new Size(500, 500);
        }

        #region "Public Properties"
        //create a read-only list of all items in this control
        public CheckBoxComboBoxItemList Items
        {
            get
            {
                return _Items;
            }
        }
        #endregion
        #region "Events and overrides"
        /// <summary>
        /// This control sits in a container whose parent must be a Popup; resize messages it
        /// handles stop here.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if ((Parent.Parent as Popup).ProcessResizing(ref m))
            {
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Runs on both showing and hiding, so the check boxes are rebuilt from the combo items
        /// each time visibility changes.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            //Set the controls based on the latest states before it it displayed.
            SynchroniseControlsWithComboBoxItems();
            base.OnVisibleChanged(e);
        }
        #endregion

        #region "Public Methods"
        //Method to keep the CheckBoxComboBoxItemList synchronous with the combobox.
        public void SynchroniseControlsWithComboBoxItems()
        {
            SuspendLayout();
            // Controls are detached first and added again below in the current order.
            Controls.Clear();

            //First, remove any CheckBoxComboBoxItems which are no longer in the CheckBoxComboBox.
            for (int iindex = _Items.Count - 1; iindex >= 0; iindex--)
            {
                // Walking backwards means a removal does not shift items still to be visited.
                // Removed items are disposed because their combo entry is gone.
                var currentItem = _Items[iindex];
                if (!_CheckBoxComboBox.Items.Contains(currentItem.ComboBoxItem))
                {
                    _Items.Remove(currentItem);
                    currentItem.Dispose();
                }
            }

            //Second, keep the correct order and add any new items.
            //This is necesary incase someone (ab)uses the enumerator to rearrange the item order.
            CheckBoxComboBoxItemList tempItems = new CheckBoxComboBoxItemList();
            foreach (object Object in _CheckBoxComboBox.Items)
            {
                // Matched by reference to the combo entry, so existing check boxes and their state
                // are reused.
                CheckBoxComboBoxItem currentItem = _Items.Find(target => target.ComboBoxItem == Object);
                if (currentItem == null)
                {
                    //Create the current item if it doesn't exist.
                    currentItem = new CheckBoxComboBoxItem(_CheckBoxComboBox, Object);
                    currentItem.ApplyProperties(_CheckBoxComboBox.CheckBoxProperties);
                }
                tempItems.Add(currentItem);
                currentItem.Dock = DockStyle.Top;
            }
            // Clear unhooks every item and AddRange hooks them again, so each item is subscribed
            // once to _Items.
            _Items.Clear();
            _Items.AddRange(tempItems);
            if (tempItems.Count > 0)
            {
                // Docking lays out controls from the end of the collection, so the copy is
                // reversed to show the first combo item at the top. _Items was filled before this,
                // so it keeps the combo order.
                tempItems.Reverse();
                Controls.AddRange(tempItems.ToArray());
            }
            ResumeLayout();
        }
        #endregion
    }
}
