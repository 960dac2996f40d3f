/*
 * Creates a snapshot of a project from the user interface.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevSnapshotterUI
    {
        void CreateSnapshot(IProject project);
    }
}
