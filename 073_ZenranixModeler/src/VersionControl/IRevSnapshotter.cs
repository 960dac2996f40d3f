/*
 * Declares creating a project snapshot with or without an explicit file path, adding the snapshot
 * files to a zip archive, and checking whether a snapshot or its data exists.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevSnapshotter
    {
        void CreateSnapshot(IProject project, string filePath);
        void CreateSnapshot(IProject project);
        void AddSnapshotFiles(IProject project, Ionic.Zip.ZipFile zipFile);

        bool SnapshotExists(IProject project);

        bool DataExists(IProject project);
    }
}
