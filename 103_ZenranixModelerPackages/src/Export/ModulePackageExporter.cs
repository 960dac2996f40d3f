/*
 * Exports one module into a module package. The source module is copied or cloned into a fresh,
 * empty Project. The extra files and the files from every registered file system plugin are listed
 * in a manifest. The result goes to IPackager: through ExportProtected for protected modules and
 * through Export otherwise.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages.Export;

[Service]
class ModulePackageExporter : IModulePackageExporter
{
	private readonly IPackager packager;
	private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
	private readonly IPackageUtils packageUtils;

	public ModulePackageExporter(IPackager packager, IFileSystemPluginRegistry fileSystemPluginRegistry, IPackageUtils packageUtils)
	{
		this.packager = packager;
		this.fileSystemPluginRegistry = fileSystemPluginRegistry;
		this.packageUtils = packageUtils;
	}

	public void Export(
		IModule sourceModule,
		IEnumerable<string> extraFiles,
		string packageFile,
		IProgressInfo info = null)
		=> Export(sourceModule, extraFiles.Select(filePath => (PackageFileBase)new PackageFileFromDisk(filePath)), packageFile, info);

	public void Export(
		IModule sourceModule,
		IEnumerable<PackageFileBase> extraFiles,
		string packageFile,
		IProgressInfo info = null)
	{
		var projectDir = sourceModule.GetProject().ProjectDir;

		var exportFiles = new List<PackageFileBase>();
		if (extraFiles != null)
			exportFiles.AddRange(extraFiles);

		foreach (var fileSystemPlugin in fileSystemPluginRegistry.Plugins)
			exportFiles.AddRange(fileSystemPlugin.GetModuleFiles(projectDir, sourceModule));

		Project targetProject = new Project();
		// Example: a Protected Solution module goes through MakeClone, while a Protected AddOn or
		// any non-protected module goes through MakeCopy. Only the AddOn also gets
		// RescueDataStorageGuids.
		IModule targetModule = ShouldRetainModelGuids(sourceModule)
			? Replicator.MakeClone(sourceModule, targetProject)
			: Replicator.MakeCopy(sourceModule, targetProject);
		// For a distributable project, the packaged module records its own version as its based-on
		// version. The assignment is made on targetModule's settings.
		if (sourceModule.GetProject().Settings.DistributionSettings.IsDistributable)
			targetModule.ModuleSettings.BasedOnVersion = targetModule.ModuleSettings.Version;

		if (ShouldRescueStorageGuids(sourceModule))
			packageUtils.RescueDataStorageGuids(sourceModule, targetModule);

		// The module is added before packaging because the packager receives only the project.
		targetProject.UnsafeAddModule(targetModule);
		PackageManifest package = PackageManifest.ForModule("project", targetModule.Name, sourceModule.ModuleSettings.ExtensionName);

		package.AddFiles(exportFiles);

		// Protected modules return here and never reach the plain export below, which passes no
		// exclusions or hooks.
		if (sourceModule.ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
		{
			packager.ExportProtected(projectDir, targetProject, packageFile, package, info);
			return;
		}

		packager.Export(
			sourceProjectDir: projectDir,
			project: targetProject,
			packageFilePath: packageFile,
			packageManifest: package,
			unitsToExclude: null,
			exportPackageHooks: null,
			info: info);
	}

	private static bool ShouldRescueStorageGuids(IModule module)
		=> module.ModuleSettings.ExportLevel == ModuleExportLevel.Protected
		   && module.ModuleSettings.ProtectedModuleType == ProtectedModuleType.AddOn;

	private static bool ShouldRetainModelGuids(IModule module)
		=> module.ModuleSettings.ExportLevel == ModuleExportLevel.Protected
		   && module.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution;
}
