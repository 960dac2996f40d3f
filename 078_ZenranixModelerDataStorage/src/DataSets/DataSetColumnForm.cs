using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// The add and edit dialog of a column of a data set's Java action source (DataSetEditor's column grid):
	/// its name, unique among the source's columns, and its type, of the kinds the generated Java can return
	/// (DataSetCode.ColumnTypeClass). OK writes both to the column.
	/// </summary>
	public class DataSetColumnForm : ModelerForm
	{
		private static readonly DataTypeKind[] columnKinds =
		{
			DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.Decimal, DataTypeKind.Enumeration,
			DataTypeKind.Float, DataTypeKind.Integer, DataTypeKind.String
		};

		private readonly DataSetColumn column;
		private IContainer components = null;
		private Label lblName;
		private TextBox txtName;
		private Label lblType;
		private DataTypeControl dataTypeControl;
		private Button btnOk;
		private Button btnCancel;

		public DataSetColumnForm(DataSetColumn column, bool isNew)
		{
			this.column = column;
			InitializeComponent();
			Text = isNew ? "Add Column" : "Edit Column";
			txtName.Text = column.Name;
			dataTypeControl.Init(column.Container.Container.Container, column.Type, columnKinds);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The name follows the column's naming rules and is not that of another column of the source.
			var otherNames = column.Container.Columns.Where(c => c != column).Select(c => c.Name);
			var nameIsValid = NameUtil.ValidateNewName(txtName.Text, DataSetColumn.NameConfig, otherNames);
			if (!nameIsValid.Successful)
			{
				Dialogs.Error(nameIsValid.ErrorMessage);
				return;
			}
			string reason = "";
			if (!dataTypeControl.IsValid(ref reason))
			{
				Dialogs.Error(reason);
				return;
			}
			column.Name = txtName.Text;
			column.Type = dataTypeControl.GetDataType();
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
			// DataSetColumnForm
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
			this.Name = "DataSetColumnForm";
			this.Text = "Column";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
