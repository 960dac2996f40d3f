/*
 * Renames a named document, and if the proposed name fails the module's validation it uses a
 * unique name from the module instead. It then postprocesses the document and rewrites references
 * inside that document from the old identifier to its new one. Usages are collected from this
 * document only, so references held by other documents are not changed here.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Operations
{
	[Service]
	class SafeDocumentRenamer : ISafeDocumentRenamer
	{
		private readonly IPostprocessor postprocessor;

		public SafeDocumentRenamer(IPostprocessor postprocessor)
		{
			this.postprocessor = postprocessor;
		}

		public void Rename(Zenranix.Modeler.Common.INamedDocument document, Identifier oldIdentifier, string proposedName)
		{
			var module = document.GetModule();
			var newName = proposedName;
			// A name equal to the current one, ignoring case, is validated as the document's
			// existing name, so its own name is not counted as a clash. Any other name is
			// validated as new for this document type, and a failure in either case falls back to
			// a unique name.
			if (StringUtil.EqualsIgnoreCase(proposedName, document.Name) ? module.ValidateExistingDocumentName(document).Failed : module.ValidateNewDocumentName(proposedName, document.DocumentType).Failed)
			{
				newName = module.GetUniqueDocumentName(document.DocumentType, proposedName);
			}
			document.UnsafeRename(newName);

			UpdateInternalDocumentUsages(document, oldIdentifier);
		}

		private void UpdateInternalDocumentUsages(INamedDocument document, Identifier oldIdentifier)
		{
			postprocessor.PostprocessElementTree(document);

			Identifier newIdentifier = document.Identifier;
			Usages usages = Usages.Collect(document);
			Renamer.ApplyRenames(ListUtil.New(new IdentifierRename(oldIdentifier, newIdentifier)), usages.GetAllUsages());
		}
	}
}
