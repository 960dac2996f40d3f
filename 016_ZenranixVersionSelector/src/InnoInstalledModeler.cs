/*
 * Describes an installed modeler that is removed by running its recorded uninstall command.
 * RegistryCrawler reads that command from the registry, and ModelerUninstaller runs it with silent
 * flags.
 */
using System.Diagnostics;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[DebuggerDisplay("{ModelerVersion} ({UninstallString})")]
	internal class InnoInstalledModeler : InstalledModeler
	{
		public InnoInstalledModeler(IFileSystem fileSystem, string modelerVersion, string installLocation, string uninstallString)
			: base(fileSystem, modelerVersion, installLocation)
		{
			UninstallString = uninstallString;
		}

		public string UninstallString { get; }
	}
}
