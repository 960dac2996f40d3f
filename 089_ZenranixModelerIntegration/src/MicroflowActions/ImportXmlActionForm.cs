/*
 * Builds the edit dialog for an ImportXmlAction from three groups: an input combo box of file
 * document variables, a mapping group box, and output controls. Two form parts share state. The
 * variable source part reads the store-in-variable flag and the return type from the
 * result-handling part through delegates, so both follow what is currently on screen. Show runs
 * the dialog inside a transaction, and OnOKPressed lets both parts commit their edits before the
 * base class completes.
 */
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	internal class ImportXmlActionForm : MicroflowActionForm<ImportXmlAction>
	{
		private readonly ResultHandlingFormPart resultHandlingFormPart;
		private readonly VariableSourceFormPart variableSourceFormPart;

		private ImportXmlActionForm(ImportXmlAction element) : base(element)
		{
			resultHandlingFormPart = new ResultHandlingFormPart(Element.ResultHandling);
			variableSourceFormPart = VariableSourceFormPart.New(Element, () => resultHandlingFormPart.StoreInVariable, () => resultHandlingFormPart.GetReturnType(), "");
		}

		public static void Show(ImportXmlAction action)
		{
			new ImportXmlActionForm(action).ShowDialogInTransaction(action, "edit import XML action");
		}

		protected override void CollectInputControls(IGroup inputGroup)
		{
			base.CollectInputControls(inputGroup);

			var fileDocument = DataType.Object(SystemModule.FileDocumentId, Element);
			// Offers only scope variables whose type can be used as the system file document type,
			// the same test ImportXmlAction.Check applies.
			inputGroup.AddComboBox("XML document", Element.Container.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(fileDocument)).Select(var => var.Name), var => var)
				.Get(() => Element.XmlDocumentVariableName)
				.Set(v => Element.XmlDocumentVariableName = v);
		}

		protected override void CollectActionControls(IGroup form)
		{
			GroupBoxSpec mappingBox = form.AddGroupBox("XML-to-domain mapping");
			resultHandlingFormPart.CollectMappingControls(mappingBox, true, true);
		}

		protected override void CollectOutputControls(IGroup outputGroup)
		{
			resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
			variableSourceFormPart.CollectControls(outputGroup);
			// The base output controls are added after the result and variable controls.
			base.CollectOutputControls(outputGroup);
		}

		public override bool OnOKPressed() {
			resultHandlingFormPart.BeforeCommit();
			variableSourceFormPart.BeforeCommit();
			return base.OnOKPressed();
		}
	}
}
