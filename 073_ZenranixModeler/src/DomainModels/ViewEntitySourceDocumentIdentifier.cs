/*
 * Typed identifier for view entity source documents, built from a module identifier and a document
 * name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[UINameAttribute("View entity source document")]
	public class ViewEntitySourceDocumentIdentifier : NamedDocumentIdentifier<ViewEntitySourceDocumentIdentifier, ViewEntitySourceDocument>
	{
		public ViewEntitySourceDocumentIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
		{
		}
		
		public ViewEntitySourceDocument GetViewEntitySourceDocument(IEntity entity)
		{
			// Resolves relative to the given entity; the as-cast yields null for any other kind of
			// document.
			return ResolveAsDocument(entity) as ViewEntitySourceDocument;
		}
	}
}
