/*
 * Dialog spec for creating a deployment package. It lets the user choose between a versioned
 * package, built from a revision on the version control server, and an unversioned one built from
 * the local app, and it shows the resulting file path. Versioned starts from sign-in state for
 * Sprintr projects, and from version-control status otherwise. Show can turn Versioned off when
 * the versioned control fails to initialise. Branch, Commit, NewVersion and Description pass
 * straight through from VersionedMdaControl, and Deployer reads them after Show returns true.
 */
using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Deployment
{
    public class CreateMdaForm : DefaultFormSpec
    {
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IProject project;
        private readonly VersionedMdaControl versionedMdaControl;
        /// <summary>
        /// Computed once in the constructor from DateTime.Now, so the unversioned name carries the
        /// minute the form was created, not the minute the package is written.
        /// </summary>
        private readonly string unversionedMdaFileName;

        public CreateMdaForm(ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, IVersionedMdaControlFactory versionedMdaControlFactory, IProject project, Func<ICommitInfo, bool> checkCommit)
        {
            this.onlineServicesManager = onlineServicesManager;
            this.project = project;
            // For Sprintr projects the default depends only on whether the user is signed in. For
            // other projects it depends on whether the project is under version control.
            Versioned = onlineServicesManager.IsSprintrProject(project) ? signInManager.IsUserSignedIn : onlineServicesManager.IsVersionControlled(project);
            versionedMdaControl = versionedMdaControlFactory.Create(project, checkCommit);
            unversionedMdaFileName = Deployer.GetUnversionedMdaFileName(project, DateTime.Now);
        }

        public bool Versioned { get; private set; }
        public IRevLine Branch { get { return versionedMdaControl.Branch; } }
        public ICommitInfo Commit { get { return versionedMdaControl.Commit; } }
        public MdaVersion NewVersion { get { return versionedMdaControl.Version; } }
        public string Description { get { return versionedMdaControl.Description; } }

        public string MdaFilePath
        {
            get
            {
                // The name comes from the versioned control when Versioned is true, and from the
                // fixed unversioned name otherwise. The file always goes under releases in
                // ProjectDir: ProjectDir C:\apps\Shop gives C:\apps\Shop\releases\ followed by the
                // name.
                var fileName = Versioned ? versionedMdaControl.GetMdaFileName() : unversionedMdaFileName;
                return Path.Combine(project.ProjectDir, "releases", fileName);
            }
        }

        public override string Title { get { return "Create Deployment Package"; } }

        public override string HelpPageName
        {
            get { return "create-deployment-package-dialog"; }
        }

        public bool Show()
        {
            // Init runs here only when versioned mode starts on. If it fails, the dialog still
            // opens in unversioned mode instead of being aborted.
            if (Versioned && !versionedMdaControl.Init())
            {
                Versioned = false;
            }
            return DialogUtils.ShowEtoDialog(this);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            versionedMdaControl.OnShown(form);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var typeGroup = grp.AddGroupBox("Type");
            typeGroup.AddLabel(@"A versioned deployment package is built from a fresh download of a specific revision in the version control server. This means that you can always trace its origin and recreate it. An unversioned deployment package is based on your local app and cannot be traced back to a specific revision.");
            typeGroup.AddLabel("NOTE: If you create a versioned deployment package, your local changes will not be included. To include your local changes, commit them first and then select the committed revision here.");
            typeGroup.AddRadioButtonsBool("Versioned", "Yes", "No", false, onlineServicesManager.IsVersionControlled(project) ? null : new[] { true })
                .Get(() => Versioned)
                .Set(v =>
                {
                    // Choosing Yes initialises the versioned control on first use. If Init fails,
                    // the setter returns early and Versioned keeps its previous value.
                    if (v && !versionedMdaControl.Initialized && !versionedMdaControl.Init()) return;
                    Versioned = v;
                });
            if (!onlineServicesManager.IsVersionControlled(project))
            {
                typeGroup.AddLabel("To create versioned deployment packages, your app needs to be under version control.").IndentControlMargin();
            }
            // The versioned control adds its own fields only when Versioned is true at the time
            // controls are collected.
            if (Versioned)
            {
                versionedMdaControl.CollectControls(grp);
            }
            var diskGroup = grp.AddGroupBox("Disk location");
            // The text box has only a getter bound to MdaFilePath, so it displays the computed
            // path rather than accepting a typed one.
            diskGroup.AddTextBox("File name").Get(() => MdaFilePath);
        }
    }
}
