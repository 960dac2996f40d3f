using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.VersionControl
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Working copy lock handler.
    /// </summary>
    public interface IWorkingCopyLockHandler
    {
        /// <summary>
        /// Checks whether the working copy is locked.
        /// </summary>
        /// <param name="projectDirectory">Project directory.</param>
        /// <returns>True if working copy is locked.</returns>
        bool IsWorkingCopyLocked(string projectDirectory);

        /// <summary>
        /// Unlocks working copy.
        /// </summary>
        /// <param name="projectDirectory">Project directory.</param>
        void UnlockWorkingCopy(string projectDirectory);
    }

    /// <summary>
    /// Working copy checker.
    /// </summary>
    internal interface IWorkingCopyChecker
    {
        /// <summary>
        /// Checks given projects.
        /// </summary>
        /// <param name="project">Project to check.</param>
        /// <param name="isUpdateNecessary">Is update necessary.</param>
        /// <returns>Result instance.</returns>
        Utility.Result CheckWorkingCopy(IProject project, out bool isUpdateNecessary);

        /// <summary>
        /// Checks given projects.
        /// </summary>
        /// <param name="project">Project to check.</param>
        /// <param name="changes">Changes in working copy.</param>
        /// <param name="isUpdateNecessary">As updates are necessary.</param>
        /// <returns>Result instance.</returns>
        Utility.Result CheckWorkingCopy(IProject project, out ICollection<Change> changes, out bool isUpdateNecessary);
    }
}
