using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages;

public interface IModulePackageExporter
{
	/// <summary>
	/// Exports the module to a module package on disk, which can be imported into another environment.
	/// </summary>
	/// <param name="sourceModule">the module to export</param>
	/// <param name="extraFiles">Any additional files to export next to the project export spreadsheets and main mpr.</param>
	/// <param name="packageFile">the file where the package should be saved to</param>
	/// <param name="info">to be used to cancel the export and report progress</param>
	void Export(IModule sourceModule, IEnumerable<string> extraFiles, string packageFile, IProgressInfo info = default);

	/// <summary>
	/// Exports the module to a module package on disk, which can be imported into another environment.
	/// </summary>
	/// <param name="sourceModule">the module to export</param>
	/// <param name="extraFiles">Any additional files to export next to the project export spreadsheets and main mpr.</param>
	/// <param name="packageFile">the file where the package should be saved to</param>
	/// <param name="info">to be used to cancel the export and report progress</param>
	void Export(IModule sourceModule, IEnumerable<PackageFileBase> extraFiles, string packageFile, IProgressInfo info = default);
}
