using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Puts text on the Windows clipboard from WinForms code; empty text clears the clipboard
	/// (WinForms refuses to set an empty string).
	/// </summary>
	public static class WindowsClipboardUtil
	{
		public static void SetText(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				Clipboard.Clear();
			}
			else
			{
				Clipboard.SetText(text);
			}
		}
	}
}
