using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    /// <summary>
    /// Every registered snapshot is taken and compared separately.
    /// </summary>
    [RegisterAll]
    public interface ISnapshot
    {
        /// <summary>
        /// Takes a snapshot of the current state of the project and the external files.
        /// </summary>
        /// <returns>true if scan was uninterrupted</returns>
        bool TakeSnapshot(IProject project, IProgressInfo progressInfo = null);

        /// <summary>
        /// Resets the snapshot: sets the snapshot entries to the last change entries.
        /// </summary>
        void Reset();

        /// <summary>
        /// Calculates the changes in the project and the external files compared
        /// to the snapshot.
        /// </summary>
        /// <returns>true if the scan is complete without interruption</returns>
        bool CalculateChanges(IProject project, IProgressInfo progressInfo = null);

        /// <summary>
        /// Determines if the changes made to the project only
        /// contains changes that can be updated using the "Update Running Project"
        /// feature.
        /// </summary>
        /// <returns></returns>
        bool CanUpdateRunningProject(IProject project);

        /// <summary>
        /// Determines if the jar files for this project are up-to-date.
        /// </summary>
        /// <returns></returns>
        bool IsProjectJarUpToDate(IProject project);
    }
}
