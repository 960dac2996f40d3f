/*
 * Drives the open-app dialog. The user picks a source (team server, private server or none), and
 * then either a repository and development line or a local project file. When a branch is set,
 * SetBranch filters the working copies found through the settings' known project paths down to
 * that repository and branch. If any match, the dialog offers them; otherwise it creates a
 * directory part for a new download and suggests a name. On OK, a server choice with no chosen
 * copy is first matched against the typed directory on disk, then validated by the directory part.
 * LocalProjectFilePath exposes the resulting project file.
 */
using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    using Main;
    using Sprintr;
    using SprintrConnector;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using UIFramework;
    using UserManagement;
    using Utility;
    using VersionControl;
    using VersionControl.Branches;
    using VersionControl.Extensions;
    using ICollaborationProvider = Collaboration.ICollaborationProvider;
    using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

    class OpenProjectForm : ProjectTypeSelectorForm
    {
        protected readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IFileSystem fileSystem;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IOfflineFirstExperience offlineFirstExperience;
        protected ProjectDirectoryFormPart projectDirFormPart;
        /// <summary>
        /// Built on first access and then cached for the form's lifetime, so project paths saved
        /// while the dialog is open are not seen.
        /// </summary>
        private readonly Lazy<List<WorkingCopyInfo>> knownWorkingCopyInfos;
        /// <summary>
        /// Set only by ShowOpenFileDialog; read when the source is VersionControlType.None.
        /// </summary>
        private string localProjectFilePath;
        /// <summary>
        /// Copies matching the current repository and branch, replaced on each SetBranch. Starts
        /// empty so the disk-location switch works before any branch is chosen.
        /// </summary>
        private List<WorkingCopyInfo> workingCopyInfos;
        /// <summary>
        /// First match by default; the radio buttons or TryMatchWorkingCopyOnDisk can replace it.
        /// While null, OK falls back to the directory part.
        /// </summary>
        private WorkingCopyInfo workingCopyInfo;

        public OpenProjectForm(ISignInManager signInManager, IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, 
            IModelerSettingsManager modelerSettingsManager, IVersionControlConnector versionControlConnector, IFileSystem fileSystem, 
            ISprintrConnectorUI sprintrConnectorUI, ILocalCheckoutFactory localCheckoutFactory, IDialogs dialogs, ICollaborationProvider collaborationProvider,
            IOfflineFirstExperience offlineFirstExperience, IRemoteRepositoryFactory remoteRepositoryFactory, IBranchLineManager branchLineManager)
            : base(sprintrConnectorUI, signInManager, dialogs, versionControlConnector, localCheckoutFactory, collaborationProvider, offlineFirstExperience, remoteRepositoryFactory, branchLineManager)
        {
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            this.modelerSettingsManager = modelerSettingsManager;
            this.fileSystem = fileSystem;
            this.localCheckoutFactory = localCheckoutFactory;
            this.offlineFirstExperience = offlineFirstExperience;
            knownWorkingCopyInfos = new Lazy<List<WorkingCopyInfo>>(GetKnownWorkingCopyInfos);
            versionControlType = VersionControlType.TeamServer;
            localProjectFilePath = "";
            workingCopyInfos = new List<WorkingCopyInfo>();
        }

        public ISprintrProject SprintrProject => sprintrProject;

        public IRevLine Branch => selectedBranch;

        /// <summary>
        /// Projects the base's branch entries to their IRevLine so the combo box and selectedBranch
        /// share one type.
        /// </summary>
        public List<IRevLine> Branches => branches.ConvertAll<IRevLine>(x => x.Branch);

        public override string Title => "Open App";

        public override string HelpPageName => "open-app-dialog";

        /// <summary>
        /// For server sources this is null until a working copy is chosen or matched. For None it
        /// is the browsed file, or "" before browsing.
        /// </summary>
        public string LocalProjectFilePath => versionControlType != VersionControlType.None ? workingCopyInfo?.ProjectFilePath : localProjectFilePath;

        /// <summary>
        /// Reads the directory part, which GetProjectDirectoryFormPart leaves null when matching
        /// working copies are known.
        /// </summary>
        public string ProjectDirectory => projectDirFormPart.ProjectDirectory;

        public IRemoteRepository Repository => GetRepository();

        /// <summary>
        /// Yields in order TeamServer (unless offline-first is on), PrivateServer (if enabled in
        /// settings), and always None last, so opening a local file is always offered.
        /// </summary>
        protected override IEnumerable<VersionControlType> AvailableTypes
        {
            get
            {
                if (!offlineFirstExperience.Enabled)
                {
                    yield return VersionControlType.TeamServer;
                }
                if (modelerSettingsManager.Settings.EnablePrivateVersionControl)
                {
                    yield return VersionControlType.PrivateServer;
                }
                yield return VersionControlType.None;
            }
        }

        /// <summary>
        /// The base builds the shared controls and returns the group for the rest. Branch and
        /// disk-location controls are added only when branches exist and the trunk is not empty,
        /// and the disk group only after a branch is selected.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var openAppProperties = CollectBaseControls(grp, uiForm);

            if (!branches.Any() || isTrunkEmpty)
            {
                return;
            }

            openAppProperties.AddComboBox("Development line", Branches, GetBranchDescription)
                .Get(() => selectedBranch)
                .Set(SetBranch);

            if(CollaborationProvider.IsCollaborationEnabled(SprintrProject) && collaborationProjectInfoResult.Failed)
            {
                openAppProperties.AddLabel("Information about Zenranix Studio supported branches is not available.").IndentControlMargin();
            }

            if (selectedBranch != null)
            {
                var downloadProperties = grp.AddGroupBox("Disk location");
                CollectDiskLocationControls(downloadProperties);
            }
        }

        /// <summary>
        /// Appends the collaboration suffix for collaboration branches; TrimEnd drops the trailing
        /// space otherwise, so a caption "main" stays "main" rather than "main ".
        /// </summary>
        private string GetBranchDescription(IRevLine revLine)
        {
            string collaborationEnabled = IsCollaborationBranch(revLine) ? Zenranix.Modeler.Properties.Resources.WebModelerEnabledBranchSuffix : string.Empty;
            return (revLine.Caption + " " + collaborationEnabled).TrimEnd();
        }

        protected override void CollectLocalProjectControls(IGroup appGroup, IUIFrameworkForm uiForm)
        {
            // The box always displays empty; the chosen path lives in localProjectFilePath, and
            // validation reports an error until Browse has set it.
            appGroup.AddTextBoxAndButton("Project file", "Browse...", () => ShowOpenFileDialog(uiForm))
                .Get(() => "")
                .Validate(() => string.IsNullOrEmpty(localProjectFilePath) ? 
                    Validation.LegacyFromString(ValidationType.Error, "Please select a project file.") : 
                    null);
        }

        protected virtual void CollectDiskLocationControls(IGroup grp)
        {
            // Count is never negative, so the default case covers two or more copies, letting the
            // user choose by directory.
            switch (workingCopyInfos.Count)
            {
                default:
                    grp.AddLabel("You have multiple copies of this App on disk.");
                    grp.AddRadioButtons("App directory", workingCopyInfos, c => Path.GetDirectoryName(c.ProjectFilePath))
                        .Get(() => workingCopyInfo)
                        .Set(v => workingCopyInfo = v);
                    break;

                case 1:
                    grp.AddLabel("You have this App on disk.");
                    grp.AddTextBox("App directory", readOnly: true)
                        .Get(() => Path.GetDirectoryName(workingCopyInfo.ProjectFilePath));
                    break;

                // Count 0 is exactly when GetProjectDirectoryFormPart created a directory part, so
                // projectDirFormPart is non-null here.
                case 0:
                    grp.AddLabel("You do not have this App on disk yet. Please choose a directory where the App will be downloaded.");
                    projectDirFormPart.CollectControls(grp);
                    break;
            }
        }

        /// <summary>
        /// Checks the field as it stands after the base call. Choosing None rebuilds the form and
        /// opens the file dialog at once.
        /// </summary>
        protected override void SetProjectType(VersionControlType _versionControlType, IUIFrameworkForm form)
        {
            base.SetProjectType(_versionControlType, form);
            if (versionControlType == VersionControlType.None)
            {
                form.RebuildContents();
                ShowOpenFileDialog(form);
            }
        }

        /// <summary>
        /// The branch change invalidates the working-copy lookup, so the copies and directory part
        /// are recomputed. The name is suggested only when a fresh part exists, hence the
        /// null-conditional.
        /// </summary>
        protected override void SetBranch(IRevLine newBranch)
        {
            base.SetBranch(newBranch);
            projectDirFormPart = GetProjectDirectoryFormPart();
            projectDirFormPart?.SetSuggestedProjectName(GetSuggestedProjectName());
        }

        /// <summary>
        /// Sets workingCopyInfos and workingCopyInfo as side effects, and returns null when any
        /// copy matches so the dialog shows the existing copies instead of a directory chooser.
        /// </summary>
        protected virtual ProjectDirectoryFormPart GetProjectDirectoryFormPart()
        {
            workingCopyInfos = knownWorkingCopyInfos.Value.FindAll(c => c.IsInfoOf(GetRepository(), selectedBranch));
            workingCopyInfo = workingCopyInfos.FirstOrDefault();

            if (workingCopyInfos.Count != 0)
            {
                return null;
            }

            return projectDirectoryFormPartFactory.Create("");
        }

        private string GetSuggestedProjectName()
        {
            // For PrivateServer, the URI is split on '/' with empty entries removed, so a trailing
            // slash is ignored. A URI ending in "/team/App.git/" yields "App", and with branch
            // "trunk" the result is "App-trunk". Any other type throws.
            var projectName = versionControlType switch
            {
                VersionControlType.TeamServer => SprintrProject.Name,
                // the repository's last path segment without ".git", as 034's PrivateServerFormPart names it
                VersionControlType.PrivateServer => Zenranix.Modeler.Utility.StringUtil.TrimEnd(GetRepository().RemoteUri.ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Last(), ".git", StringComparison.OrdinalIgnoreCase),
                _ => throw new InvalidOperationException(),
            };
            return projectName + "-" + selectedBranch.Name;
        }

        private void ShowOpenFileDialog(IUIFrameworkForm form)
        {
            // Modal dialog, disposed on exit. Only OK stores the path and commits the form;
            // cancelling keeps any earlier choice.
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Open App";
                ofd.Filter = "Zenranix Project Files (*.mpr;*.mpk)|*.mpr;*.mpk|All Files (*.*)|*.*";
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    localProjectFilePath = ofd.FileName;
                    form.Commit();
                }
            }
        }

        /// <summary>
        /// With no chosen copy, a directory already holding a checkout of this repository and
        /// branch is adopted. Only when that fails does the directory part's BeforeCommit decide,
        /// and false stops before base.OnOKPressed.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (versionControlType != VersionControlType.None)
            {
                if (workingCopyInfo == null)
                {
                    if (!TryMatchWorkingCopyOnDisk() && !projectDirFormPart.BeforeCommit())
                    {
                        return false;
                    }
                }
            }

            return base.OnOKPressed();
        }

        private bool TryMatchWorkingCopyOnDisk()
        {
            if (fileSystem.DirectoryExists(projectDirFormPart.ProjectDirectory))
            {
                // Only a directory holding exactly one .mpr file at its top level can match.
                var projectFilePath = fileSystem.GetFilesInDirectory(projectDirFormPart.ProjectDirectory, "*.mpr", SearchOption.TopDirectoryOnly).SingleOrDefaultSafe();
                if (!string.IsNullOrEmpty(projectFilePath))
                {
                    // When the file is not a checkout, ValueOrDefault gives a tuple of defaults,
                    // which is then compared like any other pair.
                    var (githubRepository, checkoutBranch) = localCheckoutFactory.TryCreate(projectFilePath).ValueOrDefault();
                    var checkoutInfo = new WorkingCopyInfo(projectFilePath, githubRepository, checkoutBranch);
                    // On a match the copy is adopted, so LocalProjectFilePath points at the found
                    // file instead of a new download.
                    if (checkoutInfo.IsInfoOf(GetRepository(), selectedBranch))
                    {
                        workingCopyInfo = checkoutInfo;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Skips settings paths that no longer exist on disk and those TryCreate cannot read as a
        /// checkout.
        /// </summary>
        private List<WorkingCopyInfo> GetKnownWorkingCopyInfos()
        {
            var infos = new List<WorkingCopyInfo>();
            foreach (var path in modelerSettingsManager.Settings.KnownProjectFilePaths)
            {
                if (File.Exists(path))
                {
                    var checkout = localCheckoutFactory.TryCreate(path);
                    if (checkout.HasValue)
                    {
                        infos.Add(new WorkingCopyInfo(path, checkout.Value.Item1, checkout.Value.Item2));
                    }
                }
            }
            return infos;
        }
    }

    /// <summary>
    /// Pairs a project file path with the repository and branch it was checked out from.
    /// </summary>
    public class WorkingCopyInfo
    {
        private readonly IRemoteRepository remoteRepository;
        private readonly IRevLine branchLine;

        public string ProjectFilePath { get; }

        public WorkingCopyInfo(string projectFilePath, IRemoteRepository remoteRepository, IRevLine branchLine)
        {
            ProjectFilePath = projectFilePath;
            this.remoteRepository = remoteRepository;
            this.branchLine = branchLine;
        }

        public bool IsInfoOf(IRemoteRepository otherRepository, IRevLine otherBranchLine)
        {
            // The static object.Equals is true when both are null or the first's Equals accepts
            // the second, so matching depends on the repository and branch types' own equality.
            return Equals(otherRepository, remoteRepository)
                && Equals(otherBranchLine, branchLine);
        }
    }
}
