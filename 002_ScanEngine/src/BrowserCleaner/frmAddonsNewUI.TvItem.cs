using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BrowserCleaner {
	public partial class frmAddonsNewUI : Form {
		void InteractReqAccepted() {
			this.Activate();
			this._transDialog.CloseAll();
		}

		/// <summary>
		/// Field order and types must match the native TVITEM layout, and CharSet.Auto marshals
		/// pszText as wide text.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
		struct tagTV_ITEM {
			public uint mask;
			public IntPtr hItem;
			public uint state;
			public uint stateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pszText;
			public int cchTextMax;
			public int iImage;
			public int iSelectedImage;
			public int cChildren;
			public IntPtr lParam;
		}
	}
}
