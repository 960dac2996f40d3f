using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Responsible for exporting a solution as a compressed .mda (Zenranix Deployment Archive) or encoded .mdaz file.
/// </summary>
public interface ISolutionPackageExporter
{
	/// <summary>
	/// Packages up the complete project to an mda. This call will not only write the physical contents of the project to disk, but also export information about the live data.
	/// </summary>
	/// <param name="project">The project to export.</param>
	/// <param name="packageFilePath">The path where the mda file should be written to. </param>
	/// <param name="dataSnapshotType">The dataSnapshotType to use</param>
	/// <param name="isHeadless"></param>
	/// <returns>An Error if the export could not be completed successfully, otherwise nil.</returns>
	/// <seealso cref="IProject"/>
	Result Export(IProject project, string packageFilePath, DataSnapshotType dataSnapshotType, bool isHeadless = false);
}
