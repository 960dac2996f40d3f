/*
 * Carries one key press with its modifier flags; only Handled has a setter, so listeners can mark
 * the key consumed.
 */
namespace Zenranix.Modeler.WebEditors.Common
{
	public class KeyEvent
	{
		public int WindowsKeyCode { get; }
		public bool CtrlDown { get; }
		public bool AltDown { get; }
		public bool ShiftDown { get; }
		public bool Handled { get; set; }

		public KeyEvent(int windowsKeyCode, bool ctrlDown, bool altDown, bool shiftDown)
		{
			WindowsKeyCode = windowsKeyCode;
			CtrlDown = ctrlDown;
			AltDown = altDown;
			ShiftDown = shiftDown;
		}

		/// <summary>
		/// True only for Ctrl alone, so Ctrl+Shift gives false.
		/// </summary>
		public bool IsCtrlDown()
		{
			return CtrlDown && !AltDown && !ShiftDown;
		}
	}
}
