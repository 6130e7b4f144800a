using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace XPListview
{
    /// <summary>
    /// A ListViewItem that knows the index of its group in the XPListView.
    /// </summary>
    [TypeConverter(typeof(XPListViewItemConverter))]
    public class XPListViewItem : ListViewItem
    {
        private int groupIndex = -1;

        /// <summary>
        /// Creates an item with the given text, in no group.
        /// </summary>
        public XPListViewItem(string text) : base(text) { }

        /// <summary>
        /// Creates an item with the given text and image, in the group with the given index.
        /// </summary>
        public XPListViewItem(string text, int imageIndex, int groupIndex) : base(text, imageIndex)
        {
            this.groupIndex = groupIndex;
        }

        /// <summary>
        /// Creates an item with the given subitems and image, in the group with the given index.
        /// </summary>
        public XPListViewItem(ListViewSubItem[] subItems, int imageIndex, int groupIndex) : base(subItems, imageIndex)
        {
            this.groupIndex = groupIndex;
        }

        /// <summary>
        /// The GroupIndex of the item's group; one that names no group leaves the item in none.
        /// </summary>
        public int GroupIndex
        {
            get { return groupIndex; }
        }

        /// <summary>
        /// The item's subitems, the first of them its text.
        /// </summary>
        public ListViewSubItem[] SubItemsArray
        {
            get
            {
                ListViewSubItem[] subItems = new ListViewSubItem[SubItems.Count];
                ((ICollection)SubItems).CopyTo(subItems, 0);
                return subItems;
            }
        }
    }
}
