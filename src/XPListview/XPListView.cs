using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace XPListview
{
    /// <summary>
    /// A ListView whose items, XPListViewItems, are put into its groups, XPListViewGroups,
    /// as they are added.
    /// </summary>
    public class XPListView : ListView
    {
        #region Members

        private XPListViewItemCollection items;
        private XPListViewGroupCollection groups;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the list view with its typed item collection and its groups.
        /// </summary>
        public XPListView()
        {
            items = new XPListViewItemCollection(this);
            groups = new XPListViewGroupCollection(this);
            // Mono's ListView keeps its items in the private field "items", and a second collection
            // keeps a list of its own; this makes the typed collection the control's own.
            // .NET Framework has no such field: there the collection is a view of the control's items.
            FieldInfo field = typeof(ListView).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
                field.SetValue(this, items);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The items of the list view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new XPListViewItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// The groups of the list view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new XPListViewGroupCollection Groups
        {
            get { return groups; }
        }

        #endregion
    }

    /// <summary>
    /// The groups of an XPListView; each group added becomes a group of the control, shown under
    /// its GroupText.
    /// </summary>
    public class XPListViewGroupCollection : CollectionBase
    {
        private XPListView owner;

        /// <summary>
        /// Initializes a new instance of the XPListViewGroupCollection class for the given XPListView.
        /// </summary>
        public XPListViewGroupCollection(XPListView owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds the group to the collection and to the control.
        /// </summary>
        /// <returns>The index of the group in the collection.</returns>
        public int Add(XPListViewGroup group)
        {
            ListViewGroup listViewGroup = new ListViewGroup(group.GroupText);
            listViewGroup.Tag = group;
            ((ListView)owner).Groups.Add(listViewGroup);
            return List.Add(group);
        }
    }
}
