/*
 * Updates references inside a renamed document. It collects every usage in the document and
 * rewrites those that still use the old identifier to the document's current one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
	[Service]
	internal class RecursiveDocumentRenamer : IRecursiveDocumentRenamer
	{
		public void UpdateInternalDocumentUsages(INamedDocument document, Identifier oldIdentifier)
		{
			Postprocessor.PostprocessElementTreeStatic(document);
			// The new identifier is read from the document itself, so the document must already
			// carry its new name when this is called.
			Identifier identifier = document.Identifier;
			Usages usages = Usages.Collect(document);
			// A single old-to-new pair is applied to all collected usages.
			Renamer.ApplyRenames(ListUtil.New<IdentifierRename>(new IdentifierRename[] { new IdentifierRename(oldIdentifier, identifier) }), usages.GetAllUsages());
		}
	}
}
