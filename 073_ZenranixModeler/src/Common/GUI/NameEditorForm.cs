using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.GUI
{
	/// <summary>
	/// The WinForms dialog that asks for one name (or a password when UsePasswordChar is set).
	/// SelectedName holds the value before and after editing. OK closes the dialog only when the
	/// checker set by CheckName or ValidateName accepts the trimmed name.
	/// </summary>
	public sealed class NameEditorForm : Form
	{
		private readonly TextBox nameTextBox;
		private Func<string, bool> checkName;

		public NameEditorForm(string title, string initialName)
		{
			Text = title;
			SelectedName = initialName ?? "";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(450, 80);

			var nameLabel = new Label { Text = "Name", Left = 10, Top = 14, Width = 60 };
			nameTextBox = new TextBox { Left = 75, Top = 10, Width = 365, Text = SelectedName };
			var okButton = new Button { Text = "OK", Left = 284, Top = 45, Width = 75 };
			var cancelButton = new Button { Text = "Cancel", Left = 365, Top = 45, Width = 75, DialogResult = DialogResult.Cancel };
			okButton.Click += OnOkClick;

			Controls.AddRange(new Control[] { nameLabel, nameTextBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public string SelectedName { get; private set; }

		public bool UsePasswordChar
		{
			get => nameTextBox.UseSystemPasswordChar;
			set => nameTextBox.UseSystemPasswordChar = value;
		}

		/// <summary>
		/// CheckName and ValidateName set the same checker, so whichever is called last wins.
		/// </summary>
		public NameEditorForm CheckName(Func<string, bool> checkName)
		{
			this.checkName = checkName;
			return this;
		}

		/// <summary>
		/// A failed result is shown as an error and keeps the dialog open.
		/// </summary>
		public NameEditorForm ValidateName(Func<string, Result> validateName)
		{
			checkName = name =>
			{
				var result = validateName(name);
				if (result.Failed)
				{
					Dialogs.Error(result.ErrorMessage);
				}
				return result.Successful;
			};
			return this;
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			// The checker sees the trimmed value, which stays in SelectedName even if it is refused.
			SelectedName = nameTextBox.Text.Trim();
			if (checkName?.Invoke(SelectedName) ?? true)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
