using System;
using System.Runtime.InteropServices;

namespace Native
{
	/// <summary>
	/// Windows list-view and header declarations used by the UIControls.
	/// </summary>
	public class NativeMethods
	{
		#region Messages

		public const int LVM_GETCOLUMN = 0x105F;	// LVM_GETCOLUMNW
		public const int LVM_SETCOLUMN = 0x1060;	// LVM_SETCOLUMNW
		public const int LVM_INSERTCOLUMN = 0x1061;	// LVM_INSERTCOLUMNW
		public const int LVM_GETHEADER = 0x101F;
		public const int HDM_SETIMAGELIST = 0x1208;

		#endregion

		#region LVCOLUMN

		/// <summary>
		/// A list-view column, handed by value to SendMessage.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class LVCOLUMN_T
		{
			public int mask;
			public int fmt;
			public int cx;
			public string pszText;
			public int cchTextMax;
			public int iSubItem;
			public int iImage;
			public int iOrder;
		}

		/// <summary>
		/// A list-view column, read and changed through a pointer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LVCOLUMN
		{
			public int mask;
			public int fmt;
			public int cx;
			public IntPtr pszText;
			public int cchTextMax;
			public int iSubItem;
			public int iImage;
			public int iOrder;
		}

		#endregion
	}

	/// <summary>
	/// user32's SendMessage in the forms that the UIControls call.
	/// </summary>
	public class UnsafeNativeMethods
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, NativeMethods.LVCOLUMN_T lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, IntPtr lParam);
	}
}
