using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// The explorer node of a published REST service, as PublishedRestServiceDocumentTypeView
	/// creates it: a named document node. The view hands it the application root URL provider and
	/// the dialogs as well; no entry of this node's own uses them yet.
	/// </summary>
	public class PublishedRestServiceNode : NamedDocumentNode
	{
		public PublishedRestServiceNode(IExplorerOperations explorerOperations, PublishedRestService publishedRestService, ProjectExplorerTreeInfo info,
			IApplicationRootUrlProvider applicationRootUrlProvider, IDialogs dialogs)
			: base(explorerOperations, publishedRestService, info)
		{
		}
	}
}
