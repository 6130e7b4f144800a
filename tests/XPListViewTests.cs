/*
 * Exercises XPListView on a one-column list with the groups Documents (index 1) and Images (index
 * 2), shown in a form created for each test. One test adds items in several ways and checks that
 * ItemAdded fires in order and that each item lands in the group named by its group index. Another
 * checks that removal fires ItemRemoved and empties the base control's items. The last checks that
 * the item and group TypeConverters produce InstanceDescriptors that rebuild equal objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using XPListview;
using Xunit;

namespace Tests
{
	/// <summary>
	/// XPListView's item collection and converters, on a list view shown in a form.
	/// </summary>
	public class XPListViewTests : IDisposable
	{
		private Form form = new Form();
		private XPListView list = new XPListView();

		public XPListViewTests()
		{
			list.View = View.Details;
			list.Columns.Add("Name", 100);
			// Items name these groups by the indexes 1 and 2, not by their position in the
			// collection.
			list.Groups.Add(new XPListViewGroup("Documents", 1));
			list.Groups.Add(new XPListViewGroup("Images", 2));
			form.Controls.Add(list);
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		[Fact]
		public void AddedItemsGoToTheirGroups()
		{
			List<string> added = new List<string>();
			list.Items.ItemAdded += delegate(object sender, ListViewItemEventArgs e) { added.Add(e.Item.Text); };
			list.Items.Add(new XPListViewItem("a.txt", 0, 1));
			// The text-only overload leaves the item in no group, so its header reads empty below.
			list.Items.Add("notes");
			list.Items.Add("b.png", 0, 2);
			// AddRange raises ItemAdded once per item, in array order.
			list.Items.AddRange(new XPListViewItem[] { new XPListViewItem("c.txt", 0, 1), new XPListViewItem("d.png", 0, 2) });

			Assert.Equal(new string[] { "a.txt", "notes", "b.png", "c.txt", "d.png" }, added);
			string groups = "";
			// Casting to ListView reads what the base control itself holds, not the typed
			// collection.
			foreach (ListViewItem item in ((ListView)list).Items)
				groups += item.Index + " " + item.Text + ":" + (item.Group == null ? "" : item.Group.Header) + "; ";
			Assert.Equal("0 a.txt:Documents; 1 notes:; 2 b.png:Images; 3 c.txt:Documents; 4 d.png:Images; ", groups);
		}

		[Fact]
		public void RemoveRaisesItemRemoved()
		{
			// This overload returns the XPListViewItem it created, so it can be removed below.
			XPListViewItem item = list.Items.Add("a.txt", 0, 1);
			XPListViewItem removed = null;
			list.Items.ItemRemoved += delegate(object sender, ListViewItemEventArgs e) { removed = e.Item; };
			list.Items.Remove(item);
			Assert.Same(item, removed);
			Assert.Equal(0, ((ListView)list).Items.Count);
		}

		[Fact]
		public void ConvertersRebuildItemsAndGroups()
		{
			XPListViewItem item = new XPListViewItem(new ListViewItem.ListViewSubItem[] {
				new ListViewItem.ListViewSubItem(null, "a.txt"), new ListViewItem.ListViewSubItem(null, "1 KB") }, 3, 2);
			// Invoking the descriptor calls the constructor it names with the arguments it stored.
			InstanceDescriptor descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(item).ConvertTo(item, typeof(InstanceDescriptor));
			XPListViewItem copy = (XPListViewItem)descriptor.Invoke();
			// Both subitems, image index 3 and group index 2 survive the round trip.
			Assert.Equal("a.txt 1 KB 3 2", copy.SubItems[0].Text + " " + copy.SubItems[1].Text + " " + copy.ImageIndex + " " + copy.GroupIndex);

			XPListViewGroup group = new XPListViewGroup("Images", 2);
			descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(group).ConvertTo(group, typeof(InstanceDescriptor));
			XPListViewGroup groupCopy = (XPListViewGroup)descriptor.Invoke();
			Assert.Equal("Images 2", groupCopy.GroupText + " " + groupCopy.GroupIndex);
		}
	}
}
