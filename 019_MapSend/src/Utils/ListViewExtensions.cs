using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MapSend.Utils
{
    /// <summary>
    /// Sort arrow in the column headers of a details list view: the header control's
    /// HDF_SORTUP / HDF_SORTDOWN format flags.
    /// </summary>
    public static class ListViewExtensions
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        private const int LVM_GETHEADER = 0x1000 + 31;
        private const int HDM_GETITEM = 0x1200 + 3;
        private const int HDM_SETITEM = 0x1200 + 4;
        private const int HDI_FORMAT = 0x0004;
        private const int HDF_SORTDOWN = 0x0200;
        private const int HDF_SORTUP = 0x0400;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        /// <summary>
        /// Shows the arrow of the order on the column with the given index and takes it off the
        /// other columns (SortOrder.None leaves no arrow).
        /// </summary>
        public static void SetSortIcon(this ListView listView, int columnIndex, SortOrder order)
        {
            IntPtr header = SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
            if (header == IntPtr.Zero)
                return;

            for (int i = 0; i < listView.Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                item.mask = HDI_FORMAT;
                SendMessage(header, HDM_GETITEM, new IntPtr(i), ref item);

                item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                if (i == columnIndex && order == SortOrder.Ascending)
                    item.fmt |= HDF_SORTUP;
                else if (i == columnIndex && order == SortOrder.Descending)
                    item.fmt |= HDF_SORTDOWN;

                SendMessage(header, HDM_SETITEM, new IntPtr(i), ref item);
            }
        }
    }
}
