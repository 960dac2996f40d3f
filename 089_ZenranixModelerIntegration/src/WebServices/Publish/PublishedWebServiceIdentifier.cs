using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	/// <summary>
	/// The second generic argument is PublishedAppService, not PublishedWebService, as declared.
	/// </summary>
	[UIName("Published web service")]
	public class PublishedWebServiceIdentifier : NamedDocumentIdentifier<PublishedWebServiceIdentifier, PublishedAppService>
	{
		public PublishedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName) :
			base(moduleIdentifier, providedServiceName) { }
	}
}
