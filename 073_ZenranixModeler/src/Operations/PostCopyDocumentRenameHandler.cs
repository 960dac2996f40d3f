/*
 * Fixes up a document after it has been duplicated. If its name clashes within its module, it gets
 * a unique name. Its element tree is then post-processed, and usages of the original identifier
 * inside the document are rewritten to its new identifier.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
    [Service]
    public class PostCopyDocumentRenameHandler : IPostCopyDocumentHandler
    {
        private readonly IPostprocessor postprocessor;
        private readonly IUsagesProvider usagesProvider;

        public PostCopyDocumentRenameHandler(IPostprocessor postprocessor, IUsagesProvider usagesProvider)
        {
            this.postprocessor = postprocessor;
            this.usagesProvider = usagesProvider;
        }

        public void HandleDuplicatedDocument(INamedDocument document, Identifier originalIdentifier)
        {
            var module = document.GetModule();
            var name = document.Name;
            // A name that passes validation is kept. Only a failing name is replaced by a unique
            // one for that document type.
            if (module.ValidateExistingDocumentName(document).Failed)
            {
                name = module.GetUniqueDocumentName(document.DocumentType, name);
            }
            // The rename runs even when the name is unchanged, so the identifier reflects the
            // document's current module and name.
            document.UnsafeRename(name);
            UpdateInternalDocumentUsages(document, originalIdentifier);
        }

        private void UpdateInternalDocumentUsages(INamedDocument document, Identifier oldIdentifier)
        {
            // Post-processing runs before the new identifier is read, and the renames are applied
            // to this document only.
            postprocessor.PostprocessElementTree(document);

            var newIdentifier = document.Identifier;

            var renames = new List<IdentifierRename> { new IdentifierRename(oldIdentifier, newIdentifier) };
            usagesProvider.ApplyRenames(document, renames);
        }
    }
}
