/*
 * Identifies a published OData service by its module and name; all behaviour comes from the
 * generic named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Published OData")]
    public class PublishedOdataServiceIdentifier : NamedDocumentIdentifier<PublishedOdataServiceIdentifier, PublishedOdataService>
	{
		public PublishedOdataServiceIdentifier(ModuleIdentifier moduleIdentifier, string odataServiceName)
			: base(moduleIdentifier, odataServiceName)
		{
		}
	}
}
