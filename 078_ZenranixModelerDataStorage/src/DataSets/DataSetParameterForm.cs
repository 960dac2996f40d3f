using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// The add and edit dialog of a data set's parameter (DataSetEditor's parameter grid): its name, unique
	/// among the data set's parameters, and its type, of the kinds the generated Java takes
	/// (DataSetCode.ParameterType; a decimal only as a range). OK writes both to the parameter.
	/// </summary>
	public class DataSetParameterForm : ModelerForm
	{
		private static readonly DataTypeKind[] parameterKinds =
		{
			DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.DateTimeRange, DataTypeKind.DecimalRange,
			DataTypeKind.Enumeration, DataTypeKind.Float, DataTypeKind.FloatRange, DataTypeKind.Integer,
			DataTypeKind.IntegerRange, DataTypeKind.Object, DataTypeKind.List, DataTypeKind.String
		};

		private readonly IDataSetParameter parameter;
		private IContainer components = null;
		private Label lblName;
		private TextBox txtName;
		private Label lblType;
		private DataTypeControl dataTypeControl;
		private Button btnOk;
		private Button btnCancel;

		public DataSetParameterForm(IDataSetParameter parameter, bool isNew)
		{
			this.parameter = parameter;
			InitializeComponent();
			Text = isNew ? "Add Parameter" : "Edit Parameter";
			txtName.Text = parameter.Name;
			dataTypeControl.Init(DataSet.Container, parameter.Type, parameterKinds);
		}

		private IDataSet DataSet => ((DataSetParameter)parameter).Container;

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The name follows the parameters' naming rules and is not that of another parameter of the data set.
			var otherNames = DataSet.Parameters.Where(p => p != parameter).Select(p => p.Name);
			var nameIsValid = NameUtil.ValidateNewName(txtName.Text, DataSetParameter.NameConfig, otherNames);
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
			parameter.Name = txtName.Text;
			parameter.Type = dataTypeControl.GetDataType();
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
			// DataSetParameterForm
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
			this.Name = "DataSetParameterForm";
			this.Text = "Parameter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
