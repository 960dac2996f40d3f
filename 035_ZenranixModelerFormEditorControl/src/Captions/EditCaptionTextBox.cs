/*
 * A caption text box that turns Enter, F2 and Escape into events and consumes those keys even when
 * nobody subscribes, so the base box never handles them.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.FormEditorControls.Captions
{

	public class EditCaptionTextBox : Utility.BetterTextBox
	{
		public event Action EnterOrF2Pressed;

		public event Action EscapePressed;

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData carries modifiers, so Shift+Enter or Ctrl+F2 do not match and fall through
			// to the base handling.
			if(keyData == Keys.Return || keyData == Keys.F2)
			{
				if (EnterOrF2Pressed != null)
				{
					EnterOrF2Pressed();
				}
				return true;
			}
			if(keyData == Keys.Escape)
			{
				if (EscapePressed != null)
				{
					EscapePressed();
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
