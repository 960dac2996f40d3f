/*
 * Plain data holder for a support level's name, color and link.
 */
namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
	public class ContentSupportType
	{
		public string Name { get; set; }

		public string Color { get; set; }

		public string Link { get; set; }
	}
}
