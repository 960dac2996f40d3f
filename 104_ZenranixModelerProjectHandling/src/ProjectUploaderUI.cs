using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
    /// <summary>
    /// Uploads apps to the version control server through the uploader (IProjectUploader): a new app as the
    /// creator's last step, an open one from the Version Control menu after its checks and the upload dialog.
    /// </summary>
    [Service]
    internal class ProjectUploaderUI : IProjectUploaderUI
    {
        private const string TeamServerUnavailable = "The app was not uploaded to the version control server.";

        private readonly ISignInManager signInManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IDialogs dialogs;
        private readonly IProjectUploader projectUploader;
        private readonly IUploadProjectFormFactory uploadProjectFormFactory;
        private readonly IDocumentManager documentManager;
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IProjectFileOpenerUIFactory projectFileOpenerUIFactory;

        public ProjectUploaderUI(ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, IDialogs dialogs, IProjectUploader projectUploader,
            IUploadProjectFormFactory uploadProjectFormFactory, IDocumentManager documentManager, IBackgroundCheckerUI backgroundCheckerUI, IProjectFileOpenerUIFactory projectFileOpenerUIFactory)
        {
            this.signInManager = signInManager;
            this.onlineServicesManager = onlineServicesManager;
            this.dialogs = dialogs;
            this.projectUploader = projectUploader;
            this.uploadProjectFormFactory = uploadProjectFormFactory;
            this.documentManager = documentManager;
            this.backgroundCheckerUI = backgroundCheckerUI;
            this.projectFileOpenerUIFactory = projectFileOpenerUIFactory;
        }

        public bool UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo)
        {
            var uploaded = projectUploader.UploadNewProject(project, uploadProjectInfo);
            return uploaded.Successful || Failed(uploadProjectInfo.ProjectName, uploaded);
        }

        private bool Failed(string projectName, Result result)
        {
            dialogs.Warning(TeamServerUnavailable, projectName + ": " + result.ErrorMessage);
            return false;
        }

        /// <summary>
        /// Each step stops quietly on cancel: unsaved documents, a refused sign-in, errors the user won't upload,
        /// or the dialog closed; an app already under version control is reported as such and left alone.
        /// </summary>
        public void UploadAndOpenExistingProject(IProject project)
        {
            if (!documentManager.EnsureAllDocumentsSaved())
                return;
            if (!signInManager.SignIn())
                return;
            if (onlineServicesManager.IsVersionControlled(project))
            {
                dialogs.Info("This app is already under version control.");
                return;
            }
            if (backgroundCheckerUI.Check().HasErrors && !dialogs.AskWarning("The app contains errors. Do you still want to upload it?"))
                return;
            var form = uploadProjectFormFactory.Create(project.Name);
            if (!form.ShowEtoDialog())
                return;
            UploadAndOpenExistingProject(project, form.UploadProjectInfo);
        }

        /// <summary>
        /// The steps after the upload dialog: the app uploaded as the dialog answered, then opened again from its
        /// file, now versioned. A failed upload leaves it open as it was.
        /// </summary>
        public void UploadAndOpenExistingProject(IProject project, UploadProjectInfo uploadProjectInfo)
        {
            var uploaded = projectUploader.UploadExistingProject(project, uploadProjectInfo);
            if (!uploaded.Successful)
            {
                Failed(uploadProjectInfo.ProjectName, uploaded);
                return;
            }
            projectFileOpenerUIFactory.Create(project.FilePath).OpenProject();
            dialogs.Info("The app has been uploaded to the version control server.");
        }
    }
}
