using System.Configuration;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// The program's settings by name, read from the appSettings of its configuration file (as
	/// ModelerVersion reads BuildNumber there); a name that is not set gives null. The file is opened
	/// here: under Mono, once System.Web reads its own configuration (HttpUtility's decoding does, as
	/// the sign-in's callback decodes its address), ConfigurationManager.AppSettings gives a web
	/// configuration's settings instead of the program's.
	/// </summary>
	[Service]
	internal class ConfigurationProvider : IConfigurationProvider, IConfigurationManager
	{
		private readonly KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;

		public bool HasSetting(string name)
		{
			return settings[name] != null;
		}

		public string GetSetting(string name)
		{
			return settings[name]?.Value;
		}
	}
}
