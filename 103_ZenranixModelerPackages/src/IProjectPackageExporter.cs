using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Exports a project as an mpr (not mda!) .
/// </summary>
public interface IProjectPackageExporter
{
	/// <summary>
	/// Exports a complete project to an MPR file.  This call will not only write the physical contents of the project file to disk, but also export information about the live data.
	/// </summary>
	/// <param name="project">The project to export.</param>
	/// <param name="packageFilePath">The path where the MPR file should be written to. </param>
	/// <param name="dataSnapshotType"></param>
	/// <param name="info">The object to report progress and cancel the export.</param>
	/// <returns>A Error if the export could not be completed successfully, otherwise nil.</returns>
	/// <seealso cref="IProject"/>
	Result Export(IProject project, string packageFilePath, DataSnapshotType dataSnapshotType, IProgressInfo info = null);
}
