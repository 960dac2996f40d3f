namespace Zenranix.Modeler.Integration.View.DataHub {
	/// <summary>
	/// Names of the Eto styles that the Data Hub service controls set on their parts; a platform
	/// styling initializer can register a look for each name.
	/// </summary>
	public static class NamedStyles {
		public const string DataHubServiceContentControlStyle = "DataHubServiceContentControlStyle";
		public const string DataHubServiceHeaderInfoStyle = "DataHubServiceHeaderInfoStyle";
		public const string DataHubServiceHeaderTitleStyle = "DataHubServiceHeaderTitleStyle";
		public const string DataHubServiceIconStyle = "DataHubServiceIconStyle";
		public const string DefaultIconStyle = "DefaultIconStyle";
		public const string DoubleIconStyle = "DoubleIconStyle";
	}
}
