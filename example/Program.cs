/*
 * Builds a form with two lists and runs it. The top list is a details-view CustomListView whose
 * context menu is rebuilt on each popup, with one entry per column in AllColumns. An entry is
 * checked when ListViewUtils.GetColumns reports that column as shown. Clicking an entry toggles it
 * and passes every checked entry to ApplyColumns. The lower list is an XPListView with two groups,
 * filled with items that name a group by its index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UIControls;
using UIControls.Utils;
using XPListview;

namespace Example
{
	/// <summary>
	/// Shows a CustomListView whose columns are hidden and shown again from its context menu,
	/// and an XPListView whose items sit in groups.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			CustomListView list = new CustomListView();
			list.Dock = DockStyle.Top;
			list.Height = 130;
			list.View = View.Details;
			list.Columns.Add("Name", 120);
			list.Columns.Add("Size", 70);
			list.Columns.Add("Type", 90);
			list.Columns.Add("Modified", 100);
			list.Items.Add(new ListViewItem(new string[] { "readme.txt", "2 KB", "Text", "2026-12-01" }));
			list.Items.Add(new ListViewItem(new string[] { "logo.png", "14 KB", "Image", "2026-11-20" }));
			list.Items.Add(new ListViewItem(new string[] { "setup.exe", "830 KB", "Program", "2026-10-02" }));

			// One checked entry a column; the entries left checked are the columns shown.
			ContextMenu menu = new ContextMenu();
			// The entries are rebuilt on every popup, so their checks follow the current columns,
			// including changes made since the last popup.
			menu.Popup += delegate
			{
				menu.MenuItems.Clear();
				foreach (ColumnHeader column in list.AllColumns)
				{
					MenuItem entry = menu.MenuItems.Add(column.Text);
					// A column counts as shown when a column with the same header text is in
					// GetColumns.
					entry.Checked = Array.Exists(ListViewUtils.GetColumns(list), c => c.Text == column.Text);
					entry.Click += delegate
					{
						entry.Checked = !entry.Checked;
						List<ColumnHeaderEx> shown = new List<ColumnHeaderEx>();
						foreach (MenuItem item in menu.MenuItems)
							if (item.Checked)
								shown.Add(new ColumnHeaderEx(item.Text, list.AllColumns[item.Index].Width, shown.Count, null));
						list.ApplyColumns(shown.ToArray());
					};
				}
			};
			list.ContextMenu = menu;

			XPListView grouped = new XPListView();
			grouped.Dock = DockStyle.Fill;
			grouped.View = View.Details;
			grouped.Columns.Add("Name", 120);
			grouped.Groups.Add(new XPListViewGroup("Documents", 1));
			grouped.Groups.Add(new XPListViewGroup("Images", 2));
			// The third argument, 1, names the Documents group; "no group" below uses the
			// text-only overload and stays in none.
			grouped.Items.Add("readme.txt", -1, 1);
			grouped.Items.Add("logo.png", -1, 2);
			grouped.Items.Add("notes.txt", -1, 1);
			grouped.Items.Add("no group");

			Form form = new Form();
			form.Text = "UIControls example (right-click the list to hide or show columns)";
			form.Width = 520;
			form.Height = 400;
			// The Fill list is added before the Top list so that it takes the space the Top list
			// leaves.
			form.Controls.Add(grouped);
			form.Controls.Add(list);
			Application.Run(form);
		}
	}
}
