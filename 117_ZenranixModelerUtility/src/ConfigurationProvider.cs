using System.Configuration;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// The program's settings by name, read from the appSettings of its configuration file (as
	/// ModelerVersion reads BuildNumber there); a name that is not set gives null.
	/// </summary>
	[Service]
	internal class ConfigurationProvider : IConfigurationProvider, IConfigurationManager
	{
		public bool HasSetting(string name)
		{
			return ConfigurationManager.AppSettings[name] != null;
		}

		public string GetSetting(string name)
		{
			return ConfigurationManager.AppSettings[name];
		}
	}
}
