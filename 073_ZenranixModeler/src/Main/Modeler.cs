using System.Collections.Generic;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Main
{
	/// <summary>
	/// Lists and nested settings start non-null, so callers can add to them without checks. Members
	/// without setters are never replaced, only changed in place.
	/// </summary>
	internal partial class ModelerProjectSettings
	{
		public string ActiveConfigurationID { get; set; } = "";
		public string CurrentLanguageCode { get; set; } = "";
		public string SessionActiveDocumentID { get; set; } = "";
		public List<string> SessionDocumentIDs { get; set; } = new List<string>();
		public Dictionary<string, string> PluginSettings { get; } = new Dictionary<string, string>();
		public ExtensionStatusSettings ExtensionStatusSettings { get; set; } = new ExtensionStatusSettings();
		public Dictionary<string, string> Secrets { get; } = new Dictionary<string, string>();
		public AppTrustSettings AppTrustSettings { get; } = new AppTrustSettings();
		public AntiVirusSettings AntiVirusSettings { get; } = new AntiVirusSettings();
	}

	/// <summary>
	/// Object containing the settings regarding the trust of the app.
	/// </summary>
	public class AppTrustSettings
	{
		/// <summary>
		/// This defaults to false, so a project is untrusted until it is set.
		/// </summary>
		public bool IsTrusted { get; set; }
	}

	/// <summary>
	/// Object containing the settings regarding the anti-virus configuration
	/// </summary>
	public class AntiVirusSettings
	{
		/// <summary>
		/// Whether the app directory is excluded from anti-virus scanning.
		/// </summary>
		public bool IsAppDirectoryExcluded { get; set; }
	}
}
