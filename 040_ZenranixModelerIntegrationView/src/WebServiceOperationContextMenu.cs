/*
 * Web service variant of the versioned operation context menu, supplying its category and its
 * wording for the operation type.
 */
namespace Zenranix.Modeler.Integration.View
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;

	internal class WebServiceOperationContextMenu : VersionedServiceOperationContextMenu<PublishedWebService>
	{
		protected override string Category
		{
			get { return "web services"; }
		}

		protected override string OperationTypeDescription
		{
			get { return "web service operation"; }
		}

		protected override string GetServiceName(PublishedOperation operation)
		{
			// The operation's versioned service is cast to a document object, and the name of its
			// Container is returned as the service name.
			return ((IDocumentObject<IPublishedServiceBase>)operation.VersionedService).Container.Name;
		}
	}
}
