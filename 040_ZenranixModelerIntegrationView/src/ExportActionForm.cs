using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;
using IFormPart = Zenranix.Modeler.Microflows.IFormPart;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Edits an export-with-mapping action: the export mapping and its parameter, schema
	/// validation, and where the result is stored (a file document or a new string variable).
	/// </summary>
	public class ExportActionForm : MicroflowActionForm<ExportAction>
	{
		private readonly MappingRequestHandlingFormPart mappingFormPart;
		private IFormPart outputMethodFormPart;

		public ExportActionForm(ExportAction action) : base(action)
		{
			mappingFormPart = new MappingRequestHandlingFormPart(action.ResultHandling, null, string.Empty, false);
			outputMethodFormPart = CreateOutputMethodFormPart(action.OutputMethod);
		}

		protected override void CollectActionControls(IGroup form)
		{
			mappingFormPart.CollectControls(form);
			CollectValidationControls(form);
		}

		private void CollectValidationControls(IGroup form)
		{
			form.AddGroupBox("Validation").AddRadioButtonsBool("Validate against schema", "Yes", "No")
				.Get(() => Element.IsValidationRequired)
				.Set(v => Element.IsValidationRequired = v);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			base.CollectOutputControls(outputGroup);
			var outputMethodTypes = new KeyValueList<Type>();
			outputMethodTypes.Add("FileDocument", typeof(FileDocumentExport));
			outputMethodTypes.Add("String Variable", typeof(VariableExport));
			outputGroup.AddRadioButtons("Store in", outputMethodTypes.Values, outputMethodTypes.FindKey)
				.Get(() => Element.OutputMethod.GetType())
				.Set(t =>
				{
					// Switching the store method builds a new output method and its form part.
					Element.OutputMethod = t == typeof(VariableExport)
						? new VariableExport(Element)
						: new FileDocumentExport(Element);
					outputMethodFormPart = CreateOutputMethodFormPart(Element.OutputMethod);
				});

			outputMethodFormPart.CollectControls(outputGroup);
		}

		private static IFormPart CreateOutputMethodFormPart(OutputMethod outputMethod)
		{
			return outputMethod is VariableExport variableExport
				? new VariableExportFormPart(variableExport)
				: new FileDocumentExportFormPart((FileDocumentExport)outputMethod);
		}

		public override bool OnOKPressed()
		{
			// Both parts commit before the base OK handling, so their values are on the action by
			// the time that runs; either part can refuse.
			if (!mappingFormPart.BeforeCommit() || !outputMethodFormPart.BeforeCommit())
				return false;
			return base.OnOKPressed();
		}
	}
}
