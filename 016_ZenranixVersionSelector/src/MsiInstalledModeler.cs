/*
 * Describes an installed modeler that is removed through Windows Installer. PackageGuid holds the
 * registry subkey name, which ModelerUninstaller passes to msiexec /x.
 */
using System.Diagnostics;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[DebuggerDisplay("{ModelerVersion} ({PackageGuid})")]
	internal class MsiInstalledModeler : InstalledModeler
	{
		public MsiInstalledModeler(IFileSystem fileSystem, string modelerVersion, string installLocation, string packageGuid) : base(fileSystem, modelerVersion, installLocation)
		{
			PackageGuid = packageGuid;
		}

		public string PackageGuid { get; }
	}
}
