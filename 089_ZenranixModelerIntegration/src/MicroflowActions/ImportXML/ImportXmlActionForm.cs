/*
 * Shows the edit dialog for an ImportXmlAction, run through Show inside a transaction. A
 * result-handling part edits the action's ResultHandling. A variable-source part reads the store
 * flag and return type from that part, so the output controls follow the dialog's unsaved state.
 * On OK, both parts commit before the base form finishes.
 */
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions.ImportXML {
    internal class ImportXmlActionForm : MicroflowActionForm<ImportXmlAction> {
        private readonly ResultHandlingFormPart resultHandlingFormPart;
        private readonly VariableSourceFormPart variableSourceFormPart;

        private ImportXmlActionForm(ImportXmlAction element)
            : base(element) {
            resultHandlingFormPart = new ResultHandlingFormPart(Element.ResultHandling);

            // The lambdas are evaluated when needed rather than at construction, so later changes
            // in the result-handling part show up here.
            variableSourceFormPart = VariableSourceFormPart.New(Element,
                () => resultHandlingFormPart.StoreInVariable,
                () => resultHandlingFormPart.GetReturnType());
        }

        public static void Show(ImportXmlAction action) {
            FormSpecUtil.ShowDialogInTransaction(new ImportXmlActionForm(action), action, "edit import XML action");
        }

        protected override void CollectInputControls(IGroup inputGroup) {
            base.CollectInputControls(inputGroup);
            var fileDocument = DataType.Object(SystemModule.FileDocumentId, Element);

            // Lists only in-scope variables whose type can be used as FileDocument, the same rule
            // Check enforces, and stores the chosen name.
            inputGroup.AddComboBox("XML document",
                Element.Container.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(fileDocument)).Select(var => var.Name), 
                var => var)
                .Get(() => Element.XmlDocumentVariableName)
                .Set(v => Element.XmlDocumentVariableName = v);
        }

        protected override void CollectActionControls(IGroup form) {
            var actionSpec = form.AddGroupBox("XML-to-domain mapping");
            resultHandlingFormPart.CollectMappingControls(actionSpec, true, true);
        }

        protected override void CollectOutputControls(IGroup outputGroup) {
            resultHandlingFormPart.CollectStoreInVariableControls(outputGroup);
            variableSourceFormPart.CollectControls(outputGroup);
            base.CollectOutputControls(outputGroup);
        }

        public override bool OnOKPressed() {
            // The result-handling part commits before the variable-source part, whose lambdas read
            // from it, and both commit before the base handler.
            resultHandlingFormPart.BeforeCommit();
            variableSourceFormPart.BeforeCommit();
            return base.OnOKPressed();
        }
    }
}
