using System;
using System.Windows.Forms;
using Native;
using System.Collections;
using System.Collections.Generic;
using UIControls.Utils;

namespace UIControls
{
	/// <summary>
	/// ListView that remembers all of its columns so they can be hidden and shown again.
	/// </summary>
	public class CustomListView : ListView
	{
		#region Members

		private ColumnHeader[] allColumns;

		#endregion

		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CustomListView()
		{
		}
		
		#endregion


		#region ColumnsChanged

		public delegate void ColumnsChangedEventHandler(ListView sender, ColumnHeaderEx[] headerEx);
		public event ColumnsChangedEventHandler ColumnsChanged;

		#endregion
	
		
		/// <summary>
		/// Gets the All columns.
		/// </summary>
		/// <value>The All columns.</value>
		public ColumnHeader[] AllColumns
		{
			get { return allColumns; }
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// The snapshot is taken at the first handle only, so that a recreated handle keeps the
			// columns hidden at that moment.
			if (allColumns != null)
				return;
			allColumns = new ColumnHeader[Columns.Count];
			for (int i = 0; i < Columns.Count; i++)
			{
				allColumns[i] = (ColumnHeader)Columns[i].Clone();
				// Tag is copied explicitly, so that a column shown again keeps its Tag.
				allColumns[i].Tag = Columns[i].Tag;
			}
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			if (ColumnsChanged != null)
			{
				ColumnsChanged(this, ListViewUtils.GetColumns(this));
			}
		}

		#region ApplyColumns

		/// <summary>
		/// Applies the columns.
		/// </summary>
		/// <param name="displayedColumns">The Displayed columns.</param>
		public void ApplyColumns(ColumnHeaderEx[] displayedColumns)
		{
			// Before the first handle, e.g. in a form's constructor, it is created here, so that the
			// snapshot holds all columns before any is removed.
			if (allColumns == null)
				CreateHandle();

			ArrayList savedColumns = new ArrayList();
			foreach (ColumnHeader column in Columns)
			{
				savedColumns.Add(column);
			}

			List<ColumnHeader> currentColumns = new List<ColumnHeader>();

			foreach (ColumnHeaderEx columnEx in displayedColumns)
			{
				bool exists = false;
				ColumnHeader existingCol = null;

				foreach (ColumnHeader existingColumn in Columns)
				{
					// Columns are matched by Text, so when header texts repeat, the first match
					// wins.
					if (existingColumn.Text == columnEx.Text)
					{
						exists = true;
						existingCol = existingColumn;
						break;
					}
				}

				if (exists)
				{
					// Columns left in savedColumns after this loop are not wanted, and they are
					// removed below.
					savedColumns.Remove(existingCol);
				}
				else
				{
					foreach (ColumnHeader column in allColumns)
					{
						if (column.Text == columnEx.Text)
						{
							ColumnHeader newCol = (ColumnHeader)column.Clone();
							newCol.Tag = column.Tag;
							currentColumns.Add(newCol);
							break;
						}
					}
				}
			}
			
			foreach (ColumnHeader savedColumn in savedColumns)
			{
				Columns.Remove(savedColumn);
			}

			NativeMethods.LVCOLUMN_T lvc;
			foreach (ColumnHeader newCol in currentColumns)
			{
				for (int i = 0; i < allColumns.Length; i++)
				{
					ColumnHeader col = allColumns[i];
					// Matched by Text, as above, so that columns without Tags find their own place.
					if (col.Text == newCol.Text)
					{
						// add column after the shown columns that come before it in allColumns
						int position = 0;
						foreach (ColumnHeader shown in Columns)
							if (Array.FindIndex(allColumns, c => c.Text == shown.Text) < i)
								position++;
						Columns.Insert(position, newCol);

						lvc = new NativeMethods.LVCOLUMN_T();
						lvc.mask = 8; // LVCF_SUBITEM
						lvc.iSubItem = i;

						// Sends LVM_SETCOLUMN with only the subitem set, so the column is bound
						// back to subitem i and shows the data from its original position.
						UnsafeNativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(this, Handle), NativeMethods.LVM_SETCOLUMN, newCol.Index, lvc);
						break;
					}
				}
			}

			// Display order is restored last, after all inserts and removals have shifted indices.
			ListViewUtils.RestoreColumns(displayedColumns, this, true);

		}

		#endregion


		#region GetColumnEx

		/// <summary>
		/// Returns the column with the given text
		/// </summary>
		/// <returns></returns>
		public ColumnHeaderEx GetColumnEx(string name)
		{
			int count = 0;
			foreach (ColumnHeader column in Columns)
			{
				if (column.Text == name)
				{
					// count is the zero-based position of the match, so the first column gives 0.
					return new ColumnHeaderEx(column.Text, column.Width, count, column.Tag);
				}
				count ++;
			}
			// An unknown text throws instead of returning null.
			throw new ApplicationException("Column " + name + " not found");
		}

		#endregion

		#region WndProc

		unsafe protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// InsertCol and Set
			// we have to insert the format mask LVCF_FMT
			if (m.Msg == NativeMethods.LVM_INSERTCOLUMN || m.Msg == NativeMethods.LVM_SETCOLUMN)
			{
				// For both messages LParam points to an LVCOLUMN, which is modified in place
				// before base handling sees it.
				if (m.WParam.ToInt32() >= 0)
				{
					NativeMethods.LVCOLUMN* lvc = (NativeMethods.LVCOLUMN*)m.LParam.ToPointer();
					if ((lvc->mask & 16) != 0) // LVCF_IMAGE
					{
						lvc->mask |= 17; // LVCF_FMT | LVCF_IMAGE
						lvc->fmt |= 4096; // LVCFMT_BITMAP_ON_RIGHT
					}
				}
			}
			// send notifications
			base.WndProc(ref m);
			// The event is raised only after base processing, so GetColumns reads the new order.
			if (m.Msg == 4154) // LVM_SETCOLUMNORDERARRAY
			{
				if (ColumnsChanged != null)
				{
					ColumnsChanged(this, ListViewUtils.GetColumns(this));
				}
			}
		}
		#endregion

	
		#region InternalUpdateStyles

		internal void InternalUpdateStyles()
		{
			UpdateStyles();
		}

		#endregion
	}
}
