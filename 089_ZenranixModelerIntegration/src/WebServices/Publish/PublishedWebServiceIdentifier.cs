/*
 * Names a published web service document by its module's identifier plus the service name, as
 * built by the document type's CreateIdentifier.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	[UIName("Published web service")]
	public class PublishedWebServiceIdentifier : NamedDocumentIdentifier<PublishedWebServiceIdentifier, PublishedWebService>
	{
		public PublishedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName) :
			base(moduleIdentifier, providedServiceName) { }
	}
}
