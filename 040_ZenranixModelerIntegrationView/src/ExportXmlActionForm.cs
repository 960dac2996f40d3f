/*
 * Edits an XML export action in a dialog. The constructor records the chosen parameter variable,
 * the form part of the current output method and the validation flag. The mapping and parameter
 * controls write to the action straight away, while the validation flag is held in a field and
 * written only when OK is pressed. The parameter type and the list of allowed parameters both come
 * from the selected export mapping, read by GetParameterType. Changing "Store in" replaces the
 * output method and its form part, and OnOKPressed commits that part before the base class handles
 * OK.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
	public class ExportXmlActionForm : MicroflowActionForm<ExportXmlAction>
	{
		/// <summary>
		/// Replaced whenever the "Store in" choice changes, so BeforeCommit in OnOKPressed always
		/// targets the output method that is currently set.
		/// </summary>
		private IFormPart outputMethodFormPart;
		/// <summary>
		/// Copy of the action's flag, edited by the radio buttons and written back only in
		/// OnOKPressed.
		/// </summary>
		private bool isValidationRequired;
		/// <summary>
		/// The variable shown in the Parameter combo box; null stands for the "(none)" entry.
		/// </summary>
		private Variable parameterVariable;

		public ExportXmlActionForm(ExportXmlAction action)
			: base(action)
		{
			var parameterResult = GetParameterType();
			var values = GetAllowedParameterValues(parameterResult);
			// The "(none)" entry has a null value, so nulls are filtered out before names are
			// compared. If the stored name is out of scope or no longer matches the mapping's
			// type, the selection stays null.
			parameterVariable = values.Values.Where(v => v != null).FirstOrDefault(v => v.Name == Element.ParameterVariableName);
			
			outputMethodFormPart = Element.OutputMethod.GetFormPart();
			isValidationRequired = Element.IsValidationRequired;
		}

		/// <summary>
		/// The list starts with "(none)" mapped to null, followed by each scope variable whose type
		/// can be used as the mapping's parameter type, keyed by its display member.
		/// </summary>
		private KeyValueList<Variable> GetAllowedParameterValues(Result<DataType> parameterResult)
		{
			var values = new KeyValueList<Variable>();
			values.Add("(none)", null);
			IEnumerable<Variable> variables = Element.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(Element, parameterResult.Value));
			foreach (Variable variable in variables)
				values.Add(variable.DisplayMember, variable);
			return values;
		}

		protected override void CollectActionControls(IGroup form)
		{
			GroupBoxSpec actionGroup = GroupUtil.AddGroupBox(form, "Action");
			actionGroup.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(Element, "Mapping",
				mapping => CommonSelectors.SelectDocument<ExportMapping>(Element, mapping, true, null, null))
				.Get(() => Element.ExportMappingId)
				.Set(v => Element.ExportMappingId = v);

			// The Get lambda captures this result, so the text box shows the parameter type as it
			// was when the controls were collected.
			var parameterResult = GetParameterType();
			actionGroup.AddTextBox("Parameter type")
				.Get(() => {
					if (!parameterResult.Successful)
						return "(none)";
					return parameterResult.Value.ToString();
				});

			var values = GetAllowedParameterValues(parameterResult);
			actionGroup.AddComboBox("Parameter", values.Values, values.FindKey)
				.Get(() => parameterVariable)
				.Set(v =>
				{
					parameterVariable = v;
					// An empty name is stored when "(none)" is chosen.
					Element.ParameterVariableName = v == null ? "" : v.Name;
				});

			CollectValidationControls(form);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			base.CollectOutputControls(outputGroup);
			// Each label maps to the output method type it creates. The radio buttons find the
			// current choice by comparing against the runtime type of the action's output method.
			KeyValueList<Type> outputMethodTypes = new KeyValueList<Type>();
			outputMethodTypes.Add("FileDocument", typeof(FileDocumentExport));
			outputMethodTypes.Add("String Variable", typeof(VariableExport));
			GroupUtil.AddRadioButtons(outputGroup, "Store in", outputMethodTypes.Values, outputMethodTypes.FindKey)
				.Get(() => Element.OutputMethod.GetType())
				.Set(t =>
				{
					// A fresh instance is built for the new type, so settings of the previous
					// output method are not carried over.
					Element.OutputMethod = CreateOutputMethod(t);
					outputMethodFormPart = Element.OutputMethod.GetFormPart();
				});

			// Only the controls of the form part that is current at collection time are added.
			outputMethodFormPart.CollectControls(outputGroup);
		}

		private void CollectValidationControls(IGroup form)
		{
			GroupBoxSpec validationGroup = GroupUtil.AddGroupBox(form, "Validation");
			GroupUtil.AddRadioButtonsBool(validationGroup, "Validate against schema", "Yes", "No")
				.Get(() => isValidationRequired)
				.Set(v => isValidationRequired = v);
		}
		
		/// <summary>
		/// Uses reflection to call the first public constructor with the action as its only
		/// argument. Each type offered under "Store in" must have such a constructor first.
		/// </summary>
		private OutputMethod CreateOutputMethod(Type type)
		{
			return (OutputMethod)type.GetConstructors()[0].Invoke(new object[] { Element });
		}

		public override bool OnOKPressed()
		{
			// Runs before the base OK handling so pending edits of the output method reach it
			// first.
			outputMethodFormPart.BeforeCommit();
			Element.IsValidationRequired = isValidationRequired;
			return base.OnOKPressed();
		}

		/// <summary>
		/// The result is successful only when the mapping resolves and has a parameter. Its value
		/// is the mapping's ParameterDataType whenever the mapping resolves, and DataType.Unknown
		/// when there is no mapping id or it does not resolve.
		/// </summary>
		private Result<DataType> GetParameterType()
		{
			bool parameterTypeFound = false; 
			DataType returnType = DataType.Unknown;

			if (Element.ExportMappingId != null)
			{
				var exportMapping = IdentifierUtil.Resolve(Element.ExportMappingId, Element);
				if (exportMapping != null)
				{
					parameterTypeFound = exportMapping.HasParameter;
					returnType = exportMapping.ParameterDataType;
				}
			}

			return Result.Conditional(parameterTypeFound, "").WithValue(returnType);
		}
	}
}
