/*
 * Identifies a page document by its module and form name, relying on the generic named-document
 * identifier base for all behaviour.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	[UINameAttribute( "Page" )]
	public class PageIdentifier : NamedDocumentIdentifier<PageIdentifier, Page>
	{
		public PageIdentifier( ModuleIdentifier moduleIdentifier, string formName ) : base( moduleIdentifier, formName )
		{
		}
	}
}
