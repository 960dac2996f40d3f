/*
 * Declares a single operation that creates a snapshot of a given project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevSnapshotterUI
    {
        void CreateSnapshot(IProject project);
    }
}
