/*
 * Lists the kinds of Data Hub external link reported to analytics, each member carrying a
 * Description string.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.DataHub.Catalog.Analytics
{
    public enum DataHubExternalLinkSubject
	{
		[Description("app_store")]
		StudioProDownload,
		[Description("data_catalog")]
		DataHubCatalog,
		[Description("entity_detail")]
		Entity,
		[Description("service_detail")]
		ServiceCatalog,
		[Description("technical_help")]
		DataHubGuide,
	}
}
