using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages;

public interface IPackager
{
	/// <summary>
	/// Exports the given part of the project to a package. This call will write the physical
	/// document files to the package, and the project file will have the buildupdate property set.
	/// </summary>
	/// <param name="sourceProjectDir">Source project diretory</param>
	/// <param name="project">Project</param>
	/// <param name="packageFilePath">Package file path</param>
	/// <param name="packageManifest">Package manifest</param>
	/// <param name="unitsToExclude">Units to exclude, can be null</param>
	/// <param name="exportPackageHooks">Authors of named hooks receive a callback so they can alter project content on disk before it is exported</param>
	/// <param name="info">To be used to cancel the export and report progress</param>
	void Export(
		string sourceProjectDir,
		IProject project,
		string packageFilePath,
		PackageManifest packageManifest,
		ISet<Guid> unitsToExclude = null,
		IEnumerable<IExportPackageHook> exportPackageHooks = null,
		IProgressInfo info = null
	);

	/// <summary>
	/// Exports the given part of the project to a package. This call will write the physical
	/// document files to the package, and the project file will have the buildupdate property set.
	/// </summary>
	/// <param name="sourceProjectDir">Source project diretory</param>
	/// <param name="project">Project</param>
    /// <param name="packageFilePath">Package file path</param>
	/// <param name="packageManifest">Package manifest</param>
	/// <param name="info">To be used to cancel the export and report progress</param>
	void ExportProtected(
		string sourceProjectDir,
		IProject project,
		string packageFilePath,
		PackageManifest packageManifest,
        IProgressInfo info = null
	);
}
