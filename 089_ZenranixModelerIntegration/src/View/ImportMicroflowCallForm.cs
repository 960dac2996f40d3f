/*
 * Dialog for choosing the microflow an import mapping calls and the XML value that feeds each of
 * its parameters. The microflow id sits in a read-only text box, and FillGrid turns parameter
 * mappings into grid rows. Each row's combo box offers a placeholder plus every argument whose
 * type fits the parameter. Picking a microflow, or opening the form while the call's parameters
 * are out of date, runs RefreshParameterMappings, which rebuilds the rows and pre-selects
 * arguments by name. The call is only changed in btnOK_Click, which replaces all of its mappings
 * with the grid contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportMicroFlowCallForm : ModelerForm
	{
		#region Private Fields

		private readonly ImportMicroflowCall call;
		/// <summary>
		/// Candidate values offered in every row and passed on to the custom-handler dialog.
		/// </summary>
		private readonly List<ImportArgumentItem> arguments;

		#endregion

		#region Constructor & Loader

		public ImportMicroFlowCallForm(ImportMicroflowCall call, List<ImportArgumentItem> arguments)
		{
			InitializeComponent();

			this.call = call;
			this.arguments = arguments;

			txtMicroFlowId.Text = string.Concat(call.MicroflowId);
			
			FillGrid(call.ParameterMappings);

		}
		
		private void FillGrid(IList<ImportMicroflowCallParameterMapping> parameterMappings)
		{
			// Dictionary.Add throws on a duplicate key, so parameter names must be unique here.
			var typeByName = new Dictionary<string, DataType>();
			var microflow = GetMicroFlowFromUI();
			if (microflow != null)
			{
				foreach(var parameter in microflow.GetParameters())
				{
					typeByName.Add(parameter.Name, parameter.Type);
				}
			}
			grdMappings.RowCount = parameterMappings.Count;
			ImportArgumentItem found;

			for (int i = 0; i < parameterMappings.Count; i++)
			{
				var row = grdMappings.Rows[i];

				var parameterMapping = parameterMappings[i];
				row.Cells[colParameter.Index].Value = parameterMapping.ParameterId.Name;
				DataType parameterType;
				// A mapping whose parameter is not in the microflow leaves parameterType at its
				// default value.
				typeByName.TryGetValue(parameterMapping.ParameterId.Name, out parameterType);
				row.Cells[colParameterType.Index].Value = parameterType.ToString();

				var cell = (DataGridViewComboBoxCell)row.Cells[colValue.Index];
				var items = new List<ImportArgumentItem>();

				// Placeholder entry with index -1 and type Void, listed first so that a row can
				// stay unmapped.
				items.Add(new ImportArgumentItem(-1, new ElementPath(new System.Xml.XmlQualifiedName("-", ""), new System.Xml.XmlQualifiedName("")), DataType.Void));

				foreach (var argument in arguments)
				{
					if (argument.Type.CanBeUsedAs(parameterType))
					{
						items.Add(argument);
					}
				}

				cell.DataSource = items;
				cell.DisplayMember = "Caption";
				cell.ValueMember = "Path";
				cell.DropDownWidth = 400;

				// A stored path that is not offered, including null, falls back to the placeholder
				// path.
				found =
					items.Find(
						delegate(ImportArgumentItem a) { return a.Path == parameterMapping.ValueElementPath; });

				cell.Value = found == null ? new ElementPath(new System.Xml.XmlQualifiedName("-"), new System.Xml.XmlQualifiedName("")) : found.Path;
			}
		}

		private void MicroFlowCallForm_Shown(object sender, EventArgs e)
		{
			// When the call's stored parameters no longer match the microflow, the grid is rebuilt
			// and the user is told; an unset microflow opens the selector straight away.
			if (!call.CheckParameters())
			{
				RefreshParameterMappings();
				Dialogs.Info("The parameter mapping has been updated because the microflow was changed.");
			}

			if (call.MicroflowId == null)
			{
				btnSelectMicroFlow.PerformClick();
			}
		}

		private void RefreshParameterMappings()
		{
			var microflow = GetMicroFlowFromUI();
			if (microflow == null)
			{
				grdMappings.RowCount = 0;
				return;
			}

			// Old values are read from the current grid rows before FillGrid rewrites them.
			// Parameters with an empty name or an Unknown type get no row.
			var newMappings = new List<ImportMicroflowCallParameterMapping>();
			foreach (var parameter in microflow.GetParameters())
			{
				if (parameter.Name == "")
					continue;

				if (!parameter.Type.IsUnknown)
				{
					ElementPath oldValue = null;
					foreach (DataGridViewRow row in grdMappings.Rows)
					{
						if (parameter.Name == (string)row.Cells[colParameter.Index].Value)
						{
							oldValue = (ElementPath)row.Cells[colValue.Index].Value;
							break;
						}
					}
					newMappings.Add(new ImportMicroflowCallParameterMapping(call, (MicroflowParameterIdentifier)parameter.Identifier, oldValue));
				}
			}
			FillGrid(newMappings);
			foreach (DataGridViewRow row in grdMappings.Rows)
			{
				var cell = (DataGridViewComboBoxCell)row.Cells[colValue.Index];

				// Two items means the placeholder plus exactly one compatible argument, which is
				// chosen outright.
				if (cell.Items.Count == 2)
				{
					cell.Value = ((ImportArgumentItem) cell.Items[1]).Path;
				}
				else
				{
					// Otherwise the first item whose last path step, or whose sanitized full path,
					// equals the parameter name is chosen. These are the same names
					// CreateNewCustomObjectHandler produces. This runs after the carried-over
					// values are set, so a match replaces them.
					string parameterName = (string)row.Cells[colParameter.Name].Value;
					foreach (ImportArgumentItem item in cell.Items)
					{
						if (item.Path.LastStep.QualifiedElementName.Name == parameterName ||
							NameUtil.ReplaceInvalidChars(item.Path.ToString(), true) == parameterName)
						{
							cell.Value = item.Path;
							break;
						}
					}
				}
			}
		}
		#endregion
		#region Private methods

		private IMicroflow GetMicroFlowFromUI()
		{
			// When FromString returns null, no microflow is resolved.
			MicroflowIdentifier id = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
			if (id != null)
			{
				return IdentifierUtil.Resolve(id, call);
			}

			return null;
		}

		#endregion

		#region Button Handlers

		private void btnSelectMicroFlow_Click(object sender, EventArgs e)
		{
			IMicroflow microflow = IdentifierUtil.ApplyResolve(MicroflowIdentifier.FromString(txtMicroFlowId.Text), call);

			var selected = CommonSelectors.SelectMicroflow(call, microflow, /* disallowReadOnly */ true, null, createNewDocumentHandler: CreateNewCustomObjectHandler);

			// No value means the selector was cancelled; a null value clears the microflow.
			if (selected.HasValue)
			{
				txtMicroFlowId.Text = selected.Value == null ? "" : selected.Value.Identifier.ToString();
				RefreshParameterMappings();
			}
		}

		/// <summary>
		/// Fills in a new microflow's parameters from the arguments the user checks, and returns
		/// false if the user cancels. Names come from each path's last step with parentheses
		/// removed, and the two special paths get fixed names. A name that occurs more than once
		/// among the checked last steps is replaced by the sanitized full path, so two paths both
		/// ending in Name each get a distinct path-based name. The return type is an object of the
		/// call's container entity.
		/// </summary>
		private bool CreateNewCustomObjectHandler(Microflow microflow)
		{
			List<ImportArgumentItem> customArguments;

			using (var argumentForm = new ImportSelectCustomObjectHandlerArgumentsForm(arguments))
			{
				if (argumentForm.ShowDialog() != DialogResult.OK)
				{
					return false;
				}

				customArguments = argumentForm.CheckedArguments.ToList();
			}

			var parameters = new List<NameAndType>();
			var names = new List<string>();
			
			foreach (ImportArgumentItem item in customArguments)
			{
				names.Add(item.Path.LastStep.QualifiedElementName.Name);
			}
			foreach (ImportArgumentItem item in customArguments)
			{
				string name = null;
				if (item.Path.Is(new System.Xml.XmlQualifiedName("(parameter)"), new System.Xml.XmlQualifiedName("")))
				{
					name = "XMLMappingParameter";
				}
				else if (item.Path.Is(new System.Xml.XmlQualifiedName("(parent)"), new System.Xml.XmlQualifiedName("")))
				{
					name = "XMLMappingParent";
				}
				else
				{
					name = item.Path.LastStep.QualifiedElementName.Name;
					name = name.Replace("(", "").Replace(")", "");
					if (names.FindAll(delegate(string n) { return n == name; }).Count > 1)
					{
						name = NameUtil.ReplaceInvalidChars(item.Path.ToString().Replace("(", "").Replace(")", ""), true);
					}
				}
				parameters.Add(new NameAndType(name, item.Type));
			}

			var type = DataType.Object(call.Container.EntityId, call);

			microflow.InitParametersAndReturnType(parameters, type);

			return true;

		}


		private void btnOK_Click(object sender, EventArgs e)
		{
			var identifier = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
			
			call.MicroflowId = identifier;

			// Mappings are rebuilt from scratch, one per grid row, including rows left on the
			// placeholder; with no microflow selected none are added.
			call.ClearParameterMappings();

			if (identifier != null)
			{
				for (int i = 0; i < grdMappings.RowCount; i++)
				{
					var row = grdMappings.Rows[i];

					string parameter = (string)row.Cells[colParameter.Index].Value;
					var value = (ElementPath) row.Cells[colValue.Index].Value;

					call.AddParameterMapping(new ImportMicroflowCallParameterMapping(call, new MicroflowParameterIdentifier(identifier, parameter), value));
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region Designer

		private System.ComponentModel.IContainer components = null;
		private TextBox txtMicroFlowId;
		private Label label1;
		private Button btnSelectMicroFlow;
		private DataGridView grdMappings;
		private Button btnOK;
		private Button btnCancel;
		private DataGridViewTextBoxColumn colParameter;
		private DataGridViewTextBoxColumn colParameterType;
		private DataGridViewComboBoxColumn colValue;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cancel closes the form through its DialogResult, and Shown runs MicroFlowCallForm_Shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtMicroFlowId = new TextBox();
			this.label1 = new Label();
			this.btnSelectMicroFlow = new Button();
			this.grdMappings = new DataGridView();
			this.colParameter = new DataGridViewTextBoxColumn();
			this.colParameterType = new DataGridViewTextBoxColumn();
			this.colValue = new DataGridViewComboBoxColumn();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
			this.SuspendLayout();
			// 
			// txtMicroFlowId
			// 
			this.txtMicroFlowId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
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
			this.btnSelectMicroFlow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSelectMicroFlow.Location = new System.Drawing.Point(467, 6);
			this.btnSelectMicroFlow.Name = "btnSelectMicroFlow";
			this.btnSelectMicroFlow.Size = new System.Drawing.Size(60, 20);
			this.btnSelectMicroFlow.TabIndex = 2;
			this.btnSelectMicroFlow.Text = "Select...";
			this.btnSelectMicroFlow.UseVisualStyleBackColor = true;
			this.btnSelectMicroFlow.Click += new EventHandler(this.btnSelectMicroFlow_Click);
			// 
			// grdMappings
			// 
			this.grdMappings.AllowUserToAddRows = false;
			this.grdMappings.AllowUserToDeleteRows = false;
			this.grdMappings.AllowUserToResizeRows = false;
			this.grdMappings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grdMappings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.grdMappings.BorderStyle = BorderStyle.None;
			this.grdMappings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdMappings.Columns.AddRange(new DataGridViewColumn[] {
				this.colParameter,
				this.colParameterType,
				this.colValue});
			this.grdMappings.EditMode = DataGridViewEditMode.EditOnEnter;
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
			this.colParameterType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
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
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(371, 251);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(452, 251);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ImportMicroFlowCallForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(533, 280);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grdMappings);
			this.Controls.Add(this.btnSelectMicroFlow);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtMicroFlowId);
			this.Name = "MicroFlowCallForm";
			this.Text = "Microflow To Obtain Object";
			this.Shown += new EventHandler(this.MicroFlowCallForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
