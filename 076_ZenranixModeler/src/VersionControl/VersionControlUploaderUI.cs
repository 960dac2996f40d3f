/*
 * Wraps an online-services uploader with the dialogs and checks for putting a project under Team
 * Server version control. For a new repository, the trunk working copy is uploaded, and a version
 * control failure becomes a warning and a false result. An existing project must first pass
 * ordered guards: saved documents, sign-in, not already versioned, accepted errors and a confirmed
 * import form. A failing guard ends the call, at most with a dialog, and only a successful upload
 * reopens the project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
  [Service]
  internal class VersionControlUploaderUI : IVersionControlUploaderUI
  {
    private readonly IProjectFileOpenerFactory projectFileOpenerFactory;
    private readonly ISignInManager signInManager;
    private readonly IProblemsCheckerUI problemsCheckerUI;
    private readonly IDocumentManager documentManager;
    private readonly IHelpPageOpener helpPageOpener;
    private readonly IOnlineServicesManager onlineServicesManager;
    private readonly IDialogs dialogs;
    private readonly ISvnConnectorFactory svnConnectorFactory;

    /// <summary>
    /// Every dependency is null-checked before any field is assigned; the first null one raises
    /// ArgumentNullException with its name.
    /// </summary>
    public VersionControlUploaderUI([NotNull] IProjectFileOpenerFactory projectFileOpenerFactory, [NotNull] ISignInManager signInManager, [NotNull] IProblemsCheckerUI problemsCheckerUI, [NotNull] IDocumentManager documentManager, [NotNull] IHelpPageOpener helpPageOpener, [NotNull] IOnlineServicesManager onlineServicesManager, [NotNull] IDialogs dialogs, [NotNull] ISvnConnectorFactory svnConnectorFactory)
    {
      if (projectFileOpenerFactory == null)
        throw new ArgumentNullException(nameof (projectFileOpenerFactory));
      if (signInManager == null)
        throw new ArgumentNullException(nameof (signInManager));
      if (problemsCheckerUI == null)
        throw new ArgumentNullException(nameof (problemsCheckerUI));
      if (documentManager == null)
        throw new ArgumentNullException(nameof (documentManager));
      if (helpPageOpener == null)
        throw new ArgumentNullException(nameof (helpPageOpener));
      if (onlineServicesManager == null)
        throw new ArgumentNullException(nameof (onlineServicesManager));
      if (dialogs == null)
        throw new ArgumentNullException(nameof (dialogs));
      if (svnConnectorFactory == null)
        throw new ArgumentNullException(nameof (svnConnectorFactory));
      this.projectFileOpenerFactory = projectFileOpenerFactory;
      this.signInManager = signInManager;
      this.problemsCheckerUI = problemsCheckerUI;
      this.documentManager = documentManager;
      this.helpPageOpener = helpPageOpener;
      this.onlineServicesManager = onlineServicesManager;
      this.dialogs = dialogs;
      this.svnConnectorFactory = svnConnectorFactory;
    }

    public bool UploadNewProject(IProject project, ISprintrProject sprintrProject)
    {
      try
      {
        // The working copy comes from the trunk revision line, so the upload always targets trunk
        // of the new repository.
        ISvnWorkingCopy workingCopy = sprintrProject.GetWorkingCopy(TrunkRevLine.Instance);
        this.onlineServicesManager.CreateVersionControlUploader(project).UploadNewProject(workingCopy);
      }
      catch (VersionControlException ex)
      {
        // Only VersionControlException is caught and any other exception reaches the caller; false
        // signals that the repository exists but holds no upload.
        this.dialogs.Warning("The Team Server repository has been created, but uploading the project failed. You can retry uploading it to the existing repository via the Team > Upload to Team Server menu item.", ex.ToString());
        return false;
      }
      return true;
    }

    public void UploadExistingProject(IProject project)
    {
      // Saving and sign-in come before every other check, and a false result from either ends the
      // call without a message.
      if (!this.documentManager.EnsureAllDocumentsSaved())
        return;
      if (!this.signInManager.SignIn())
        return;
      if (project.IsVersioned)
      {
        this.dialogs.Info("This already is a Team Server project.");
      }
      else
      {
        // The connector is disposed as soon as the local versioning check is done, before any
        // import dialog opens.
        using (ISvnConnector connector = this.svnConnectorFactory.Create())
        {
          if (connector.IsVersioned(project.FilePath))
          {
            this.dialogs.Info("This project is already under version control but is not a Team Server project. If you would like to upload it to the Team Server, first make an unversioned export of the project using TortoiseSVN and upload that instead.");
            return;
          }
        }
        // Errors block the upload only when the user declines the warning; with no errors no
        // question is asked.
        if (this.problemsCheckerUI.HasErrors() && !this.dialogs.AskWarning("The project contains errors. Do you still want to upload it?"))
          return;
        RevImportForm revImportForm = new RevImportForm(this.helpPageOpener);
        // A false dialog result ends the call, so the form's choices are read only after it
        // returns true.
        if (!revImportForm.ShowDialog())
          return;
        var checkedInVersionControlUploader = this.onlineServicesManager.CreateVersionControlUploader(project);
        bool createNewSprintrProject = revImportForm.CreateNewSprintrProject;
        string projectName = revImportForm.ProjectName;
        string importLocation = revImportForm.ImportLocation;
        // On a false return a generic warning is shown and the project is not reopened.
        if (!checkedInVersionControlUploader.UploadExistingProject(createNewSprintrProject, projectName, importLocation))
        {
          this.dialogs.Warning("An error occurred while creating the project.");
          return;
        }
        this.projectFileOpenerFactory.CreateProjectFileOpener(project.FilePath, false).OpenProject();
        this.dialogs.Info("The project has successfully been uploaded to the version control server.");
      }
    }
  }
}
