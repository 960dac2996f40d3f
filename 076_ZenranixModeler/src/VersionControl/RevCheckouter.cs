/*
 * Drives the full download-and-open of a Team Server project. Checkout signs in, shows the
 * checkout dialog and closes the current project, and any of these steps can end the flow quietly.
 * DoCheckout then downloads the project and locates its project file. It asks the repository
 * whether the newest log entry is marked as silently converted, and opens the project with that
 * flag. When the flag is set and the status cache reports changes, those changes are committed
 * straight away.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevCheckouter : IRevCheckouter
    {
        private readonly IRevCheckoutUI revCheckoutUI;
        private readonly IProjectFileOpenerFactory projectFileOpenerFactory;
        private readonly ISignInManager signInManager;
        private readonly IRevCommitterFactory revCommitterFactory;
        private readonly IProjectManager projectManager;
        private readonly ISvnConnector svnConnector;

        public RevCheckouter([NotNull] IRevCheckoutUI revCheckoutUI, [NotNull] IProjectFileOpenerFactory projectFileOpenerFactory, [NotNull] ISignInManager signInManager, [NotNull] IRevCommitterFactory revCommitterFactory, [NotNull] IProjectManager projectManager, [NotNull] ISvnConnector svnConnector)
        {
            if (revCheckoutUI == null)
                throw new ArgumentNullException("revCheckoutUI");
            if (projectFileOpenerFactory == null)
                throw new ArgumentNullException("projectFileOpenerFactory");
            if (signInManager == null)
                throw new ArgumentNullException("signInManager");
            if (revCommitterFactory == null)
                throw new ArgumentNullException("revCommitterFactory");
            if (projectManager == null)
                throw new ArgumentNullException("projectManager");
            if (svnConnector == null)
                throw new ArgumentNullException("svnConnector");

            this.revCheckoutUI = revCheckoutUI;
            this.projectFileOpenerFactory = projectFileOpenerFactory;
            this.signInManager = signInManager;
            this.revCommitterFactory = revCommitterFactory;
            this.projectManager = projectManager;
            this.svnConnector = svnConnector;
        }

        /// <summary>
        /// A null location opens the dialog with no preselected project.
        /// </summary>
        public void Checkout(RevLocation checkoutLocation = null)
        {
            if (!signInManager.SignIn())
                return;

            var formResults = revCheckoutUI.ShowDialog(checkoutLocation);
            if (formResults == null)
                return;

            // The flow stops if the open project is not closed.
            var didClose = ModelerGui.Instance.CloseProject(false);
            if (!didClose)
                return;

            DoCheckout(formResults.RevLocation, formResults.ProjectDirectory);
        }

        public void DoCheckout(IRevLocation checkoutLocation, string projectDirectory)
        {
            // A successful checkout also ensures exactly one .mpr file exists, so index 0 below
            // exists.
            var didCheckout = revCheckoutUI.Checkout(checkoutLocation, projectDirectory);
            if (!didCheckout)
                return;

            var projectFilePath = System.IO.Directory.GetFiles(projectDirectory, "*.mpr")[0];

            // This must be decided before opening, because the opener takes the flag.
            var silentConvert = SilentConvert(projectFilePath);

            var opener = projectFileOpenerFactory.CreateProjectFileOpener(projectFilePath, silentConvert);

            var opened = opener.OpenProject();
            if (opened)
            {
                // Any cache items after a silent conversion mean the conversion left changes on
                // disk that are not yet committed.
                if (silentConvert && projectManager.Project.RevStatusCache.Items.Any())
                {
                    // SVN doesn't record the store conversion state of empty project folders,
                    // so we have to create an initial commit in this rare situation.
                    var committer = revCommitterFactory.CreateRevCommitter(projectManager.Project);
                    // Commits with the message "Initialize project.".
                    committer.Commit(true, "Initialize project.", false);
                }
            }
        }

        private bool SilentConvert(string projectFilePath)
        {
            // The repository location is derived from the downloaded project file path.
            var loc = RevLocation.FromProjectFilePath(projectFilePath);
            try
            {
                // Only the first log entry returned when asking from the head revision is used.
                var logItem = svnConnector.GetLog(loc.Url, 1, SharpSvn.SvnRevision.Head, null, null, true).First();
                return logItem.SilentConvert;
            }
            catch (VersionControlException)
            {
                return false; // Accessing historic data, like this, is only supported for v2 repositories.
            }
        }
    }
}
