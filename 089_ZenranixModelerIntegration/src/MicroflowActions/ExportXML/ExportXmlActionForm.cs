/*
 * Builds the property form for an Export XML microflow action: an Action group picks the export
 * mapping and the scope variable passed as its parameter, and an output group picks where the XML
 * is stored. The parameter type and the variables offered both come from the selected mapping
 * through GetParameterType. Choosing an output kind replaces the action's OutputMethod and the
 * form part that edits it, and OK commits only after that form part's BeforeCommit accepts.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	public class ExportXmlActionForm : MicroflowActionForm<ExportXmlAction>
	{
		private IFormPart outputMethodFormPart;
		/// <summary>
		/// Matched by name in the constructor from ParameterVariableName; stays null when the name
		/// is empty or no allowed variable carries it.
		/// </summary>
		private Variable parameterVariable;

		public ExportXmlActionForm(ExportXmlAction action)
			: base(action)
		{
			var parameterResult = GetParameterType();
			var allowedParameterValues = GetAllowedParameterValues(parameterResult);
			// Nulls are skipped so the "(none)" entry can never match a name.
			parameterVariable = allowedParameterValues.Values.Where(v => v != null).FirstOrDefault(v => v.Name == action.ParameterVariableName);
			outputMethodFormPart = action.OutputMethod.GetFormPart();
		}

		private KeyValueList<Variable> GetAllowedParameterValues(Result<DataType> parameterResult)
		{
			var variables = new KeyValueList<Variable>();
			// The first entry, "(none)", maps to null so the combo box can clear the parameter.
			variables.Add("(none)", null);
			var scopeVariables = from v in Element.ScopeVariables where v.DataType.CanBeUsedAs(parameterResult.Value) select v;

			foreach (var scopeVariable in scopeVariables)
			{
				variables.Add(scopeVariable.DisplayMember, scopeVariable);
			}
			return variables;
		}

		protected override void CollectActionControls(IGroup form)
		{
			var actionGroup = form.AddGroupBox("Action");
			actionGroup.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(Element, "Mapping", mapping => Element.SelectDocument(mapping, true))
					.Get(() => Element.ExportMappingId)
					.Set(v => Element.ExportMappingId = v);

			var parameterResult = GetParameterType();
			actionGroup.AddTextBox("Parameter type")
				.Get(() => !parameterResult.Successful ? "(none)" : parameterResult.Value.ToString());
			var allowedParameterValues = GetAllowedParameterValues(parameterResult);
			actionGroup.AddComboBox("Parameter", allowedParameterValues.Values, allowedParameterValues.FindKey)
				.Get(() => parameterVariable)
				.Set(v =>
				{
					parameterVariable = v;
					// Clearing to "(none)" stores an empty name, not null.
					Element.ParameterVariableName = v == null ? "" : v.Name;
				});
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			base.CollectOutputControls(outputGroup);
			var values = new KeyValueList<System.Type>();
			values.Add("FileDocument", typeof(FileDocumentExport));
			values.Add("String Variable", typeof(VariableExport));
			
			outputGroup.AddRadioButtons("Store in", values.Values, values.FindKey)
				.Get(() => Element.OutputMethod.GetType())
				.Set(t => {
	                Element.OutputMethod = CreateOutputMethod(t);
					outputMethodFormPart = Element.OutputMethod.GetFormPart();
				});
				
			// Collects controls from whichever output form part is current when this runs, after
			// the radio buttons are added.
			outputMethodFormPart.CollectControls(outputGroup);
		}
		
		private OutputMethod CreateOutputMethod(System.Type type)
		{
			// Invokes the first public constructor with the action as its only argument;
			// FileDocumentExport and VariableExport each declare one such constructor.
			return (OutputMethod)type.GetConstructors()[0].Invoke(new object[] { Element });
		}

		public override bool OnOKPressed()
		{
			// Short-circuits: if the output part's BeforeCommit returns false, the base OK
			// handling never runs.
			return outputMethodFormPart.BeforeCommit() && base.OnOKPressed();
		}

		private Result<DataType> GetParameterType()
		{
			var hasParameter = false;
			var parameterType = DataType.Unknown;
			if (Element.ExportMappingId != null)
			{
				var mapping = IdentifierUtil.Resolve(Element.ExportMappingId, Element);
				if(mapping != null)
				{
					hasParameter = mapping.HasParameter;
					parameterType = mapping.ParameterDataType;
				}
			}
			// Succeeds only when a resolved mapping has a parameter, but carries DataType.Unknown
			// or the mapping's type either way; a missing id or unresolved mapping gives an
			// unsuccessful result, which the text box shows as "(none)".
			return Result.Conditional(hasParameter, "").WithValue(parameterType);
		}
	}
}
