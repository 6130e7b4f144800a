using System;
using System.Windows.Forms;

namespace XPListview
{
    /// <summary>
    /// This class represents the item collection for the XPListView class
    /// Is a subclass of ListView.ListViewItemCollection; provides Add() and
    /// AddRange() overloads that accept XPListViewItems and add them to their groups.
    /// Provides Contains(), IndexOf(), Insert(), this[], and Remove() methods which are identical to
    /// their base class counterparts, except they accept an XPListViewItem as a parameter (or return an
    /// XPListViewItem as a return value where applicable).
    /// Also provides CopyTo() method, which simply passes the request to the base class.
    /// </summary>
    public class XPListViewItemCollection : ListView.ListViewItemCollection
    {
        /// <summary>
        /// Initializes a new instance of the XPListViewItemCollection class for the specified XPListView control.
        /// </summary>
        /// <param name="owner"></param>
        public XPListViewItemCollection(XPListView owner) : base (owner) { }
        
        // Begin specialized methods that return XPListViewItem instead of ListViewItem:

        // Special add method - adds the given ListViewItem to the collection, but returns it as a XPListViewItem instead of ListViewItem.
        public XPListViewItem Add(XPListViewItem item)
        {
            // Grouping has to follow base.Add, because the item's Index and ListView are only set
            // once it is in the list.
            XPListViewItem addedItem = (XPListViewItem) base.Add(item);
            // Add item to group if need be
            ListViewAPI.AddItemToGroup((XPListView)addedItem.ListView, addedItem.Index, addedItem.GroupIndex);
            // Fire the ItemAdded event if have at least one listener:
            if (ItemAdded != null)
                ItemAdded(this, new ListViewItemEventArgs(addedItem));
            // This is the same instance that was passed in, now placed in its group, and ItemAdded
            // has already been raised.
            return addedItem;
        } // End Add()


        // Special add method - creates a new ListViewItem with a given text, then adds it to the collection, but returns it as a XPListViewItem instead of ListViewItem.
        public XPListViewItem Add(string text)
        {
            // Goes through Add(XPListViewItem) so that grouping and ItemAdded still happen.
            return Add(new XPListViewItem(text));
        } // End Add()


        // Special add method - creates a new ListViewItem with a given text, image index, and group, then adds it to the collection, but 
        // returns it as a XPListViewItem instead of ListViewItem.
        public XPListViewItem Add(string text, int imageIndex, int groupindex)
        {
            // Goes through Add(XPListViewItem) so the group index given here is applied to the new
            // item.
            return Add(new XPListViewItem(text, imageIndex, groupindex));
        } // End Add()

        /// <summary>
        /// Special addrange method - adds the given array of XPListViewItems to the collection
        /// and adds each of them to its group.
        /// </summary>
        /// <param name="values">ListViewItems to add</param>
        public void AddRange(XPListViewItem[] values)
        {
            // Call base class version first
            base.AddRange(values);

            // Then make sure all items are added to their groups if required
            foreach (XPListViewItem item in values)
            {
                // This runs only after the whole array has been added, so every Index is final.
                // Items are grouped and reported one at a time in array order. An empty array
                // raises no events.
                ListViewAPI.AddItemToGroup((XPListView) item.ListView, item.Index, item.GroupIndex);
                // Fire the ItemAdded event if have at least one listener:
                if (ItemAdded != null)
                    ItemAdded(this, new ListViewItemEventArgs(item));
            }
        }// End AddRange()
        
        /// <summary>
        /// Specialized Contains() method; given a XPListViewItem, returns true if the list contains the item.
        /// </summary>
        /// <param name="item">Item to check for inclusion in the collection</param>
        /// <returns>true if the item is found in the collection</returns>
        public bool Contains(XPListViewItem item)
        {
            return base.Contains(item);
        } // End Contains()
        

        /// <summary>
        /// Specialized IndexOf() method; given a XPListViewItem, returns the item's zero based index in the collection; otherwise return -1
        /// </summary>
        /// <param name="item">Item to look up</param>
        /// <returns>The zero based index of the item in the list, or -1 if it's not found.</returns>
        public int IndexOf(XPListViewItem item)
        {
            return base.IndexOf(item);
        }// End IndexOf()
        

        /// <summary>
        /// Specialized Insert() method; inserts the given XPListViewItem into the collection at the given index.
        /// </summary>
        /// <param name="index">The zero based index indicating where to insert the item</param>
        /// <param name="item">The item to insert into the collection</param>
        /// <returns></returns>
        public XPListViewItem Insert(int index, XPListViewItem item)
        {
            // Unlike Add, this neither calls AddItemToGroup nor raises ItemAdded.
            return (XPListViewItem) base.Insert(index, item);
        }// End Insert()
        

        /// <summary>
        /// Specialized indexer - returns/sets the item at the given ZERO BASED INDEX as an XPListViewItem.
        /// </summary>
        public new XPListViewItem this[int index]
        {
            // The cast throws InvalidCastException if a plain ListViewItem reached the list
            // through a base overload.
            get { return (XPListViewItem) base[index]; }
            // The value goes straight to the base indexer, with no group assignment and no events.
            set { base[index] = value; }
        }// End indexer
        // End specialized methods


        // Begin pass-thru methods - these methods don't need to return XPListViewItems so they just "pass the request through" to the parent class:

        /// <summary>
        /// Removes the given XPListViewItem from the collection.
        /// </summary>
        /// <param name="item">Item to remove</param>
        public void Remove(XPListViewItem item)
        {
            // Fire the ItemRemoved event if have at least one listener:
            if (ItemRemoved != null)
                ItemRemoved(this, new ListViewItemEventArgs(item));
            // ItemRemoved is raised before removal, so handlers still see the item in the list. It
            // is raised even if the item is not in the collection.
            base.Remove(item);
        }// End Remove()
        
        /// <summary>
        /// CopyTo() just "passes the buck" to base class.
        /// </summary>
        /// <param name="array">Array of XPListViewItems</param>
        /// <param name="index">The index where to copy the items to</param>
        public void CopyTo(XPListViewItem[] array, int index)
        {
            base.CopyTo(array, index);
        }// End CopyTo()

        // End pass thru methods

        #region Events

        /// <summary>
        /// Event handler delegate for ItemAdded event.
        /// </summary>
        public delegate void ItemAddedEventHandler(object sender, ListViewItemEventArgs e);
        
        /// <summary>
        /// Event handler delegate for ItemRemoved event.
        /// </summary>
        public delegate void ItemRemovedEventHandler(object sender, ListViewItemEventArgs e);
        
        /// <summary>
        /// Fires when an item is added to the collection.
        /// </summary>
        public event ItemAddedEventHandler ItemAdded = null;
        
        /// <summary>
        /// Fires when an item is removed from the collection.
        /// </summary>
        public event ItemRemovedEventHandler ItemRemoved = null;
		#endregion
    }
}
