/*
 * A nested structure that mirrors the Win32 tree-view item record, laid out sequentially with
 * 8-byte packing so it can be marshalled field by field to native code.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MP4.tool
{
    public partial class MainForm : Form
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            /// <summary>
            /// With CharSet.Auto, the text is marshalled as a pointer to a native string in the
            /// platform's default width.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
    }
}
