/*
 * Upgrades the SVN working copy that holds a project file to the Subversion 1.9 format, after
 * asking the user. Execute takes the project directory from the file path and shows an error
 * dialog when that directory has no .svn folder. It returns Retry when the user declines.
 * Otherwise it runs the upgrade and maps success to Upgraded and an SVN failure to Cancelled.
 */
using System;
using System.IO;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.Operations.Svn {

    [Service]
    internal class SvnUpgradeWorkingCopyOperation : IUpgradeWorkingCopyOperation {

        public UpgradeWorkingCopyResult Execute(string projectFilePath) {

            // The directory of the .mpr file is used, so C:\Work\App\App.mpr gives C:\Work\App,
            // and only that folder is checked for .svn.
            var projectDirectoryPath = Path.GetDirectoryName(projectFilePath);

            // User selected a .mpr file inside the root directory of an SVN repository. (Unlikely!)
            if (!Directory.Exists(Path.Combine(projectDirectoryPath, ".svn"))) {
                // Show a message, no recovery possible.
                dialogs.Error(Properties.Resources.UnversionedProjectInsideVersionedDirectoryError);
                // The three results let the caller tell apart a case with no recovery (Cancelled),
                // a declined prompt (Retry) and a finished upgrade (Upgraded).
                return UpgradeWorkingCopyResult.Cancelled;
            }

            // Ask user for permission to upgrade
            if (!dialogs.AskConfirmation(Properties.Resources.Subversion19UpgradeMessage))
                return UpgradeWorkingCopyResult.Retry;

            if (!Upgrade(projectDirectoryPath))
                return UpgradeWorkingCopyResult.Cancelled;

            return UpgradeWorkingCopyResult.Upgraded;
        }

        private bool Upgrade(string workingCopyDirectory) {
            try {
                // The local client is disposed right after the upgrade, whether the upgrade
                // succeeds or throws.
                using (var client = svnLocalClientFactory.CreateLocalClient())
                    client.Upgrade(workingCopyDirectory);
                return true;
            }
            catch (SvnException x) {
                // The handler reports the failure, and false then makes Execute return Cancelled;
                // exceptions other than SvnException are not caught here.
                svnExceptionHandler.HandleSvnException(x,
                    "An error occurred while upgrading the working copy to Subversion 1.9.");
                return false;
            }
        }

        public (Type, VersionControlSystem) Signature => (typeof(IUpgradeWorkingCopyOperation), VersionControlSystem.Svn);

        private readonly ISvnLocalClientFactory svnLocalClientFactory;
        private readonly ISvnExceptionHandler svnExceptionHandler;
        private readonly IDialogs dialogs;

        public SvnUpgradeWorkingCopyOperation(
            ISvnLocalClientFactory svnLocalClientFactory,
            ISvnExceptionHandler svnExceptionHandler,
            IDialogs dialogs) {
            this.svnLocalClientFactory = svnLocalClientFactory;
            this.svnExceptionHandler = svnExceptionHandler;
            this.dialogs = dialogs;
        }

    }
}
