/*
 * Reads and writes ListView column headers, partly through native list-view messages sent with
 * SendMessage. GetColumns captures each column's text, width, order and tag as ColumnHeaderEx
 * records, and RestoreColumns puts them back by header text. SetHeaderImageList attaches images to
 * the header control so that SetColumnImage can show one of them in a column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Native;

namespace UIControls.Utils
{
  public class ListViewUtils
  {
    #region Column Headers

    /// <summary>
    /// Adds an image to the header corresponding to the given index. The image should
    /// be contained in the header ImageList.
    /// </summary>
    public static int SetColumnImage(ListView listView, int index, int image)
    {
      NativeMethods.LVCOLUMN_T lvc = new NativeMethods.LVCOLUMN_T();
      lvc.mask = 0x0011;    // LVCF_IMAGE | LVCF_FMT
      lvc.iImage = image;
      lvc.fmt = 0x0800;     // LVCFMT_IMAGE
      lvc.fmt |= 0x1000;    // LVCFMT_BITMAP_ON_RIGHT
      return (int)UnsafeNativeMethods.SendMessage(new HandleRef(listView, listView.Handle),
          NativeMethods.LVM_SETCOLUMN, index, lvc);
    }

    public static void SetHeaderImageList(ListView listView, ImageList headerImages)
    {
      // The image list belongs to the header child control, not to the list view, so the header's
      // handle is fetched first and the image list message is sent to it.
      IntPtr hHeader = UnsafeNativeMethods.SendMessage(
        new HandleRef(listView, listView.Handle),
        NativeMethods.LVM_GETHEADER,
        IntPtr.Zero, IntPtr.Zero);

      UnsafeNativeMethods.SendMessage(new HandleRef(listView, hHeader),
          NativeMethods.HDM_SETIMAGELIST, IntPtr.Zero, headerImages.Handle);
    }

    public static unsafe NativeMethods.LVCOLUMN GetColumnInfo(ListView listView, int columnIndex, int mask)
    {
      NativeMethods.LVCOLUMN lvc = new NativeMethods.LVCOLUMN();
      lvc.mask = mask;

      // The mask picks which fields the control writes into the stack struct, and the call's
      // result is not checked, so fields that were not requested keep their defaults.
      UnsafeNativeMethods.SendMessage(
        new HandleRef(listView, listView.Handle),
        NativeMethods.LVM_GETCOLUMN, columnIndex, new IntPtr(&lvc));
      return lvc;
    }

    public static ColumnHeaderEx[] GetColumns(ListView listView)
    {
      ColumnHeader[] headers = new ColumnHeader[listView.Columns.Count];
      ((System.Collections.ICollection)listView.Columns).CopyTo(headers, 0);
      return Array.ConvertAll(headers, ColumnHeaderEx.ConvertToHeaderEx);
    }
    /// <summary>
    /// Columns are matched by header text: the first column with equal text takes the saved display
    /// order, and also the width when width is true. Saved entries with no match, and columns with
    /// no saved entry, are left unchanged.
    /// </summary>
    public static void RestoreColumns(ColumnHeaderEx[] columnsEx, ListView listView, bool width)
    {
      for (int i = 0; i < columnsEx.Length; i++)
        foreach (ColumnHeader c in listView.Columns)
          if (c.Text == columnsEx[i].Text)
          {
            c.DisplayIndex = columnsEx[i].DisplayIndex;
            if (width)
              c.Width = columnsEx[i].Width;
            break;
          }
    }
    public static void ClearHeaderImages(ListView listView)
    {
      foreach (ColumnHeader c in listView.Columns)
        c.ImageIndex = -1;
    }
    #endregion
  }
}
