/*
 * Edits a MicroflowCall in a dialog: which microflow it calls, and which argument path feeds each
 * of that microflow's parameters. The constructor fills the grid from the call's existing
 * mappings. On Shown, stale mappings are rebuilt and, if no microflow is set yet, the selector
 * opens. The microflow identity lives only as text in txtMicroFlowId, which GetMicroFlowFromUI
 * parses and resolves each time it is needed. Nothing is written back to the call until OK, which
 * replaces all of its mappings with one per grid row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ImportMappings {
	public partial class MicroFlowCallForm : ModelerForm {
		/// <summary>
		/// Edited in place, but only btnOK_Click writes its microflow and mappings back.
		/// </summary>
		private readonly MicroflowCall call;
		/// <summary>
		/// The candidate values for every row's drop-down; each row shows only those whose type
		/// fits that row's parameter.
		/// </summary>
		private readonly List<ArgumentItem> arguments;

		public MicroFlowCallForm(MicroflowCall call, List<ArgumentItem> arguments) {
			InitializeComponent();

			this.call = call;
			this.arguments = arguments;
            // Concatenating with "" gives empty text instead of throwing when MicroflowId is null.
            txtMicroFlowId.Text = call.MicroflowId + "";
			FillGrid(call.ParameterMappings);
		}

		/// <summary>
		/// Builds one row per mapping, in list order. Each parameter's type is looked up by name in
		/// the microflow currently resolved from the text box.
		/// </summary>
		private void FillGrid(IList<MicroflowCallParameterMapping> parameterMappings) {
			// Retrieve parameters		
			Dictionary<string, DataType> parameterTypes = new Dictionary<string, DataType>();
			Microflow mf = GetMicroFlowFromUI();
			if (mf != null) {
				foreach (MicroflowParameter param in mf.GetParameters()) {
					// Dictionary.Add throws on a repeated parameter name.
					parameterTypes.Add(param.Name, param.Type);
				}
			}

			// Fill grid			
			grdMappings.RowCount = parameterMappings.Count;
			for (int i = 0; i < parameterMappings.Count; i++) {
				DataGridViewRow row = grdMappings.Rows[i];
				MicroflowCallParameterMapping parameterMapping = parameterMappings[i];
				
				// Parameter name
                row.Cells[colParameter.Index].Value = parameterMapping.ParameterId.Name;

				// Parameter type
                DataType parameterType;
                // If the microflow is unresolved or lacks this name, parameterType keeps its
                // default value.
                parameterTypes.TryGetValue(parameterMapping.ParameterId.Name, out parameterType);
				row.Cells[colParameterType.Index].Value = parameterType.ToString();

				// Argument
				DataGridViewComboBoxCell cellValue = ((DataGridViewComboBoxCell) row.Cells[colValue.Index]);
				List<ArgumentItem> argumentsToShow = new List<ArgumentItem>();
				// Each drop-down starts with a "-" placeholder (index -1, type Void), so every row
				// has a no-argument choice. This is why RefreshParameterMappings reads two items
				// as exactly one real argument.
				argumentsToShow.Add(new ArgumentItem(-1, new ElementPath(new XmlQualifiedName("-"), new XmlQualifiedName("")), DataType.Void));
				foreach (ArgumentItem argument in arguments) {
					if (argument.Type.CanBeUsedAs(parameterType)) {
						argumentsToShow.Add(argument);
					}
				}
				cellValue.DataSource = argumentsToShow;
				cellValue.DisplayMember = "Caption";
				// With Path as ValueMember, a cell's Value is an ElementPath, which the other
				// methods cast back.
				cellValue.ValueMember = "Path";
				cellValue.DropDownWidth = 400;

				ArgumentItem arg = argumentsToShow.Find(delegate(ArgumentItem a) { return (a.Path == parameterMapping.ValueElementPath); });
				// A stored path that is absent from the filtered list falls back to the
				// placeholder path.
				cellValue.Value = (arg != null ? arg.Path : new ElementPath(new XmlQualifiedName("-"), new XmlQualifiedName("")));
			}
		}


		/// <summary>
		/// Rebuilds the grid when the call reports its parameters no longer match. It then opens
		/// the selector at once when no microflow is chosen.
		/// </summary>
		private void MicroFlowCallForm_Shown(object sender, EventArgs e) {
			if (!call.CheckParameters()) {
				RefreshParameterMappings();
				Dialogs.Info("The parameter mapping has been updated because the microflow was changed.");
			}
            if (call.MicroflowId == null) {
                // Activate Microflow selector
                btnSelectMicroFlow.PerformClick();
            }
		}

		/// <summary>
		/// Rebuilds mappings from the microflow's current parameters. It keeps the path from any
		/// grid row with the same parameter name, then refills the grid and preselects values. The
		/// new mappings are not added to the call.
		/// </summary>
		private void RefreshParameterMappings() {
			Microflow mf = GetMicroFlowFromUI();
			if (mf == null) {
				grdMappings.RowCount = 0;
				return;
			}

			// Create the updated list of parameter mappings
			List<MicroflowCallParameterMapping> parameterMappings = new List<MicroflowCallParameterMapping>();
			foreach (MicroflowParameter parameter in mf.GetParameters()) {
				// Parameters with an empty name, or with an unknown type, get no row.
				if (parameter.Name == "") continue;

				if (!parameter.Type.IsUnknown) {
					ElementPath path = null;
					foreach (DataGridViewRow row in grdMappings.Rows) {
						if (parameter.Name == (string) row.Cells[colParameter.Index].Value) {
							// Path stays null when no existing row has this parameter's name.
							path = (ElementPath)row.Cells[colValue.Index].Value;
							break;
						}
					}

					parameterMappings.Add(new MicroflowCallParameterMapping(call, parameter.Identifier, path));
				}
			}

			FillGrid(parameterMappings);
		
			// Select path specified by user
			foreach (DataGridViewRow row in grdMappings.Rows) {
                DataGridViewComboBoxCell cellValue = (DataGridViewComboBoxCell)row.Cells[colValue.Index];

				// Items are the placeholder plus one argument, so that argument is chosen. This
				// overrides any path carried over from the old row.
				if (cellValue.Items.Count == 2) {
					// We're showing only one argument, so select it
					cellValue.Value = ((ArgumentItem)cellValue.Items[1]).Path;
				} else {
					// Find path by parameter name
					string parameterName = (string) row.Cells[colParameter.Name].Value;
					foreach (ArgumentItem arg in cellValue.Items) {
						// Matches either the argument's last step name or its whole path with
						// invalid characters replaced. These are the two ways
						// btnSelectMicroFlow_Click names parameters.
						if (arg.Path.LastStep.QualifiedElementName.Name == parameterName || NameUtil.ReplaceInvalidChars(arg.Path.ToString(), true) == parameterName) {
                            cellValue.Value = arg.Path;
							break;
						}
					}
				}
			}
		}

		private Microflow GetMicroFlowFromUI() {
            MicroflowIdentifier mfId = NamedDocumentIdentifier<MicroflowIdentifier, Microflow>.FromString(txtMicroFlowId.Text);
            if (mfId != null) {
                return mfId.Resolve(call);
            }
            return null;
		}


		private void btnSelectMicroFlow_Click(object sender, EventArgs e) {
			Microflow currentMicroflow = NamedDocumentIdentifier<MicroflowIdentifier, Microflow>.FromString(txtMicroFlowId.Text).ApplyResolve(call);

			// The callback lets the user check arguments, and returns false if that dialog is not
			// confirmed. It then turns each checked argument into a parameter of the microflow,
			// with an object of the call's container entity as the return type.
			Option<Microflow> newMicroflowOption = CommonSelectors.SelectMicroflow(call, currentMicroflow, true, null, (Microflow mf) => {
				using (SelectCustomObjectHandlerArgumentsForm argForm = new SelectCustomObjectHandlerArgumentsForm(arguments)) {
					if (argForm.ShowDialog() != DialogResult.OK) {
						return false;
					}
					List<ArgumentItem> argumentItems = argForm.CheckedArguments.ToList();

					List<NameAndType> parameters = new List<NameAndType>();
					{
						// Last step names of all checked arguments, used to detect clashes.
						List<string> parameterNames = new List<string>();
						foreach (ArgumentItem arg in argumentItems) {
							parameterNames.Add(arg.Path.LastStep.QualifiedElementName.Name);
						}
						foreach (ArgumentItem arg in argumentItems) {
							string name;
							if (arg.Path.Is(new XmlQualifiedName("(parameter)"), new XmlQualifiedName(""))) {
								name = "XMLMappingParameter";
							} else if (arg.Path.Is(new XmlQualifiedName("(parent)"), new XmlQualifiedName(""))) {
								name = "XMLMappingParent";
							} else {
								name = arg.Path.LastStep.QualifiedElementName.Name;
								name = name.Replace("(", "").Replace(")", "");
                                // If, for example, two arguments both end in "Name", each is named
                                // from its whole path instead, so the names differ.
                                if (parameterNames.FindAll(n => n == name).Count > 1) {
									name = NameUtil.ReplaceInvalidChars(arg.Path.ToString().Replace("(", "").Replace(")", ""), true);
								}
							}
							parameters.Add(new NameAndType(name, arg.Type));
						}
					}

                    DataType parameterType = DataType.Object(call.Container.EntityId, call);
					mf.InitParametersAndReturnType(parameters, parameterType);

					return true;
				}
			});

			// HasValue means the selection was confirmed. A null Value clears the microflow and
			// leaves the text empty.
			if (newMicroflowOption.HasValue) {
                txtMicroFlowId.Text = ((newMicroflowOption.Value == null) ? "" : (newMicroflowOption.Value.Identifier + ""));
				RefreshParameterMappings();
			}
		}

		/// <summary>
		/// Saves the microflow id and replaces all mappings. When no microflow is set, the call is
		/// left with no mappings. Rows left on the placeholder are still saved, with the
		/// placeholder path.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
            MicroflowIdentifier mfId = NamedDocumentIdentifier<MicroflowIdentifier, Microflow>.FromString(txtMicroFlowId.Text);

			// Store values in result
			call.MicroflowId = mfId;

			// Copy parameter mappings
			call.ClearParameterMappings();

			// Process only mapped parameters
			if (mfId != null) {
				for (int row = 0; row < grdMappings.RowCount; row++) {
					DataGridViewRow gridRow = grdMappings.Rows[row];
					string parameterName = (string)gridRow.Cells[colParameter.Index].Value;
					ElementPath valueElementPath = (ElementPath)gridRow.Cells[colValue.Index].Value;
					call.AddParameterMapping(new MicroflowCallParameterMapping(call, new MicroflowParameterIdentifier(mfId, parameterName), valueElementPath));
				}
			}

			// Return OK
			DialogResult = DialogResult.OK;
			// DialogResult is set before Close so the caller sees OK.
			Close();
		}
	}
}
