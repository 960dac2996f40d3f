using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Written from its callers: the category that the integration service document types (consumed
	/// and published OData, REST, web and app services) are listed under in the add-document menus.
	/// </summary>
	public static class IntegrationPlugin
	{
		public static readonly INamedDocumentCategory SERVICES = new NamedDocumentCategory("Services", 104f);
	}
}
