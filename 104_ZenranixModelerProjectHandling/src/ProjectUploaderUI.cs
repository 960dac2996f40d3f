using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
    /// <summary>
    /// Uploads apps to the version control server. The server side (creating the repository and
    /// receiving the first push) is the Team Server, which this build has no connection for: its
    /// stand-in here refuses every upload, after the checks the modeler makes on its own side.
    /// </summary>
    [Service]
    public class ProjectUploaderUI : IProjectUploaderUI
    {
        private const string TeamServerUnavailable = "The version control server cannot be reached, so the app was not uploaded.";

        private readonly ISignInManager signInManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IDialogs dialogs;

        public ProjectUploaderUI(ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, IDialogs dialogs)
        {
            this.signInManager = signInManager;
            this.onlineServicesManager = onlineServicesManager;
            this.dialogs = dialogs;
        }

        public bool UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo)
        {
            dialogs.Warning(TeamServerUnavailable, uploadProjectInfo.ProjectName);
            return false;
        }

        /// <summary>
        /// Stops quietly when sign-in is refused; an app already under version control is reported
        /// as such and left alone.
        /// </summary>
        public void UploadAndOpenExistingProject(IProject project)
        {
            if (!signInManager.SignIn())
                return;
            if (onlineServicesManager.IsVersionControlled(project))
            {
                dialogs.Info("This app is already under version control.");
                return;
            }
            dialogs.Warning(TeamServerUnavailable, project.Name);
        }
    }
}
