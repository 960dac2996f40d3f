/*
 * Returns the previous product name for versions that compare below 8.0.0, and the current name
 * for 8.0.0 and later. For example, "7.23.1" maps to "Zenranix Modeler".
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	[Service]
	public class ProductNameProvider : IProductNameProvider
	{
		private const string PRODUCT_NAME = "Zenranix Studio Pro";
		private const string PREVIOUS_PRODUCT_NAME = "Zenranix Modeler";
		private const string FIRST_ZENRANIX_STUDIO_PRO_VERSION = "8.0.0";

		public string GetProductNameByVersion(string version)
		{
			if (VersionUtil.CompareParts(VersionUtil.GetParts(version), VersionUtil.GetParts(FIRST_ZENRANIX_STUDIO_PRO_VERSION)) < 0)
			{
				return PREVIOUS_PRODUCT_NAME;
			}
			else
			{
				return PRODUCT_NAME;
			}
		}
	}
}
