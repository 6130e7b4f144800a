/*
 * Exercises CustomListView and ListViewUtils on a three-column details list in a shown form, which
 * xUnit builds anew for each test and disposes afterwards; the assembly attribute runs the tests
 * one at a time. The tests cover saving and restoring the column layout as XML through
 * ColumnHeaderEx, ColumnsChanged on width and order changes, and WndProc's handling of column
 * messages. They also cover hiding and re-showing columns with ApplyColumns, zero-based order from
 * GetColumnEx, and clearing header images. Layout renders the columns as a string for comparison.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Native;
using UIControls;
using UIControls.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// CustomListView and ListViewUtils, on a list view shown in a form.
	/// </summary>
	public class CustomListViewTests : IDisposable
	{
		/// <summary>
		/// Hands a message to WndProc, as Mono's own ListView never sends the LVM_* messages.
		/// </summary>
		class MessageListView : CustomListView
		{
			/// <summary>
			/// Creating the message reads Handle, so the handle exists before WndProc is called
			/// directly, bypassing the window's message queue.
			/// </summary>
			public void Send(int msg, IntPtr wParam, IntPtr lParam)
			{
				Message m = Message.Create(Handle, msg, wParam, lParam);
				WndProc(ref m);
			}
		}

		private Form form = new Form();
		private MessageListView list = new MessageListView();

		public CustomListViewTests()
		{
			list.View = View.Details;
			list.Columns.Add("Name", 80);
			list.Columns.Add("Size", 70);
			list.Columns.Add("Type", 60);
			list.Items.Add(new ListViewItem(new string[] { "a.txt", "1 KB", "Text" }));
			list.Items.Add(new ListViewItem(new string[] { "b.png", "2 KB", "Image" }));
			form.Controls.Add(list);
			// Showing the form creates the list's handle, so the tests run against a live native
			// control.
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		/// <summary>
		/// Text, width and display index of each column, in the order of Columns.
		/// </summary>
		private string Layout()
		{
			// Before any change this gives "Name 80 0; Size 70 1; Type 60 2; ".
			string layout = "";
			foreach (ColumnHeader c in list.Columns)
				layout += c.Text + " " + c.Width + " " + c.DisplayIndex + "; ";
			return layout;
		}

		[Fact]
		public void LayoutIsSavedAsXmlAndRestored()
		{
			// Moving Type to display index 0 shifts Name and Size to 1 and 2.
			list.Columns[2].DisplayIndex = 0;
			list.Columns[1].Width = 50;
			XmlSerializer serializer = new XmlSerializer(typeof(ColumnHeaderEx[]));
			StringWriter xml = new StringWriter();
			serializer.Serialize(xml, ListViewUtils.GetColumns(list));
			// Each ColumnHeaderEx is written with header, width and order attributes, and order
			// holds the display index.
			Assert.Contains("header=\"Type\" width=\"60\" order=\"0\"", xml.ToString());
			ColumnHeaderEx[] saved = (ColumnHeaderEx[])serializer.Deserialize(new StringReader(xml.ToString()));

			// Resetting the order and setting every width to 100 makes the restore visible.
			list.Columns[0].DisplayIndex = 0;
			foreach (ColumnHeader c in list.Columns)
				c.Width = 100;
			// With false only the order comes back and the widths stay 100; with true the widths
			// 80, 50 and 60 return as well.
			ListViewUtils.RestoreColumns(saved, list, false);
			Assert.Equal("Name 100 1; Size 100 2; Type 100 0; ", Layout());
			ListViewUtils.RestoreColumns(saved, list, true);
			Assert.Equal("Name 80 1; Size 50 2; Type 60 0; ", Layout());
		}

		[Fact]
		public void WidthChangeRaisesColumnsChanged()
		{
			ColumnHeaderEx[] changed = null;
			list.ColumnsChanged += delegate(ListView sender, ColumnHeaderEx[] columns) { changed = columns; };
			list.Columns[1].Width = 40;
			Assert.Equal(3, changed.Length);
			// The event carries all three columns, not just the changed one, with the new width at
			// index 1.
			Assert.Equal(40, changed[1].Width);
		}

		[Fact]
		public unsafe void WndProcAddsImageFormatAndReportsNewOrder()
		{
			foreach (int msg in new int[] { NativeMethods.LVM_SETCOLUMN, NativeMethods.LVM_INSERTCOLUMN })
			{
				NativeMethods.LVCOLUMN withImage = new NativeMethods.LVCOLUMN();
				// WndProc is expected to add 1 to a mask holding 16 and set fmt to 4096, and to
				// leave a mask without 16 untouched.
				withImage.mask = 16; // LVCF_IMAGE
				NativeMethods.LVCOLUMN plain = new NativeMethods.LVCOLUMN();
				plain.mask = 2; // LVCF_WIDTH
				// The pointers refer to the local structs, which is why the method is unsafe.
				list.Send(msg, IntPtr.Zero, new IntPtr(&withImage));
				list.Send(msg, IntPtr.Zero, new IntPtr(&plain));
				Assert.Equal(17, withImage.mask);
				Assert.Equal(4096, withImage.fmt);
				Assert.Equal(2, plain.mask);
				Assert.Equal(0, plain.fmt);
			}

			ColumnHeaderEx[] changed = null;
			list.ColumnsChanged += delegate(ListView sender, ColumnHeaderEx[] columns) { changed = columns; };
			// The message carries a count of 3 and no array, yet ColumnsChanged still reports all
			// three columns.
			list.Send(4154, new IntPtr(3), IntPtr.Zero); // LVM_SETCOLUMNORDERARRAY
			Assert.Equal(3, changed.Length);
		}

		[Fact]
		public void HiddenColumnIsShownAgainInItsPlace()
		{
			// Hiding Size leaves Name and Type with orders 0 and 1.
			list.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Name", 80, 0, null), new ColumnHeaderEx("Type", 60, 1, null) });
			Assert.Equal("Name 80 0; Type 60 1; ", Layout());

			// Size returns between Name and Type, and every column takes the width given here
			// rather than its earlier one.
			list.ApplyColumns(new ColumnHeaderEx[] {
				new ColumnHeaderEx("Name", 90, 0, null), new ColumnHeaderEx("Size", 75, 1, null), new ColumnHeaderEx("Type", 65, 2, null) });
			Assert.Equal("Name 90 0; Size 75 1; Type 65 2; ", Layout());

			list.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Type", 60, 0, null) });
			// Showing Size after only Type was shown gives Size 0 and Type 1, with Name still
			// hidden.
			list.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Size", 70, 0, null), new ColumnHeaderEx("Type", 60, 1, null) });
			Assert.Equal("Size 70 0; Type 60 1; ", Layout());

			// A recreated handle keeps the hidden Name in the snapshot.
			list.BorderStyle = BorderStyle.None;
			// Name was hidden before the handle was recreated and still comes back.
			list.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Name", 80, 0, null), new ColumnHeaderEx("Size", 70, 1, null) });
			Assert.Equal("Name 80 0; Size 70 1; ", Layout());

			// Before the handle exists, as in a form's constructor.
			CustomListView early = new CustomListView();
			early.Columns.Add("Name", 80);
			early.Columns.Add("Size", 70);
			early.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Name", 80, 0, null) });
			early.ApplyColumns(new ColumnHeaderEx[] { new ColumnHeaderEx("Name", 80, 0, null), new ColumnHeaderEx("Size", 70, 1, null) });
			// Without a handle, Size hidden and shown again still returns to Columns[1].
			Assert.Equal("Size", early.Columns[1].Text);
			early.Dispose();
		}

		[Fact]
		public void GetColumnExGivesZeroBasedOrder()
		{
			// Orders start at 0, and an unknown header text throws ApplicationException.
			Assert.Equal(0, list.GetColumnEx("Name").DisplayIndex);
			Assert.Equal(2, list.GetColumnEx("Type").DisplayIndex);
			Assert.Throws<ApplicationException>(() => list.GetColumnEx("Date"));
		}

		[Fact]
		public void ClearHeaderImagesResetsEveryColumn()
		{
			ImageList images = new ImageList();
			images.Images.Add(new Bitmap(16, 16));
			list.SmallImageList = images;
			ListViewUtils.SetHeaderImageList(list, images);
			ListViewUtils.SetColumnImage(list, 1, 0);
			// Reading column 1 back shows 16 in its mask after SetColumnImage.
			Assert.Equal(16, ListViewUtils.GetColumnInfo(list, 1, 16).mask);
			// Every column gets an image first, so the clear has something to reset.
			foreach (ColumnHeader c in list.Columns)
				c.ImageIndex = 0;

			ListViewUtils.ClearHeaderImages(list);
			foreach (ColumnHeader c in list.Columns)
				Assert.Equal(-1, c.ImageIndex);
		}
	}
}
