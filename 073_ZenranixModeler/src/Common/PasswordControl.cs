/*
 * Builds a password text box bound through the pointer and a "Show password" check box bound to a
 * local flag, then returns the check box spec.
 */
using System.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public class PasswordControl
	{
		private readonly string labelText;
		/// <summary>
		/// Passed to the text box when it is built; the check box reads and writes it.
		/// </summary>
		private bool showPassword;
		private readonly Pointer<SecureString> passwordPointer;

		public PasswordControl(Pointer<SecureString> passwordPointer, string labelText = "Password")
		{
			this.passwordPointer = passwordPointer;
			this.labelText = labelText;
		}

		public TypedControlSpec<bool> CollectControls(IGroup grp, bool editable = true, bool useEto = false)
		{
			// The non-Eto layout puts both controls side by side in a table; the Eto layout adds
			// them straight to the group and indents the check box.
			if(!useEto)
			{
				var table = grp.AddTable(0);
				table.AddColumn(10, false).AddPasswordTextBox(labelText, showPassword)
					.Get(() => passwordPointer.Get())
					.Set(v => passwordPointer.Set(v))
					.Editable(editable);
				table.AddSpacing();
				return table.AddColumn(110, true).AddCheckBox("Show password")
					.Get(() => showPassword)
					.Set(v => showPassword = v);
			}
			
			grp.AddPasswordTextBox(labelText, showPassword)
				.Get(() => passwordPointer.Get())
				.Set(v => passwordPointer.Set(v))
				.Editable(editable);
			return grp.AddCheckBox("Show password")
				.Get(() => showPassword)
				.Set(v => showPassword = v)
				.IndentControlMargin();
		}
	}
}
