/*
 * Lists the kinds of external link subject, each with a fixed integer value and a snake_case
 * Description string.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.Analytics
{
	public enum DataHubExternalLinkSubject
	{
		/// <summary>
		/// The values are set explicitly, so reordering the members does not change their numbers.
		/// </summary>
		[Description("app_store")]
		AppStore = 0,
		[Description("data_catalog")]
		DataCatalog = 1,
		[Description("entity_detail")]
		EntityDetail = 2,
		[Description("service_detail")]
		ServiceDetail = 3,
		[Description("technical_help")]
		TechnicalHelp = 4
	}
}
