using System.ComponentModel;

namespace Zenranix.Modeler.DataHub.Catalog.Analytics
{
    public enum DataHubExternalLinkSubject
	{
		/// <summary>
		/// Description texts are the captions sent as analytics subjects; renaming them changes
		/// reported data.
		/// </summary>
		[Description("app_store")]
		AppStore,
		[Description("data_catalog")]
		DataCatalog,
		[Description("entity_detail")]
		EntityDetail,
		[Description("service_detail")]
		ServiceDetail,
		[Description("technical_help")]
		TechnicalHelp,
	}
}
