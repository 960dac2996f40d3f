/*
 * Edits an XML import action in a dialog that Show opens inside a transaction. The mapping choice,
 * the range and the store-in-variable choice are handled by a ResultHandlingFormPart, and the
 * output variable is handled by a VariableSourceFormPart. The input group lists the variables that
 * can serve as the XML document. The validation flag is held in a field until OK, when both parts
 * are committed, then the flag, then the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportXmlActionForm : MicroflowActionForm<ImportXmlAction>
	{
		private readonly ResultHandlingFormPart resultHandlingFormPart;
		private readonly VariableSourceFormPart variableSourceFormPart;
		private bool isValidationRequired;

		/// <summary>
		/// Private, so the form is created only through Show.
		/// </summary>
		private ImportXmlActionForm(ImportXmlAction element)
			: base(element)
		{
			resultHandlingFormPart = new ResultHandlingFormPart(Element.ResultHandling);
			// The lambdas are evaluated later, so the variable source part sees the current
			// store-in-variable choice and return type rather than their values at construction.
			variableSourceFormPart = VariableSourceFormPart.New(
				Element,
				() => resultHandlingFormPart.StoreInVariable,
				() => resultHandlingFormPart.GetReturnType());
			isValidationRequired = Element.IsValidationRequired;
		}

		public static void Show(ImportXmlAction action)
		{
			FormSpecUtil.ShowDialogInTransaction(new ImportXmlActionForm(action), action, "edit import XML action");
		}

		protected override void CollectInputControls(IGroup inputGroup)
		{
			base.CollectInputControls(inputGroup);

			// The object type of the system file document entity; candidate XML document variables
			// must be usable as this type.
			var binaryTypes = DataType.Object(SystemModule.FileDocumentId);

			// Variables come from the scope of the activity that contains the action, listed by
			// plain name.
			IEnumerable<string> variableNames = (Element.Container as ActionActivity).ScopeVariables.Where(
										var => var.DataType.CanBeUsedAs(Element, binaryTypes))
										.Select(var => var.Name);

			inputGroup.AddComboBox("XML document", variableNames, name => name)
				.Get(() => Element.XmlDocumentVariableName)
				.Set(v => Element.XmlDocumentVariableName = v);
		}

		protected override void CollectActionControls(IGroup form)
		{
			GroupBoxSpec resultHandling = GroupUtil.AddGroupBox(form, "XML-to-domain mapping");
			resultHandlingFormPart.CollectMappingControls(resultHandling, editable: true, isMappingRequired: true);
	
			CollectValidationControls(form);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			// The store-in-variable choice comes first, then the variable controls that depend on
			// it, then the base output controls.
			resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
			variableSourceFormPart.CollectControls(outputGroup);
			base.CollectOutputControls(outputGroup);
		}

		private void CollectValidationControls(IGroup form)
		{
			GroupBoxSpec validationGroup = GroupUtil.AddGroupBox(form, "Validation");
			GroupUtil.AddRadioButtonsBool(validationGroup, "Validate against schema", "Yes", "No")
				.Get(() => isValidationRequired)
				.Set(v => isValidationRequired = v);
		}

		public override bool OnOKPressed()
		{
			// The result handling commit writes the import mapping call and store flag back to
			// ResultHandling before the variable source part commits.
			resultHandlingFormPart.BeforeCommit();
			variableSourceFormPart.BeforeCommit();
			Element.IsValidationRequired = isValidationRequired;
			return base.OnOKPressed();
		}
	}
}
