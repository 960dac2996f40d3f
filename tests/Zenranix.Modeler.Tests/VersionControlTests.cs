using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.SprintrConnector.SprintrService;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Diffing;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Version control of an app (TestApps) in a temporary Git repository, through the IDE's own
    /// version-control manager, operations and committer.
    /// </summary>
    public class VersionControlTests
    {
        // A bare repository in the app's folder as the remote, and the app's folder made a working
        // copy of it through the Git provider's own operation, with the committer's identity set.
        private static IVersionControlSystem PutUnderGit(TestApps app) => PutUnderGit(app, out _);

        private static IVersionControlSystem PutUnderGit(TestApps app, out string remote)
        {
            remote = Path.Combine(app.Directory, "remote.git");
            LibGit2Sharp.Repository.Init(remote, true);
            File.WriteAllText(Path.Combine(app.Directory, ".gitignore"), "/remote.git/\n/clone/\n");
            var manager = app.Container.Resolve<IVersionControlManager>();
            var git = manager.GetVersionControlSystem(RepositoryType.Git).Value;
            var made = manager.GetOperation<IMakeProjectDirectoryVersionedOperation>(git).Execute(
                new MakeDirectoryVersionedRequest(git.CreateRemoteRepositoryDescriptor(new Uri(remote).AbsoluteUri), "main", app.Directory, true));
            Assert.True(made.IsOk, made.IsOk ? "" : made.ErrorValue.ErrorMessage);
            SetIdentity(app.Directory);
            return git;
        }

        private static void SetIdentity(string directory)
        {
            using var repository = new LibGit2Sharp.Repository(directory);
            repository.Config.Set("user.name", "Tester");
            repository.Config.Set("user.email", "tester@example.com");
        }

        private static DomainModel DomainModel(IProject project) => (DomainModel)project.GetModules(ModuleTypeFilter.Source).Single().DomainModel;

        private static void AddEntity(TestApps app, IProject project, string name)
        {
            DomainModel(project).AddEntity(name);
            app.Container.Resolve<IStorageUI>().SaveUnit(project, DomainModel(project), new SilentProgressInfo());
        }

        // As the commit worker's commit step: the app's revision metadata, then the version
        // control system's commit operation on the app's folder.
        private static void Commit(TestApps app, string message) => Commit(app, app.Project, message);

        private static void Commit(TestApps app, IProject project, string message)
        {
            var metadata = app.Container.Resolve<IRevisionMetadataManager>().GetMetadataForProject(project);
            var committed = app.Container.Resolve<IVersionControlManager>().GetOperation<ICommitOperation>(project.ProjectDir)
                .Execute(new CommitRequest(project.ProjectDir, message, metadata), true);
            Assert.True(committed.IsOk, committed.IsOk ? "" : committed.ErrorValue.ErrorMessage);
        }

        private static void Push(TestApps app, IProject project)
        {
            var pushed = app.Container.Resolve<IVersionControlManager>().GetOperation<IPushChangesOperation>(project.ProjectDir).Execute(project.ProjectDir);
            Assert.True(pushed.IsOk, pushed.IsOk ? "" : pushed.ErrorValue.ErrorMessage);
        }

        // A second working copy of the branch (with the revision notes, as the IDE's own clone
        // fetches them), opened in the IDE.
        private static IProject OpenClone(TestApps app, string remote, string branch)
        {
            var clone = Path.Combine(app.Directory, "clone");
            LibGit2Sharp.Repository.Clone(new Uri(remote).AbsoluteUri, clone, new LibGit2Sharp.CloneOptions { BranchName = branch });
            SetIdentity(clone);
            using (var repository = new LibGit2Sharp.Repository(clone))
                LibGit2Sharp.Commands.Fetch(repository, "origin", new[] { "refs/notes/*:refs/notes/*" }, null, null);
            return TestApps.Open(app.Container, Path.Combine(clone, Path.GetFileName(app.Project.FilePath)));
        }

        [Fact]
        public void AnAppPutUnderGitShowsItsChangedDocumentAndItsHistoryListsBothCommits()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app);
            Commit(app, "First version");

            AddEntity(app, app.Project, "Order");
            var statusCache = app.Container.Resolve<IStatusCacheManager>();
            statusCache.Initialize(app.Project, new SilentProgressInfo());
            var changed = app.Container.Resolve<IProjectStatusRetriever>().GetStatusItems().ToList();
            Assert.Contains(changed, item => item.UnitType == typeof(DomainModel));

            Commit(app, "Order added");

            var manager = app.Container.Resolve<IVersionControlManager>();
            var branch = git.GetMainBranch();
            var history = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(
                new CommitHistoryRequest(branch, Option.Some(app.Directory), Option.None, Revision.Head, Option.None, null));
            Assert.True(history.IsOk, history.IsOk ? "" : history.ErrorValue.ErrorMessage);
            Assert.Equal(new[] { "Order added", "First version" }, history.OkValue.Select(c => c.UserMessage.Trim()).ToArray());
        }

        [Fact]
        public void AHistoryOfOneDocumentFromAStartCommitListsEachOfItsCommitsOnce()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app);
            Commit(app, "First version");
            app.Container.Resolve<IStatusCacheManager>().Initialize(app.Project, new SilentProgressInfo());
            AddEntity(app, app.Project, "Order");
            Commit(app, "Order added");

            string head;
            using (var repository = new LibGit2Sharp.Repository(app.Directory))
                head = repository.Head.Tip.Sha;
            var history = app.Container.Resolve<IVersionControlManager>().GetOperation<IGetCommitHistoryOperation>(git).Execute(
                new CommitHistoryRequest(git.GetMainBranch(), Option.Some(app.Directory), Option.Some(10), Revision.Hash(head), Option.None,
                    new HashSet<Guid> { DomainModel(app.Project).ID }));
            Assert.True(history.IsOk, history.IsOk ? "" : history.ErrorValue.ErrorMessage);
            Assert.Equal(new[] { "Order added" }, history.OkValue.Select(c => c.UserMessage.Trim()).ToArray());
        }
        [Fact]
        public void TheModelDiffOfAChangedDocumentListsTheEntityAddedSinceItsBaseVersion()
        {
            using var app = TestApps.Create("Orders", "Sales");
            PutUnderGit(app);
            Commit(app, "First version");
            AddEntity(app, app.Project, "Order");
            app.Container.Resolve<IStatusCacheManager>().Initialize(app.Project, new SilentProgressInfo());

            // As the changes pane opens a modified document: its rows against the base version.
            var rows = app.Container.Resolve<IDifferencesRendererFactory>().Create(DomainModel(app.Project)).GetModificationRows();
            var row = Assert.Single(rows);
            Assert.Equal(DocumentStatusKind.Added, row.NewStatus);
            Assert.Equal("Order", Assert.IsType<Entity>(row.Object).Name);
        }

        // The team server's jobs run in a domain of their own whose settings name a folder of the test as the portal
        // stand-in's repositories (SprintrRepositories) and free ports of this machine as the repository service
        // (RepositoryService) and the sign-in server (MxId3), where the test starts their stand-ins; the domain stays loaded
        // (it ran the Git operations).
        // The committer's identity is the machine's global Git settings, a folder of the test too.
        private static void WithTeamServer(CrossAppDomainDelegate test)
        {
            var folder = Path.Combine(Path.GetTempPath(), "zx-portal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, ".gitconfig"), "[user]\n\tname = Tester\n\temail = tester@example.com\n");
            var global = LibGit2Sharp.GlobalSettings.GetConfigSearchPaths(LibGit2Sharp.ConfigurationLevel.Global);
            LibGit2Sharp.GlobalSettings.SetConfigSearchPaths(LibGit2Sharp.ConfigurationLevel.Global, folder);
            try
            {
                var failure = DeploymentTests.RunWithAppSettings(test, ("SprintrRepositories", folder),
                    ("RepositoryService", $"http://localhost:{TestApps.FreeLocalPort()}/repository/"), ("MxId3", $"http://localhost:{TestApps.FreeLocalPort()}/"));
                Assert.True(failure == null, failure);
            }
            finally
            {
                LibGit2Sharp.GlobalSettings.SetConfigSearchPaths(LibGit2Sharp.ConfigurationLevel.Global, global.ToArray());
                Directory.Delete(folder, true);
            }
        }

        private static void InTeamServerDomain(Action<IContainer> test, IContainer container = null)
        {
            try
            {
                container ??= TestApps.CreateContainer();
                var settings = container.Resolve<IConfigurationProvider>();
                try
                {
                    using (new SprintrConnector.SprintrService.RepositoryService(settings.GetSetting("RepositoryService"), settings.GetSetting("SprintrRepositories")))
                    using (new SignInServer.SignInServer(settings.GetSetting("MxId3")))
                        test(container);
                }
                finally
                {
                    // Signed out as the account menu does, and the settings saved: no refresh token stays in the profile.
                    DeploymentTests.SignOutAndSaveSettings(container);
                }
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // Signed in at the sign-in server's stand-in (the access token's claims name the user; the ID token holds the user's
        // profile, whose name and e-mail sign the commits of a portal app), and the sign-in's refresh of the user's apps from
        // the repository service waited for.
        private static void SignIn(IContainer container, string userName)
        {
            var sprintr = container.Resolve<ISprintrConnector>();
            using var refreshed = new System.Threading.ManualResetEventSlim();
            Action changed = refreshed.Set;
            sprintr.ProjectsChanged += changed;
            SignInTests.SignIn(container, userName);
            Assert.True(refreshed.Wait(TimeSpan.FromSeconds(30)), "the sign-in's refresh of the apps did not end");
            sprintr.ProjectsChanged -= changed;
        }

        // As the new app's creator's upload step (104 ProjectInitializer) does for an app made on the portal first.
        private static SprintrConnector.ISprintrProject Upload(TestApps app)
        {
            var newApp = new CreateNewSprintrProjectInfo(app.Project.Name, RepositoryType.Git)
            {
                SprintrProject = app.Container.Resolve<ISprintrProjectCreator>().CreateSprintrProject(app.Project.Name, new KeyValuePair<string, string>[0])
            };
            Assert.True(app.Container.Resolve<ProjectHandling.IProjectUploaderUI>().UploadNewProject(app.Project, newApp));
            return newApp.SprintrProject;
        }

        // A new app made by 104's creator with its Team Server app: the creator's steps make the app on
        // the portal, then upload it there (its last step, expanding the new module in the project explorer, a dock tool
        // window not made under Mono, stops it after that, see NewAppAndOpenTests). The app pushed is the one the portal
        // made, it is known as a portal app, and the Stories pane's sprint lists its stories.
        [Fact]
        public void ANewAppIsPushedToItsTeamServerAppAndIsKnownAsAPortalAppWithItsStories() => WithTeamServer(() => InTeamServerDomain(CreateAndUploadANewApp, TestApps.Core));

        private static void CreateAndUploadANewApp(IContainer container)
        {
            var directory = Path.Combine(Path.GetTempPath(), "zx-new-" + Guid.NewGuid().ToString("N"));
            var projectManager = container.Resolve<IProjectManager>();
            try
            {
                SignIn(container, "creator@example.com");
                var settings = new ProjectHandling.Creators.AppSettings
                {
                    AppName = "Orders", ProjectDirectory = directory, IsSprintrProject = true, RepositoryType = RepositoryType.Git,
                    DefaultLanguage = new Zenranix.Modeler.Settings.Language(null, "en_US", "English, United States"),
                };
                try { container.Resolve<ProjectHandling.Creators.IProjectCreator>().CreateProject(ProjectHandling.Creators.AppTemplate.Blank, settings); }
                catch (InvalidOperationException stop) when (stop.StackTrace.Contains("GetToolWindowContent")) { }

                var sprintr = container.Resolve<ISprintrConnector>();
                var listed = Assert.Single(sprintr.Projects);
                Assert.Equal("Orders", listed.Name);
                var portal = new ModelerIntegrationPortTypeClient("Sprintr");
                var created = Assert.Single(portal.GetProjectsV4(null, new GetProjectsV4 { Username = "creator@example.com" }));
                Assert.Equal(listed.ProjectID, created.AppId);
                using (var repository = new LibGit2Sharp.Repository(new Uri(created.TeamServerLocation).LocalPath))
                    Assert.NotNull(Assert.Single(repository.Branches["main"].Commits).Tree["Orders.mpr"]);

                Assert.True(container.Resolve<IOnlineServicesManager>().IsSprintrProject(projectManager.Project), string.Join(" ", sprintr.Projects.Select(p => p.TeamServerLocation)) + " / " + new LibGit2Sharp.Repository(projectManager.Project.ProjectDir).Config.Get<string>("zenranix.sprintr-project-id")?.Value + " / " + new LibGit2Sharp.Repository(projectManager.Project.ProjectDir).Config.Get<string>("remote.origin.url")?.Value + " / " + projectManager.Project.FilePath);
                ModelerIntegrationPortTypeClient.StoriesByProject[created.AppId] = new List<GetStoriesV4ResponseItems>
                {
                    new GetStoriesV4ResponseItems { Nr = 1, Caption = "Sprint 1", PlanningItem_Milestone = new GetStoriesV4ResponseItemsPlanningItem_Milestone { PlanningItem = new GetStoriesV4ResponseItemsPlanningItem { EndDate = DateTime.Today } } },
                    new GetStoriesV4ResponseItems { Nr = 2, Caption = "Customers can order", parent = new GetStoriesV4ResponseItemsParent { Item = new GetStoriesV4ResponseItemsParentItem { Nr = 1 } } }
                };
                var sprint = sprintr.GetCurrentSprint(sprintr.GetSprintrProjectID(projectManager.Project.FilePath));
                Assert.True(sprint.Successful, sprint.Exception?.ToString());
                Assert.Equal(new[] { "Customers can order" }, sprint.Value.Stories.Select(s => s.Title));

                // The story is deleted on the portal, then its status icon is clicked in the Stories pane: the portal's
                // refusal is shown, and the story keeps the status the portal holds.
                var story = sprint.Value.Stories.Single();
                var status = story.Status;
                ModelerIntegrationPortTypeClient.StoriesByProject[created.AppId].RemoveAll(item => item.Nr == story.ID);
                using (StartTests.ClickWhenShown(shown => shown.Name == "DialogUtil", "OK"))
                    container.Resolve<IStoriesPresenter>().UpdateStatus(story);
                Assert.Equal(status, story.Status);
            }
            finally
            {
                if (projectManager.Project != null)
                {
                    var project = projectManager.Project;
                    projectManager.Project = null;
                    projectManager.RaiseProjectClosed(project, false);
                }
                if (Directory.Exists(directory))
                    Directory.Delete(directory, true);
            }
        }

        // An open app uploaded from the Version Control menu's Upload (104 ProjectUploaderUI): its checks
        // pass (nothing unsaved, signed in, not versioned, no errors) up to the upload dialog, a UIFramework dialog whose
        // handler is a WPF window that does not load under Mono; the steps after it run with the dialog's answer (the app's
        // name as suggested, OK pressed): the app is versioned, pushed to a new Team Server app, listed, and opened again.
        [Fact]
        public void AnOpenAppUploadedFromTheVersionControlMenuIsVersionedPushedListedAndReopened() => WithTeamServer(() => InTeamServerDomain(UploadAnOpenApp, TestApps.Core));

        private static void UploadAnOpenApp(IContainer container)
        {
            SignIn(container, "uploader@example.com");
            // The error checker is made before an app opens, as the start makes the errors pane.
            container.Resolve<Common.IBackgroundCheckerUI>();
            using var app = TestApps.Create(container, "Orders", "Sales");
            var uploaderUI = container.Resolve<ProjectHandling.IProjectUploaderUI>();
            var stop = Assert.ThrowsAny<Exception>(() => uploaderUI.UploadAndOpenExistingProject(app.Project));
            Assert.True(stop.StackTrace.Contains("ShowEtoDialog"), stop.ToString());

            var formFactory = container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.ProjectHandling.IUploadProjectFormFactory"));
            var form = (ProjectHandling.UploadProjectForm)formFactory.GetType().GetMethod("Create").Invoke(formFactory, new object[] { app.Project.Name });
            Assert.True(form.OnOKPressed());
            // The reopen asks once to convert the app (answered as in StartTests), then the upload's message is closed.
            using (StartTests.ClickWhenShown(shown => shown.Name == "DialogUtil", "Convert in-place"))
            using (StartTests.ClickWhenShown(shown => shown.Name == "DialogUtil", "OK"))
                uploaderUI.GetType().GetMethod(nameof(uploaderUI.UploadAndOpenExistingProject), new[] { typeof(IProject), typeof(UploadProjectInfo) })
                    .Invoke(uploaderUI, new object[] { app.Project, form.UploadProjectInfo });

            var reopened = app.ProjectManager.Project;
            Assert.NotSame(app.Project, reopened);
            Assert.Equal(app.Project.FilePath, reopened.FilePath);
            Assert.True(container.Resolve<IOnlineServicesManager>().IsVersionControlled(reopened));
            var sprintr = container.Resolve<ISprintrConnector>();
            sprintr.RefreshProjects();
            var listed = Assert.Single(sprintr.Projects);
            Assert.Equal(new[] { "Orders", listed.ProjectID }, new[] { listed.Name, sprintr.GetSprintrProjectID(reopened.FilePath) });
            var created = Assert.Single(new ModelerIntegrationPortTypeClient("Sprintr").GetProjectsV4(null, new GetProjectsV4 { Username = "uploader@example.com" }));
            using var repository = new LibGit2Sharp.Repository(new Uri(created.TeamServerLocation).LocalPath);
            Assert.NotNull(Assert.Single(repository.Branches["main"].Commits).Tree["Orders.mpr"]);
        }

        // A second app uploaded in the session. The first one's reopen asked its conversion question from
        // a process step, a WinForms message box made on a worker thread, and under Mono every WinForms synchronization
        // context posts to the thread that made the domain's first WinForms control: the progress dialog of the next check
        // waited on the UI thread for a completion posted to that worker. Here the check ends before its dialog shows
        // (the runner's own log lines order them); the upload goes on to its dialog, and the progress dialog is closed.
        [Fact]
        public void ASecondAppsUploadWhoseCheckEndsBeforeItsProgressDialogShowsGoesOnAndTheDialogCloses() =>
            WithTeamServer(() => InTeamServerDomain(UploadASecondApp, TestApps.Core));

        private static void UploadASecondApp(IContainer container)
        {
            UploadAnOpenApp(container);
            using var app = TestApps.Create(container, "Stock", "Sales");
            using var held = new UIFrameworkTests.ProgressFormHeld("Finished execution of steps");
            // A progress dialog still open after 30 seconds is closed, so that a hang fails the test instead of stopping it.
            var hung = false;
            using (new System.Threading.Timer(_ =>
            {
                hung = true;
                Eto.Forms.Application.Instance.Windows.OfType<UIFramework.Progress.SimpleProgressForm>().ToList().ForEach(dialog => dialog.Close());
            }, null, 30000, System.Threading.Timeout.Infinite))
            {
                var stop = Assert.ThrowsAny<Exception>(() => container.Resolve<ProjectHandling.IProjectUploaderUI>().UploadAndOpenExistingProject(app.Project));
                Assert.True(stop.StackTrace.Contains("ShowEtoDialog"), stop.ToString());
            }
            Assert.True(held.LoggedBeforeShown);
            Assert.False(hung, "The progress dialog of the check was not closed.");
        }

        // The IDE's app list (the sprintr connector's, from the repository service) holds the apps the
        // portal made for the signed-in user, and none that it made for another.
        [Fact]
        public void TheAppListHoldsTheAppsThePortalMadeForTheSignedInUserAndNoOthers() => WithTeamServer(() => InTeamServerDomain(ListTheUsersApps));

        private static void ListTheUsersApps(IContainer container)
        {
            var portal = new ModelerIntegrationPortTypeClient("Sprintr");
            foreach (var (user, app) in new[] { ("ada@example.com", "Orders"), ("bob@example.com", "Stock"), ("ada@example.com", "Billing") })
                portal.CreateNewProjectV4(null, new CreateNewProjectV4 { CreateNewAppRequest = new CreateNewProjectV4CreateNewAppRequest { Username = user, Name = app } });

            SignIn(container, "ada@example.com");
            Assert.Equal(new[] { "Billing", "Orders" }, container.Resolve<ISprintrConnector>().Projects.Select(p => p.Name).OrderBy(n => n));
        }

        // With one app open, another of the user's team server apps (its repository named by the
        // repository service) is downloaded as the download's checkout step does: the folder holds the other app and its
        // history. A download into a folder that holds an app is refused, and the folder is left as it was.
        [Fact]
        public void WithOneAppOpenAnotherIsDownloadedAndADownloadIntoAnAppsFolderIsRefused() => WithTeamServer(() => InTeamServerDomain(DownloadWithAnAppOpen));

        private static void DownloadWithAnAppOpen(IContainer container)
        {
            SignIn(container, "tester@example.com");
            using var ledger = TestApps.Create(container, "Ledger", "Accounts");
            Upload(ledger);
            var projectManager = container.Resolve<IProjectManager>();
            projectManager.Project = null;
            projectManager.RaiseProjectClosed(ledger.Project, false);
            using var atlas = TestApps.Create(container, "Atlas", "Maps");
            Upload(atlas);
            var sprintr = container.Resolve<ISprintrConnector>();
            sprintr.RefreshProjects();

            var manager = container.Resolve<IVersionControlManager>();
            var git = manager.GetVersionControlSystem(RepositoryType.Git).Value;
            var repository = container.Resolve<IRemoteRepositoryFactory>().Create(sprintr.Projects.Single(p => p.Name == "Ledger"));
            var folder = Path.Combine(atlas.Directory, "download");
            var checkedOut = manager.GetOperation<ICheckoutOperation>(repository.VersionControlSystem).Execute(new CheckoutRequest(repository, git.GetMainBranch(), folder));
            Assert.True(checkedOut.IsOk, checkedOut.IsOk ? "" : checkedOut.ErrorValue.ErrorMessage + " " + checkedOut.ErrorValue.ErrorDetails);
            Assert.Equal(new[] { "Ledger.mpr" }, Directory.GetFiles(folder, "*.mpr").Select(Path.GetFileName));
            var history = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(
                new CommitHistoryRequest(git.GetMainBranch(), Option.Some(folder), Option.None, Revision.Head, Option.None, null));
            Assert.True(history.IsOk, history.IsOk ? "" : history.ErrorValue.ErrorMessage);
            Assert.Equal(new[] { "Upload of Ledger" }, history.OkValue.Select(c => c.UserMessage.Trim()));

            var into = manager.GetOperation<ICheckoutOperation>(repository.VersionControlSystem).Execute(new CheckoutRequest(repository, git.GetMainBranch(), atlas.Directory));
            Assert.False(into.IsOk);
            Assert.True(File.Exists(atlas.Project.FilePath));
            Assert.False(File.Exists(Path.Combine(atlas.Directory, "Ledger.mpr")));
        }

        // Two conflicted files under one auto-generated folder whose handler cannot
        // resolve them both stay conflicted (the handler is asked once), and a folder whose name
        // only begins like the handler's is not its content.
        [Fact]
        public void ConflictsUnderAnAutoGeneratedFolderWhoseHandlerFailsAllStayConflicted()
        {
            using var app = TestApps.Create("Orders", "Sales");
            PutUnderGit(app);
            var registry = app.Container.Resolve<Core.State.IAutoGeneratedContentRegistry>();
            var calls = 0;
            var handler = registry.RegisterDirectory("gen").WithConflictResolver(() => { calls++; return false; });
            Assert.NotSame(handler, registry.RegisterDirectory("generated"));

            using (var repository = new LibGit2Sharp.Repository(app.Directory))
            {
                var signature = new LibGit2Sharp.Signature("Tester", "tester@example.com", DateTimeOffset.Now);
                void CommitFiles(string text)
                {
                    Directory.CreateDirectory(Path.Combine(app.Directory, "gen"));
                    foreach (var file in new[] { "gen/a.txt", "gen/b.txt" })
                        File.WriteAllText(Path.Combine(app.Directory, file), text);
                    LibGit2Sharp.Commands.Stage(repository, new[] { "gen/a.txt", "gen/b.txt" });
                    repository.Commit(text, signature, signature, new LibGit2Sharp.CommitOptions());
                }
                CommitFiles("base");
                var main = repository.Head;
                var other = repository.Branches.Add("other", repository.Head.Tip);
                LibGit2Sharp.Commands.Checkout(repository, other);
                CommitFiles("theirs");
                LibGit2Sharp.Commands.Checkout(repository, main);
                CommitFiles("ours");
                Assert.Equal(LibGit2Sharp.MergeStatus.Conflicts, repository.Merge(other, signature, new LibGit2Sharp.MergeOptions()).Status);
            }

            var state = new RevUpdateState(app.Project);
            Assert.True(app.Container.Resolve<IUpdateWorker>().CheckFileConflicts(state).IsOk);
            Assert.Equal(1, calls);
            Assert.Equal(new[] { "a.txt", "b.txt" }, state.ConflictedFilePaths.Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void ARevertedCommitTakesItsChangeOutAndAnUpdateBringsInAChangePushedFromAnotherClone()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app, out var remote);
            var manager = app.Container.Resolve<IVersionControlManager>();
            Commit(app, "First version");
            AddEntity(app, app.Project, "Order");
            Commit(app, "Order added");

            var last = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(new CommitHistoryRequest(
                git.GetMainBranch(), Option.Some(app.Directory), Option.Some(1), Revision.Head, Option.None, null));
            Assert.True(last.IsOk, last.IsOk ? "" : last.ErrorValue.ErrorMessage + " " + last.ErrorValue.ErrorDetails);
            var orderAdded = last.OkValue.Single();
            var reverted = manager.GetOperation<IRevertCommitOperation>(git).Execute(
                new RevertCommitRequest(app.Project.FilePath, app.Directory, orderAdded.Revision));
            Assert.True(reverted.IsOk, reverted.IsOk ? "" : reverted.ErrorValue.ErrorMessage);
            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            Assert.Empty(DomainModel(TestApps.Open(app.Container, filePath)).Entities);
            Commit(app, "Order reverted");
            Push(app, app.Project);

            // Another developer's clone adds an entity and pushes it.
            var other = OpenClone(app, remote, "main");
            AddEntity(app, other, "Customer");
            Commit(app, other, "Customer added");
            Push(app, other);

            var project = TestApps.Open(app.Container, filePath);
            var updated = app.Container.Resolve<IUpdateWorker>().Update(new RevUpdateState(project), (done, total) => { });
            Assert.True(updated.IsOk, updated.IsOk ? "" : updated.ErrorValue.ErrorMessage);
            app.ProjectManager.Project = null;
            Assert.Equal(new[] { "Customer" }, DomainModel(TestApps.Open(app.Container, filePath)).Entities.Select(e => e.Name));
        }
        [Fact]
        public void ARevertThatStopsOnAConflictWithALaterChangeReportsTheProjectFileConflicted()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app);
            var manager = app.Container.Resolve<IVersionControlManager>();
            Commit(app, "First version");
            AddEntity(app, app.Project, "Order");
            Commit(app, "Order added");
            var orderAdded = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(new CommitHistoryRequest(
                git.GetMainBranch(), Option.Some(app.Directory), Option.Some(1), Revision.Head, Option.None, null)).OkValue.Single();
            AddEntity(app, app.Project, "Customer");
            Commit(app, "Customer added");

            // A revert that Git refuses (an unknown commit) fails and leaves no revert running.
            var refused = manager.GetOperation<IRevertCommitOperation>(git).Execute(
                new RevertCommitRequest(app.Project.FilePath, app.Directory, Revision.Hash(new string('0', 40))));
            Assert.False(refused.IsOk);
            Assert.False(app.Container.Resolve<Core.State.IRootContext>().GetOrDefault<bool>("version-control.revert.running"));

            var reverted = manager.GetOperation<IRevertCommitOperation>(git).Execute(
                new RevertCommitRequest(app.Project.FilePath, app.Directory, orderAdded.Revision));
            Assert.True(reverted.IsOk, reverted.IsOk ? "" : reverted.ErrorValue.ErrorMessage);
            Assert.Equal(CommitRevertResult.Conflicted, reverted.OkValue);
        }

        [Fact]
        public void ABranchWithACommitIsMergedBackIntoTheMainLine()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app, out var remote);
            var manager = app.Container.Resolve<IVersionControlManager>();
            Commit(app, "First version");
            Push(app, app.Project);
            var filePath = app.Project.FilePath;

            var head = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(new CommitHistoryRequest(
                git.GetMainBranch(), Option.Some(app.Directory), Option.Some(1), Revision.Head, Option.None, null)).OkValue.Single();
            var created = manager.GetOperation<ICreateBranchOperation>(git).Execute(new CreateGitBranchRequest("feature", app.Directory, head));
            Assert.True(created.IsOk, created.IsOk ? "" : created.ErrorValue.ErrorMessage);

            var onBranch = OpenClone(app, remote, "feature");
            AddEntity(app, onBranch, "Customer");
            Commit(app, onBranch, "Customer added on the branch");
            Push(app, onBranch);

            var project = TestApps.Open(app.Container, filePath);
            Assert.True(manager.GetOperation<IFetchOperation>(git).Execute(app.Directory).IsOk);
            var state = new GitMergeState(project, MergeType.Normal, git.CreateRemoteRepositoryDescriptor(new Uri(remote).AbsoluteUri)) { Branch = created.OkValue.Branch };
            var merged = manager.GetOperation<IMergeOperation>(git).Execute(new MergeRequest(state, false, Option.None));
            Assert.True(merged.IsOk, merged.IsOk ? "" : merged.ErrorValue.ErrorMessage);
            app.ProjectManager.Project = null;
            Assert.Equal(new[] { "Customer" }, DomainModel(TestApps.Open(app.Container, filePath)).Entities.Select(e => e.Name));
        }

        [Fact]
        public void AConflictingChangeToOneDocumentIsJoinedByTheModelMerge()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var git = PutUnderGit(app, out var remote);
            var manager = app.Container.Resolve<IVersionControlManager>();
            Commit(app, "First version");
            Push(app, app.Project);
            var filePath = app.Project.FilePath;

            var head = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(new CommitHistoryRequest(
                git.GetMainBranch(), Option.Some(app.Directory), Option.Some(1), Revision.Head, Option.None, null)).OkValue.Single();
            var created = manager.GetOperation<ICreateBranchOperation>(git).Execute(new CreateGitBranchRequest("feature", app.Directory, head));
            Assert.True(created.IsOk, created.IsOk ? "" : created.ErrorValue.ErrorMessage);

            var onBranch = OpenClone(app, remote, "feature");
            AddEntity(app, onBranch, "Customer");
            Commit(app, onBranch, "Customer added on the branch");
            Push(app, onBranch);

            // The main line changes the same document meanwhile.
            var project = TestApps.Open(app.Container, filePath);
            AddEntity(app, project, "Order");
            Commit(app, project, "Order added on the main line");
            Assert.True(manager.GetOperation<IFetchOperation>(git).Execute(app.Directory).IsOk);
            var state = new GitMergeState(project, MergeType.Normal, git.CreateRemoteRepositoryDescriptor(new Uri(remote).AbsoluteUri)) { Branch = created.OkValue.Branch };
            var merged = manager.GetOperation<IMergeOperation>(git).Execute(new MergeRequest(state, false, Option.None));
            Assert.True(merged.IsOk, merged.IsOk ? "" : merged.ErrorValue.ErrorMessage);
            // Git sees the document conflict; the model merge (097) joins both changes.
            Assert.True(state.IsProjectFileConflicted);
            app.Container.Resolve<IUpdateWorker>().MergeProjectFile(state);
            app.ProjectManager.Project = null;
            Assert.Equal(new[] { "Customer", "Order" }, DomainModel(TestApps.Open(app.Container, filePath)).Entities.Select(e => e.Name).OrderBy(n => n));
        }

        // In the diff window's property grid (PropertyGridFormPart) a row of a deleted object has the three cells of the
        // header: property name, original value, new value.
        [Fact]
        public void ADeletedObjectsUnchangedPropertyRowShowsItsNameInTheFirstOfThreeCells()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
            Eto.Platform.Instance.Add<Eto.Forms.Expander.IHandler>(() => new PlainExpander());
            var node = new Controls.Tree.Node<IObjectDescriptor>(new DeletedObjectDescriptor(null), "Order", null);
            var part = new PropertyGridFormPart("General", new IPropertyDescriptor[] { new UnchangedPropertyDescriptor("General", "Name", "Order") }, node, false);

            var row = (Eto.Forms.StackLayout)((Eto.Forms.StackLayout)((Eto.Forms.Expander)part.Content).Content).Items.Single().Control;
            Assert.Equal(new[] { "Name", "Order", "" }, row.Items.Select(cell => ((Eto.Forms.Label)((Eto.Forms.Panel)cell.Control).Content).Text));
            // With the show-only-changed filter on, the group of a deleted or added object still shows.
            foreach (var changed in new IObjectDescriptor[] { new DeletedObjectDescriptor(null), new AddedObjectDescriptor(null) })
                Assert.True(new PropertyGridFormPart("General", new IPropertyDescriptor[] { new UnchangedPropertyDescriptor("General", "Name", "Order") },
                    new Controls.Tree.Node<IObjectDescriptor>(changed, "Order", null), true).Content.Visible);
        }

        // The stand-in platform's plain panel as an expander's handler (the stand-in's own is a WPF one).
        private sealed class PlainExpander : Eto.Wpf.Forms.PlainPanelHandler, Eto.Forms.Expander.IHandler
        {
            public bool Expanded { get; set; }
            public Eto.Forms.Control Header { get; set; }
        }
    }
}
