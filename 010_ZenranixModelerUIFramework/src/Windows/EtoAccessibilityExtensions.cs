/*
 * Names a control's native WPF element from the given text, stripping every character outside
 * ASCII letters and digits.
 */
using System.Text.RegularExpressions;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Windows
{
	public static class EtoAccessibilityExtensions
	{
		private static readonly Regex nonAlphaNumericCharacters = new Regex("[^a-zA-Z0-9]+");

		public static void SetName(this Control control, string name)
		{
			if (control == null || name == null)
			{
				return;
			}
			System.Windows.FrameworkElement nativeElement = control.ToNative();
			// For example, "Save File..." becomes "SaveFile", and a name of only symbols becomes
			// empty.
			name = nonAlphaNumericCharacters.Replace(name, "");
			nativeElement.Name = name;
		}
	}
}
