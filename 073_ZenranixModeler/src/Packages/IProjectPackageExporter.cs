/*
 * Exports a project to a package file, with a DataSnapshotType choosing where its data comes from.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    public interface IProjectPackageExporter
    {
        void Export(
            IProject project,
            string packagePath,
            string packageFilePath,
            DataSnapshotType dataSnapshotType,
            IProgressInfo info = null);
    }
}
