/*
 * Detects a locked SVN working copy in a project directory and, if the user agrees in a dialog,
 * runs an SVN cleanup and then checks the lock again. An unlocked directory succeeds without any
 * prompt. Cancelling, or a lock that survives the cleanup, returns a failed Result.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Service]
    internal class SvnUnlockWorkingCopyOperation : IUnlockWorkingCopyOperation
    {
        private readonly ISvnConnector svnConnector;
        private readonly IDialogs dialogs;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IUnlockWorkingCopyOperation), VersionControlSystem.Svn);

        public SvnUnlockWorkingCopyOperation(ISvnConnector svnConnector, IDialogs dialogs)
        {
            this.svnConnector = svnConnector;
            this.dialogs = dialogs;
        }

        public Result Execute(string projectDirectory)
        {
            if (!IsWorkingCopyLocked(projectDirectory))
            {
                return Result.Success();
            }

            // Cancel is the default button; any answer other than the Cancel text goes on to the
            // cleanup.
            var answer = dialogs.AskQuestion(Resources.WorkingCopyLockedMessage, new[] {Resources.UnlockButtonText, Resources.CancelButtonText}, Resources.CancelButtonText);
            if (answer == Resources.CancelButtonText)
            {
                return Result.Failure("The user has cancelled the operation.");
            }

            svnConnector.CleanUp(projectDirectory);
            return VerifyUnlockSuccess(projectDirectory);
        }

        private Result VerifyUnlockSuccess(string projectDirectory)
        {
            if (!IsWorkingCopyLocked(projectDirectory))
            {
                return Result.Success();
            }

            // The user is told about the failure, and the caller also receives it as a failed
            // Result.
            dialogs.Info(Resources.WorkingCopyUnlockFailMessage);
            return Result.Failure(Resources.WorkingCopyUnlockFailMessage);
        }

        private bool IsWorkingCopyLocked(string projectDirectory)
        {
            // The directory counts as locked when any change entry reports a working copy lock,
            // and no entries means unlocked.
            return svnConnector.GetChanges(projectDirectory, false, false)
                .Any(s => s.IsWorkingCopyLocked);
        }
    }
}
