/*
 * A fixed-size dialog with a name box and a data type control, filled by the constructor. OK
 * checks the name first and then the type, shows only the first error it finds, and leaves the
 * dialog open. Only when both checks pass does it hand the values to Apply and close with OK.
 * Cancel closes through the button's own dialog result and never calls Apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// What the data set editor's column and parameter dialogs share: a name, which follows the naming rules of its
	/// kind and is not that of another of its kind, and a type of the kinds given. OK hands both to the subclass.
	/// </summary>
	public abstract class DataSetItemForm : ModelerForm
	{
		private IContainer components = null;
		private Label lblName;
		private TextBox txtName;
		private Label lblType;
		private DataTypeControl dataTypeControl;
		private Button btnOk;
		private Button btnCancel;

		protected DataSetItemForm(string title, IFolder folder, string name, DataType type, IList<DataTypeKind> kinds)
		{
			InitializeComponent();
			Text = title;
			txtName.Text = name;
			// The given kinds are passed straight to the control, so the subclass decides which
			// types can be offered.
			dataTypeControl.Init(folder, type, kinds);
		}

		protected abstract NameConfig NameConfig { get; }

		/// <summary>
		/// The names of the others of its kind, which the name may not take.
		/// </summary>
		protected abstract IEnumerable<string> OtherNames { get; }

		protected abstract void Apply(string name, DataType type);

		private void btnOk_Click(object sender, EventArgs e)
		{
			// NameConfig and OtherNames are asked of the subclass on every click, so the check
			// always uses the current list of other names.
			var nameIsValid = NameUtil.ValidateNewName(txtName.Text, NameConfig, OtherNames);
			if (!nameIsValid.Successful)
			{
				Dialogs.Error(nameIsValid.ErrorMessage);
				return;
			}
			string reason = "";
			// On failure IsValid puts its message into reason through the ref parameter, and that
			// message is what gets shown.
			if (!dataTypeControl.IsValid(ref reason))
			{
				Dialogs.Error(reason);
				return;
			}
			// Apply runs before DialogResult is set, so if Apply throws, the dialog stays open;
			// setting DialogResult is what closes the modal form.
			Apply(txtName.Text, dataTypeControl.GetDataType());
			DialogResult = DialogResult.OK;
		}

		protected override string GetHelpPageName()
		{
			return "data-sets";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// AcceptButton and CancelButton make Enter run the same validation as clicking OK, and
		/// make Esc close with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.dataTypeControl = new Zenranix.Modeler.Common.DataTypeControl();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 15);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(35, 13);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(80, 12);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(292, 20);
			this.txtName.TabIndex = 1;
			// 
			// lblType
			// 
			this.lblType.AutoSize = true;
			this.lblType.Location = new System.Drawing.Point(12, 44);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(31, 13);
			this.lblType.TabIndex = 2;
			this.lblType.Text = "Type";
			// 
			// dataTypeControl
			// 
			this.dataTypeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataTypeControl.Location = new System.Drawing.Point(80, 40);
			this.dataTypeControl.Name = "dataTypeControl";
			this.dataTypeControl.Size = new System.Drawing.Size(292, 50);
			this.dataTypeControl.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(216, 100);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DataSetItemForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 135);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.dataTypeControl);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DataSetItemForm";
			this.Text = "";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
