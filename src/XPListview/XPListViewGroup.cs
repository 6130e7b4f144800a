using System;
using System.ComponentModel;

namespace XPListview
{
    /// <summary>
    /// A group of an XPListView: its header text and the index its items name.
    /// </summary>
    [TypeConverter(typeof(XPListViewGroupConverter))]
    public class XPListViewGroup
    {
        private string groupText;
        private int groupIndex;

        /// <summary>
        /// Creates a group with the given header text and index.
        /// </summary>
        public XPListViewGroup(string text, int index)
        {
            groupText = text;
            groupIndex = index;
        }

        /// <summary>
        /// The text shown in the group's header.
        /// </summary>
        public string GroupText
        {
            get { return groupText; }
        }

        /// <summary>
        /// The index that items name in their GroupIndex.
        /// </summary>
        public int GroupIndex
        {
            get { return groupIndex; }
        }
    }
}
