/*
 * Builds a generate-document microflow action from a given document template. The alias names the
 * generic creator base closed over DocumentTemplate and GenerateDocumentAction.
 */
using LegacyMicroflowActionCreator = Zenranix.Modeler.Microflows.Actions.MicroflowActionCreator<Zenranix.Modeler.DocumentTemplates.Documents.DocumentTemplate, Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction>;

using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    [Service]
    internal class GenerateDocumentActionCreator : LegacyMicroflowActionCreator
    {
        /// <summary>
        /// The new action sits in the given activity and keeps the template's Identifier, not the
        /// template object itself.
        /// </summary>
        public override Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction CreateAction(ActionActivity container, Zenranix.Modeler.DocumentTemplates.Documents.DocumentTemplate template)
        {
            return new Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction(container, template.Identifier);
        }
    }
}
