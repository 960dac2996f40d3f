/*
 * Builds the editor form for an import action from four parts: an input variable picked from the
 * action's scope, the import mapping controls, optional schema validation and the output variable.
 * The constructor makes sure the result handling has an import mapping call before the mapping
 * part is bound to it. The same store-in-variable part that builds the output controls is asked to
 * validate when OK is pressed.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportActionForm : MicroflowActionForm<ImportAction>
	{
		private readonly ImportMappingCallFormPart importMappingCallFormPart;
		private readonly StoreInVariablePart storeInVariablePart;

		public ImportActionForm(ImportAction action) : base(action)
		{
			// The mapping part is bound to this call object, so a call is created first when
			// absent; otherwise the part would receive null.
			if (action.ResultHandling.ImportMappingCall == null)
			{
				UndoManager.PropDo(action, "Initialize import mapping container", delegate
				{
					ImportMappingCall importMappingCall = new ImportMappingCall(action.ResultHandling);
					action.ResultHandling.ImportMappingCall = importMappingCall;
				});
			}
			this.importMappingCallFormPart = new ImportMappingCallFormPart(action.ResultHandling.ImportMappingCall, true);
			this.storeInVariablePart = new StoreInVariablePart(action);
		}

		protected override void CollectInputControls(IGroup inputGroup)
		{
			base.CollectInputControls(inputGroup);
			// Only scope variables the action accepts are offered, and the getter looks the stored
			// name up again on each read.
			var choices = (((DocumentObject<ActionActivity>)(object)base.Element).Container).ScopeVariables.Where((Variable v) => base.Element.IsVariableAllowed(v));
			inputGroup.AddComboBox("Variable", choices, (Variable v) => v.DisplayMember).Get(() => (((DocumentObject<ActionActivity>)(object)base.Element).Container).FindScopeVariable(base.Element.DocumentVariableName)).Set(delegate (Variable v)
			{
				base.Element.DocumentVariableName = v.Name;
			});
			inputGroup.AddLabel("You can choose a string, a file document, an HttpRequest or an HttpResponse", 0, false).Indent(131);
		}

		protected override void CollectActionControls(IGroup form)
		{
			this.importMappingCallFormPart.CollectControls(form);
			this.CollectValidationControls(form);
		}

		private void CollectValidationControls(IGroup form)
		{
			// The group also shows when validation is already required, so a true value can still
			// be switched off. Otherwise the flag is reset to false on every collection.
			if (base.Element.SupportsValidation || base.Element.IsValidationRequired)
			{
				form.AddGroupBox("Validation").AddRadioButtonsBool("Validate against schema", "Yes", "No", renderVertically: false, null).Get(() => base.Element.IsValidationRequired)
					.Set(delegate (bool v)
					{
						base.Element.IsValidationRequired = v;
					});
			}
			else
			{
				base.Element.IsValidationRequired = false;
			}
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			// The result data type is refreshed from the current mapping before the variable part
			// builds its controls.
			base.Element.ResultHandling.VariableDataType = base.Element.GetReturnType();
			this.storeInVariablePart.CollectControls(outputGroup, null);
			base.CollectOutputControls(outputGroup);
		}

		public override bool OnOKPressed()
		{
			// OK is accepted only when ShowErrorDialog returns false for the variable part's
			// result.
			Result result = this.storeInVariablePart.OnOKPressed();
			return !ResultUtil.ShowErrorDialog(result);
		}
	}
}
