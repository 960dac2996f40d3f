/*
 * Detects and clears a locked working copy through the version control connector.
 */
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class WorkingCopyLockHandler : IWorkingCopyLockHandler
    {
        private readonly IVersionControlConnector versionControlConnector;

        public WorkingCopyLockHandler(IVersionControlConnector versionControlConnector)
        {
            this.versionControlConnector = versionControlConnector;
        }

        public bool IsWorkingCopyLocked(string projectDirectory)
        {
            // The copy counts as locked if any reported change carries the lock flag; an empty
            // change list counts as unlocked.
            return versionControlConnector.GetChanges(projectDirectory, false, false).Any(s => s.IsWorkingCopyLocked);
        }

        public void UnlockWorkingCopy(string projectDirectory)
        {
            versionControlConnector.CleanUp(projectDirectory);
        }
    }
}
