/*
 * A dialog for choosing the microflow an ExportMicroflowCall runs and mapping each microflow
 * parameter to one of the supplied arguments. Until OK, the chosen microflow exists only as text
 * in the read-only box, which GetMicroFlowFromUI resolves. FillGrid turns mappings into rows, each
 * with a combo box of type-compatible arguments. RefreshParameterMappings rebuilds the mappings
 * from the microflow's parameters and keeps earlier choices by parameter name. When shown, the
 * dialog refreshes stale mappings and opens the selector if no microflow is set. OK writes the
 * identifier back and replaces every mapping on the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class ExportMicroFlowCallForm : ModelerForm
	{
		private readonly ExportMicroflowCall call;
		/// <summary>
		/// The candidate arguments, offered in every row's combo box and in the dialog that creates
		/// a new microflow.
		/// </summary>
		private readonly List<ExportArgumentItem> arguments;

		/// <summary>
		///  Required designer variable.
		/// </summary>
		private IContainer components = null;

		private TextBox txtMicroFlowId;
		private Label label1;
		private Button btnSelectMicroFlow;
		private DataGridView grdMappings;
		private Button btnOK;
		private Button btnCancel;
		private DataGridViewTextBoxColumn colParameter;
		private DataGridViewTextBoxColumn colParameterType;
		private DataGridViewComboBoxColumn colValue;

		public ExportMicroFlowCallForm(ExportMicroflowCall call, List<ExportArgumentItem> arguments)
		{
			InitializeComponent();

			this.call = call;
			this.arguments = arguments;

			// Concatenating with an empty string turns a null MicroflowId into "".
			txtMicroFlowId.Text = call.MicroflowId + "";
			FillGrid(call.ParameterMappings);
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void FillGrid(IList<ExportMicroflowCallParameterMapping> parameterMappings)
		{
			Dictionary<String, DataType> parameterTypes = new Dictionary<string, DataType>();
			IMicroflow microflow = GetMicroFlowFromUI();

			if (microflow != null)
			{
				foreach (IMicroflowParameter parameter in microflow.GetParameters())
				{
					parameterTypes.Add(parameter.Name, parameter.Type);
				}
			}

			// Rows line up with mappings by index, so row i shows parameterMappings[i].
			grdMappings.RowCount = parameterMappings.Count;
			for (int i = 0; i < parameterMappings.Count; i++)
			{
				DataGridViewRow row = grdMappings.Rows[i];
				ExportMicroflowCallParameterMapping parameterMapping = parameterMappings[i];
				row.Cells[colParameter.Index].Value = parameterMapping.ParameterId.Name;

				DataType parameterType;
				parameterTypes.TryGetValue(parameterMapping.ParameterId.Name, out parameterType);
				row.Cells[colParameterType.Index].Value = parameterType.ToString();

				DataGridViewComboBoxCell parameterComboBox = (DataGridViewComboBoxCell)row.Cells[colValue.Index];

				// The first option is always level 0 with Void type and stands for no argument,
				// the value Check reports as missing.
				var options = new List<ExportArgumentItem> {new ExportArgumentItem(0, DataType.Void)};

				foreach (ExportArgumentItem argument in arguments)
				{
					if (argument.Type.CanBeUsedAs(parameterType))
					{
						options.Add(argument);
					}
				}

				parameterComboBox.DataSource = options;
				parameterComboBox.DisplayMember = "Caption";
				// The cell value is the integer level, which RefreshParameterMappings and
				// btnOK_Click read back with an int cast.
				parameterComboBox.ValueMember = "LevelOfParent";
				parameterComboBox.DropDownWidth = 400;

				var selectedItem = options.Find(a => a.LevelOfParent == parameterMapping.LevelOfParent);

				// If the saved level is not among this row's compatible options, the cell falls
				// back to 0, meaning no argument.
				parameterComboBox.Value = selectedItem == null ? 0 : selectedItem.LevelOfParent;
			}
		}

		private void MicroFlowCallForm_Shown(object sender, EventArgs e)
		{
			// A false result rebuilds the grid from the current microflow and then tells the user.
			if (!call.CheckParameters())
			{
				RefreshParameterMappings();
				Dialogs.Info("The parameter mapping has been updated because the microflow was changed.");
			}
			// With no microflow set, the selector opens straight away.
			if (call.MicroflowId == null)
			{
				btnSelectMicroFlow.PerformClick();
			}
		}

		private void RefreshParameterMappings()
		{
			IMicroflow microflow = GetMicroFlowFromUI();

			if (microflow == null)
			{
				grdMappings.RowCount = 0;
				return;
			}

			List<ExportMicroflowCallParameterMapping> mappings = new List<ExportMicroflowCallParameterMapping>();
			foreach (IMicroflowParameter parameter in microflow.GetParameters())
			{
				// Parameters with an empty name or an unknown type get no row.
				if (parameter.Name != "" && !parameter.Type.IsUnknown)
				{
					// find a mapping with setting in old grid
					int levelOfParent = 0;

					// The old rows are read before FillGrid replaces them, which is how earlier
					// choices survive a refresh.
					foreach (DataGridViewRow gridRow in grdMappings.Rows)
					{
						if (parameter.Name == (string) gridRow.Cells[colParameter.Index].Value)
						{
							levelOfParent = (int) gridRow.Cells[colValue.Index].Value;
							break;
						}
					}

					mappings.Add(new ExportMicroflowCallParameterMapping(call, parameter.Identifier, levelOfParent));
				}
			}
			FillGrid(mappings);

			// select the only suggestion for each of the boxes, note that the 1st item is always void
			foreach (DataGridViewRow gridRow in grdMappings.Rows)
			{
				DataGridViewComboBoxCell parameterComboBox = (DataGridViewComboBoxCell) gridRow.Cells[colValue.Index];
				// Two items means Void plus exactly one compatible argument. That argument is then
				// chosen, even over a kept choice of 0.
				if (parameterComboBox.Items.Count == 2)
				{
					parameterComboBox.Value = ((ExportArgumentItem) parameterComboBox.Items[1]).LevelOfParent;
				}
			}
		}

		private IMicroflow GetMicroFlowFromUI()
		{
			MicroflowIdentifier microFlowId = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
			if (microFlowId != null)
			{
				return microFlowId.Resolve(call);
			}
			return null;
		}

		private void btnSelectMicroFlow_Click(object sender, EventArgs e)
		{
			MicroflowIdentifier microFlowId = MicroflowIdentifier.FromString(txtMicroFlowId.Text);

			// The current microflow is passed as the preselection, and
			// CreateNewObjectObtainmentFlow runs when a new microflow is created.
			Option<IMicroflow> result = CommonSelectors.SelectMicroflow(call, microFlowId.ApplyResolve(call), true, null, CreateNewObjectObtainmentFlow);
			if (result.HasValue)
			{
				// A null selection empties the text, so the refresh finds no microflow and clears
				// the grid.
				txtMicroFlowId.Text = result.Value == null ? "" : result.Value.Identifier.ToString();

				RefreshParameterMappings();
			}
		}

		/// <summary>
		/// Returns false if the argument dialog is cancelled. Otherwise it gives the new microflow
		/// one parameter per checked argument and a return type.
		/// </summary>
		private bool CreateNewObjectObtainmentFlow(Microflow microflow)
		{
			List<ExportArgumentItem> checkedArguments;
			using (SelectCustomObjectHandlerArgumentsForm dialog = new SelectCustomObjectHandlerArgumentsForm(arguments))
			{
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				checkedArguments = dialog.CheckedArguments.ToList();
			}

			List<NameAndType> xs = new List<NameAndType>();

			foreach (ExportArgumentItem item in checkedArguments)
			{
				string baseName = item.Type.ToParameterName();
				string name = baseName;
				int i = 2;
				// Keeps names unique: three arguments whose type yields "Customer" become
				// "Customer", "Customer_2" and "Customer_3".
				while (xs.Exists(nt => nt.Name == name))
				{
					name = baseName + "_" + i++;
				}
				xs.Add(new NameAndType(name, item.Type));
			}

			// The return type is a list of the entity when the call's container's container
			// IsMany, otherwise a single object.
			DataType resultType = call.Container.Container.IsMany ? DataType.List(call.Container.EntityId, call) : DataType.Object(call.Container.EntityId, call);
			
			microflow.InitParametersAndReturnType(xs, resultType);
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			MicroflowIdentifier selectedFlow = MicroflowIdentifier.FromString(txtMicroFlowId.Text);

			// The identifier is stored even when null. Mappings are cleared first and rebuilt only
			// if a microflow is selected.
			call.MicroflowId = selectedFlow;
			call.ClearParameterMappings();
			if (selectedFlow != null)
			{
				for (int i = 0; i < grdMappings.RowCount; i++)
				{
					DataGridViewRow row = grdMappings.Rows[i];

					String parameterName = (String) row.Cells[colParameter.Index].Value;
					int value = (int) row.Cells[colValue.Index].Value;

					// The identifier is rebuilt from the selected flow and the row's name, and the
					// level comes from the combo value.
					call.AddParameterMapping(new ExportMicroflowCallParameterMapping(call, new MicroflowParameterIdentifier(selectedFlow, parameterName), value));
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtMicroFlowId = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnSelectMicroFlow = new System.Windows.Forms.Button();
			this.grdMappings = new System.Windows.Forms.DataGridView();
			this.colParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colParameterType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
			this.SuspendLayout();
			// 
			// txtMicroFlowId
			// 
			this.txtMicroFlowId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMicroFlowId.Location = new System.Drawing.Point(74, 6);
			this.txtMicroFlowId.Name = "txtMicroFlowId";
			this.txtMicroFlowId.ReadOnly = true;
			this.txtMicroFlowId.Size = new System.Drawing.Size(387, 20);
			this.txtMicroFlowId.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Microflow";
			// 
			// btnSelectMicroFlow
			// 
			this.btnSelectMicroFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectMicroFlow.Location = new System.Drawing.Point(467, 6);
			this.btnSelectMicroFlow.Name = "btnSelectMicroFlow";
			this.btnSelectMicroFlow.Size = new System.Drawing.Size(60, 20);
			this.btnSelectMicroFlow.TabIndex = 2;
			this.btnSelectMicroFlow.Text = "Select...";
			this.btnSelectMicroFlow.UseVisualStyleBackColor = true;
			this.btnSelectMicroFlow.Click += new System.EventHandler(this.btnSelectMicroFlow_Click);
			// 
			// grdMappings
			// 
			this.grdMappings.AllowUserToAddRows = false;
			this.grdMappings.AllowUserToDeleteRows = false;
			this.grdMappings.AllowUserToResizeRows = false;
			this.grdMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grdMappings.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdMappings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdMappings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameter,
            this.colParameterType,
            this.colValue});
			this.grdMappings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.grdMappings.Location = new System.Drawing.Point(6, 32);
			this.grdMappings.Name = "grdMappings";
			this.grdMappings.RowHeadersVisible = false;
			this.grdMappings.Size = new System.Drawing.Size(521, 213);
			this.grdMappings.TabIndex = 3;
			// 
			// colParameter
			// 
			this.colParameter.HeaderText = "Parameter";
			this.colParameter.Name = "colParameter";
			this.colParameter.ReadOnly = true;
			// 
			// colParameterType
			// 
			this.colParameterType.HeaderText = "Type";
			this.colParameterType.Name = "colParameterType";
			this.colParameterType.ReadOnly = true;
			// 
			// colValue
			// 
			this.colValue.HeaderText = "Argument";
			this.colValue.Name = "colValue";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(371, 251);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(452, 251);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// MicroFlowCallForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(533, 280);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grdMappings);
			this.Controls.Add(this.btnSelectMicroFlow);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtMicroFlowId);
			this.Name = "MicroFlowCallForm";
			this.Text = "Microflow To Obtain Object(s)";
			this.Shown += new System.EventHandler(this.MicroFlowCallForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
