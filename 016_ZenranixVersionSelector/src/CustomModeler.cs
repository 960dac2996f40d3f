/*
 * Modeler entry added by the user. Its version and executable path are fixed at construction, its
 * type is Custom, it can never be uninstalled, and both display versions equal the raw version
 * string.
 */
using System.Diagnostics;

namespace Zenranix.VersionSelector
{
	/// <summary>
	/// The debugger shows each entry as its version followed by the path in parentheses.
	/// </summary>
	[DebuggerDisplay("{ModelerVersion} ({ModelerExePath})")]
	internal class CustomModeler : IModelerInfo
	{
		public CustomModeler(string modelerVersion, string modelerExePath)
		{
			ModelerVersion = modelerVersion;
			ModelerExePath = modelerExePath;
		}

		public ModelerType Type
		{
			get { return ModelerType.Custom; }
		}
		
		public string ModelerExePath { get; }

		public string ModelerVersion { get; }

		public string DisplayVersion
		{
			get { return ModelerVersion; }
		}

		public string DisplayVersionWithBuildNumber
		{
			get { return ModelerVersion; }
		}

		public string ProductName
		{
			get { return "Zenranix"; }
		}

		public bool CanUninstall
		{
			get { return false; }
		}
	}
}
