using System.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.UIFramework
{
	/// <summary>
	/// Add a  password and show field
	/// </summary>
	public class PasswordFormPart
	{
		// UIData
		private readonly Pointer<SecureString> passwordPointer;
		/// <summary>
		/// Kept in this part rather than in the pointer, so toggling it changes only visibility.
		/// The password starts hidden.
		/// </summary>
		private bool showPassword;

		public PasswordFormPart
		(
			Pointer<SecureString> passwordPointer
		)
		{
			this.passwordPointer = passwordPointer;
		}

		/// <summary>
		/// Add the UI to the given form panel.
		/// </summary>
		public void CollectControls(IGroup grp, bool editable = true)
		{
			// The show flag is read when the box is built, so a toggle takes effect only after the
			// controls are collected again.
			grp.AddPasswordTextBox("Password", showPassword)
				.Get(() => passwordPointer.Get())
				.Set(v => passwordPointer.Set(v))
				.Editable(editable);

			// The editable setting applies to both the password box and this checkbox.
			grp.AddCheckBox("Show password")
				.IndentControlMargin()
				.Get(() => showPassword)
				.Set(v => showPassword = v)
				.Editable(editable);
		}
	}
}
