/*
 * A modal dialog for editing a constraint's text in an editor driven by XPathConstraintLanguage
 * for the given context. OK parses the text and asks for confirmation if the result is invalid. It
 * then stores the result in Constraint and closes with DialogResult.OK. Cancel closes through the
 * button's DialogResult and leaves Constraint as it was when the dialog opened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	[Obsolete("Use XPathConstraintForm instead")]
	public class XPathConstraintEditorForm : ModelerForm
	{
		private XPathConstraint constraint;

		private IContainer components;

		private Button btnOK;

		private Button btnCancel;

		private Zenranix.Modeler.Utility.TextEditor.TextEditorControl txtEditor;

		private Button btnHelp;

		public XPathConstraint Constraint => constraint;

		public XPathConstraintEditorForm(XPathConstraint constraint, XPathConstraintContext context)
		{
			// The context is required because the editor language needs it, but the constraint may
			// be null.
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			InitializeComponent();
			btnHelp.Image = Zenranix.Modeler.Theming.Icons.Help;
			txtEditor.SetLanguage(new XPathConstraintLanguage(context));
			// A null constraint opens the editor with empty text.
			txtEditor.Text = constraint?.ToString() ?? "";
			this.constraint = constraint;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			XPathConstraint newConstraint = XPathConstraint.FromString(txtEditor.Text);
			// A parse that returns null skips the validity prompt and is stored as is; an invalid
			// constraint is kept only if the user confirms the warning.
			if (newConstraint != null && !newConstraint.IsValid && !Dialogs.AskWarning("The XPath constraint is not valid. Are you sure you want to leave this dialog?"))
			{
				return;
			}
			constraint = newConstraint;
			base.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Supplies the name of the help page that the help button opens.
		/// </summary>
		protected override string GetHelpPageName()
		{
			return "xpath-constraints";
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			OpenHelpPage();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the dialog: the buttons are anchored to the bottom edge and the editor
		/// stretches with the form. Enter triggers OK and Escape triggers Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			btnOK = new Button();
			btnCancel = new Button();
			txtEditor = new Zenranix.Modeler.Utility.TextEditor.TextEditorControl();
			btnHelp = new Button();
			SuspendLayout();
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(470, 323);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += btnOK_Click;
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(551, 323);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			txtEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtEditor.BackColor = SystemColors.Control;
			txtEditor.Location = new Point(6, 6);
			txtEditor.MinimumSize = new Size(400, 300);
			txtEditor.Name = "txtEditor";
			txtEditor.Size = new Size(620, 311);
			txtEditor.TabIndex = 0;
			btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnHelp.ImageAlign = ContentAlignment.BottomCenter;
			btnHelp.Location = new Point(6, 323);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new Size(26, 23);
			btnHelp.TabIndex = 5;
			btnHelp.TextAlign = ContentAlignment.TopCenter;
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += btnHelp_Click;
			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(632, 352);
			Controls.Add(btnHelp);
			Controls.Add(txtEditor);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			MinimumSize = new Size(640, 386);
			Name = "XPathConstraintEditorForm";
			Text = "XPath Constraint";
			ResumeLayout(false);
		}
	}
}
