/*
 * Base for modelers found through the registry. It keeps the version and install folder, resolves
 * the executable once at construction, and derives the display strings and product name from the
 * version on each read. Subclasses add only what their uninstall route needs.
 */
using System;
using System.IO;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	internal abstract class InstalledModeler : IModelerInfo
	{
		private const string OLD_MODELER_EXECUTABLE = "Modeler.exe";
		private const string MODELER_EXECUTABLE = "studiopro.exe";

		private readonly IProductNameProvider productNameProvider;

		protected InstalledModeler(IFileSystem fileSystem, string modelerVersion, string installLocation)
		{
			productNameProvider = new ProductNameProvider();
			ModelerVersion = modelerVersion;
			InstallLocation = installLocation;

			// InstallLocation must be set before this call, because GetExecutablePath reads it.
			// With install folder C:\X, C:\X\modeler\Modeler.exe is used if that file exists;
			// otherwise C:\X\modeler\studiopro.exe is used, whether or not that file exists.
			var oldModelerExePath = GetExecutablePath(OLD_MODELER_EXECUTABLE);
			ModelerExePath = fileSystem.FileExists(oldModelerExePath) ? oldModelerExePath : GetExecutablePath(MODELER_EXECUTABLE);
		}

		private string InstallLocation { get; }

		public ModelerType Type => ModelerType.Installed;

		public string ModelerExePath { get; }

		public string ModelerVersion { get; }

		public string DisplayVersion => VersionUtil.GetDisplayVersion(ModelerVersion, new Version(0, 0, 0, 0));

		public string DisplayVersionWithBuildNumber => VersionUtil.GetDisplayVersionWithBuildNumber(ModelerVersion, new Version(0, 0, 0, 0));

		public string ProductName => productNameProvider.GetProductNameByVersion(DisplayVersion);

		public bool CanUninstall => true;

		private string GetExecutablePath(string executableFile)
		{
			return Path.Combine(InstallLocation, "modeler", executableFile);
		}
	}
}
