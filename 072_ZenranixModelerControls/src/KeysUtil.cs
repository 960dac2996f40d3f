/*
 * Translates WinForms key data for Eto code: one method checks for the Apps key or Shift+F10, and
 * the other rebuilds a key combination as Eto keys from its text form.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Controls
{
	public static class KeysUtil
	{
		public static bool IsContextMenuKey(this Keys keyData)
		{
			return keyData == Keys.Apps || keyData == (Keys.F10 | Keys.Shift);
		}

		public static Eto.Forms.Keys ConvertKeys(Keys keys)
		{
			var etoKeys = Eto.Forms.Keys.None;
			// Each "+"-separated token is OR-ed into the result. Ctrl, Alt and Shift map to Eto
			// modifiers; any other token must parse as an Eto key name, or Enum.Parse throws.
			var keyStrings = ((string) Convert.ChangeType(keys, typeof(string))).Split(new[] {"+"}, StringSplitOptions.RemoveEmptyEntries);
			foreach (var key in keyStrings)
			{
				if (key == "Ctrl")
				{
					etoKeys |= Eto.Forms.Keys.Control;
				}
				else if (key == "Alt")
				{
					etoKeys |= Eto.Forms.Keys.Alt;
				}
				else if (key == "Shift")
				{
					etoKeys |= Eto.Forms.Keys.Shift;
				}
				else
				{
					etoKeys |= (Eto.Forms.Keys) Enum.Parse(typeof(Eto.Forms.Keys), key);
				}
			}
			return etoKeys;
		}
	}
}
