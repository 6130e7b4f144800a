using System;
using System.Windows.Forms;

namespace XPListview
{
    /// <summary>
    /// Data of the ItemAdded and ItemRemoved events: the item.
    /// </summary>
    public class ListViewItemEventArgs : EventArgs
    {
        private XPListViewItem item;

        /// <summary>
        /// Creates the event data for the given item.
        /// </summary>
        public ListViewItemEventArgs(XPListViewItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// The item added or removed.
        /// </summary>
        public XPListViewItem Item
        {
            get { return item; }
        }
    }

    /// <summary>
    /// Puts items of an XPListView into its groups.
    /// </summary>
    public class ListViewAPI
    {
        /// <summary>
        /// Puts the item at index into the group whose GroupIndex is groupIndex; where no group has
        /// that index, the item stays where it is.
        /// </summary>
        public static void AddItemToGroup(XPListView listView, int index, int groupIndex)
        {
            ListView control = listView;
            foreach (ListViewGroup group in control.Groups)
            {
                XPListViewGroup xpGroup = group.Tag as XPListViewGroup;
                if (xpGroup != null && xpGroup.GroupIndex == groupIndex)
                {
                    control.Items[index].Group = group;
                    return;
                }
            }
        }
    }
}
