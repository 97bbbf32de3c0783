/*
 * Holds CheckBoxComboBoxItem controls and relays each item's CheckedChanged as one
 * CheckBoxCheckedChanged event, passing the item as sender. The hiding Add, AddRange, Clear and
 * Remove subscribe and unsubscribe the relay. Because they hide with new, calls made through a
 * List or interface reference skip the subscription, as do other List methods such as Insert or
 * RemoveAt.
 */
using System;
using System.Collections.Generic;

namespace PresentationControls
{
    //A generic list with a collection changed event
    [System.ComponentModel.ToolboxItem(false)]
    public class CheckBoxComboBoxItemList : List<CheckBoxComboBoxItem>
    {
        //Value changed event
        private EventHandler CheckBoxCheckedChangedEvent;
        public event EventHandler CheckBoxCheckedChanged
        {
            // Adds the handler without a lock: if another thread changed the field between the
            // read and CompareExchange, the returned delegate differs from comparand and the
            // combine is retried on the fresh value.
            add
            {
                EventHandler handler = CheckBoxCheckedChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler combined = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref CheckBoxCheckedChangedEvent, combined, comparand);
                } while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = CheckBoxCheckedChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler removed = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref CheckBoxCheckedChangedEvent, removed, comparand);
                } while (!object.ReferenceEquals(handler, comparand));
            }
        }

        protected void OnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Copied to a local so a concurrent removal cannot null the field between the check
            // and the call.
            var handler = CheckBoxCheckedChangedEvent;
            if (!(handler == null))
            {
                handler(sender, e);
            }
        }


        //Respond to any modification of the list.
        private void item_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckBoxCheckedChanged(sender, e);
        }

        //Overloads of methods that change the list
        [Obsolete("Do not add items to this list directly. Use the ComboBox items instead.")]
        public new void Add(CheckBoxComboBoxItem item)
        {
            item.CheckedChanged += item_CheckedChanged;
            base.Add(item);
        }
        public new void AddRange(System.Collections.Generic.IEnumerable<CheckBoxComboBoxItem> collection)
        {
            // Subscribes each item before the base call; collection is enumerated twice, so it
            // must yield the same items both times.
            foreach (CheckBoxComboBoxItem item in collection)
            {
                item.CheckedChanged += item_CheckedChanged;
            }
            base.AddRange(collection);
        }
        public new void Clear()
        {
            // Unsubscribes before emptying, so cleared items no longer raise this list's event.
            foreach (CheckBoxComboBoxItem item in this)
            {
                item.CheckedChanged -= item_CheckedChanged;
            }
            base.Clear();
        }
        [Obsolete("Do not remove items from this list directly. Use the ComboBox items instead.")]
        public new bool Remove(CheckBoxComboBoxItem item)
        {
            item.CheckedChanged -= item_CheckedChanged;
            return base.Remove(item);
        }
    }
}
