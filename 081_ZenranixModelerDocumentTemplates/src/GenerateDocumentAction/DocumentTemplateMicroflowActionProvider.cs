/*
 * Adds a "Generate document" action to the microflow actions, in its own "Document generation"
 * category.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    [Service]
    internal class DocumentTemplateMicroflowActionProvider : MicroflowActionProvider
    {
        /// <summary>
        /// The type and the category share this constant, which places the action in the category
        /// registered below.
        /// </summary>
        private const string DOCUMENT_CATEGORY_NAME = "Document generation";

        protected override IList<IMicroflowActionType> CreateTypes()
        {
            // Actions built here get null for the argument that GenerateDocumentActionCreator
            // fills with a template Identifier, so they start with no template chosen.
            return new IMicroflowActionType[]
            {
                new MicroflowActionType<Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction>("Generate document", DOCUMENT_CATEGORY_NAME, (ActionActivity a) => new Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction(a, null))
            };
        }

        protected override IList<IMicroflowActionCategory> CreateCategories()
        {
            return new IMicroflowActionCategory[]
            {
                new MicroflowActionCategory(DOCUMENT_CATEGORY_NAME, 7f)
            };
        }
    }
}
