/*
 * Opens with the role's current name, documentation and check-security flag copied into the
 * controls. Nothing changes until OK is clicked. The OK handler then tries the rename, and only
 * after it succeeds writes the other two values and closes with DialogResult.OK. Cancel has a
 * dialog result of its own, so it closes without touching the role.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// The WinForms dialog that UserRoleProperties opens to edit a user role: its name, documentation
	/// and whether its security is checked. OK renames the role first; a refused name keeps the
	/// dialog open and changes nothing.
	/// </summary>
	internal sealed class EditUserRoleForm : Form
	{
		private readonly IUserRoleInternal userRole;
		private readonly TextBox nameTextBox;
		private readonly TextBox documentationTextBox;
		private readonly CheckBox checkSecurityCheckBox;

		public EditUserRoleForm(IUserRoleInternal userRole)
		{
			this.userRole = userRole;
			Text = $"User Role '{userRole.Name}'";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(450, 215);

			var nameLabel = new Label { Text = "Name", Left = 10, Top = 14, Width = 90 };
			nameTextBox = new TextBox { Left = 105, Top = 10, Width = 335, Text = userRole.Name };
			var documentationLabel = new Label { Text = "Documentation", Left = 10, Top = 44, Width = 90 };
			documentationTextBox = new TextBox { Left = 105, Top = 40, Width = 335, Height = 100, Multiline = true, ScrollBars = ScrollBars.Vertical, Text = userRole.Description ?? "" };
			checkSecurityCheckBox = new CheckBox { Text = "Check security", Left = 105, Top = 148, Width = 335, Checked = userRole.CheckSecurity };
			// OK has no DialogResult of its own, so the form stays open until OnOkClick decides to
			// close it.
			var okButton = new Button { Text = "OK", Left = 284, Top = 180, Width = 75 };
			var cancelButton = new Button { Text = "Cancel", Left = 365, Top = 180, Width = 75, DialogResult = DialogResult.Cancel };
			okButton.Click += OnOkClick;

			Controls.AddRange(new Control[] { nameLabel, nameTextBox, documentationLabel, documentationTextBox, checkSecurityCheckBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			// Surrounding spaces are trimmed, so "  Admin " is compared and renamed as "Admin".
			var name = nameTextBox.Text.Trim();
			// The rename is attempted only when the name differs. If it is refused, the handler
			// returns before any other property is written.
			if (name != userRole.Name && !userRole.ObsoleteRename(ActionMode.CheckAndDo, name))
			{
				return;
			}

			// Documentation and the security flag are written only after the rename has succeeded
			// or was not needed.
			userRole.Description = documentationTextBox.Text;
			userRole.CheckSecurity = checkSecurityCheckBox.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
