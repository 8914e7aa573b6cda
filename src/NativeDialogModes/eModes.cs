using UnityEngine;

namespace NativeDialogModes
{
	
	/// <summary>
	/// Different modes for the dialogs.
	/// </summary>
	public enum eModes
	{
		/// <summary>
		/// The numeric values are set explicitly, so reordering members keeps them unchanged.
		/// </summary>
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1,
	}
}
