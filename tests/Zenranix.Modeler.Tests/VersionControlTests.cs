using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenranix.Common;
using Zenranix.Modeler.Core;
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

        // Stands in for the team server's repository service on this machine (the RepositoryService
        // setting of the tests' App.config points here): answers the app list with the apps the test sets.
        private sealed class TeamServerStandIn : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public TeamServerStandIn(string url, JArray repositories, string temporaryGitUrl = null)
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        try
                        {
                            context = listener.GetContext();
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        var path = context.Request.Url.AbsolutePath;
                        var list = context.Request.HttpMethod == "GET" && path.EndsWith("/repositories/");
                        var temporary = context.Request.HttpMethod == "POST" && path.EndsWith("/temporary-git-url") && temporaryGitUrl != null;
                        var body = Encoding.UTF8.GetBytes((temporary
                            ? new JObject { ["temporaryUrl"] = temporaryGitUrl, ["credentials"] = new JObject { ["username"] = "tester", ["password"] = "token" } }
                            : new JObject { ["items"] = list ? repositories : new JArray() }).ToString());
                        context.Response.StatusCode = list || temporary ? 200 : 404;
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }

        // As the sign-in dialog ends: the tokens stored, the sign-in manager told.
        private static void SignIn(IContainer container, string userName)
        {
            container.Resolve<ITokenStore>().StoreCredentials(DeploymentTests.Secure("access"), DeploymentTests.Secure("refresh"),
                DeploymentTests.Secure(new JObject { ["preferred_username"] = userName }.ToString()), 3600);
            container.Resolve<ISignInManager>().OnUserSignedIn();
        }

        // Runs in a domain of its own whose RepositoryService setting points at a free port of this machine (in the
        // tests' own domain that setting read back null when some other tests had run first).
        [Fact]
        public void TheTeamServerListsTheAppsOfTheSignedInUserAndTheStoriesOfTheirSprint()
        {
            var port = TestApps.FreeLocalPort();
            Assert.Null(DeploymentTests.RunWithAppSettings(ListAppsAndStories, ("RepositoryService", $"http://localhost:{port}/repository/")));
        }

        private static void ListAppsAndStories()
        {
            try
            {
                var container = TestApps.CreateContainer();
                using var teamServer = new TeamServerStandIn(container.Resolve<IConfigurationProvider>().GetSetting("RepositoryService"), new JArray
                {
                    new JObject { ["projectId"] = "orders-app", ["type"] = "Git", ["url"] = "", ["isZenranixHosted"] = true, ["projectInfo"] = new JObject { ["name"] = "Orders" } }
                });
                ModelerIntegrationPortTypeClient.ProjectsByUser["tester@example.com"] = new List<GetProjectsV4ResponseProjects> { new GetProjectsV4ResponseProjects { AppId = "orders-app", ProjectID = "orders-app", Name = "Orders" } };
                ModelerIntegrationPortTypeClient.StoriesByProject["orders-app"] = new List<GetStoriesV4ResponseItems>
                {
                    new GetStoriesV4ResponseItems { Nr = 1, Caption = "Sprint 1", PlanningItem_Milestone = new GetStoriesV4ResponseItemsPlanningItem_Milestone { PlanningItem = new GetStoriesV4ResponseItemsPlanningItem { EndDate = DateTime.Today } } },
                    new GetStoriesV4ResponseItems { Nr = 2, Caption = "Customers can order", parent = new GetStoriesV4ResponseItemsParent { Item = new GetStoriesV4ResponseItemsParentItem { Nr = 1 } } }
                };
                try
                {
                    SignIn(container, "tester@example.com");
                    var sprintr = container.Resolve<ISprintrConnector>();
                    sprintr.RefreshProjects();
                    Assert.Equal(new[] { "Orders" }, sprintr.Projects.Select(p => p.Name));

                    var sprint = sprintr.GetCurrentSprint(sprintr.Projects.Single().ProjectID);
                    Assert.True(sprint.Successful, sprint.Exception?.ToString());
                    Assert.Equal(new[] { "Customers can order" }, sprint.Value.Stories.Select(s => s.Title));
                }
                finally
                {
                    ModelerIntegrationPortTypeClient.ProjectsByUser.Remove("tester@example.com");
                    ModelerIntegrationPortTypeClient.StoriesByProject.Remove("orders-app");
                }
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // In a domain of its own whose RepositoryService setting names a free port, as the app list's test (in
        // the tests' domain that setting is null); the domain stays loaded (it ran the Git operations).
        [Fact]
        public void AnAppOfTheTeamServerIsDownloadedIntoANewFolder()
        {
            var port = TestApps.FreeLocalPort();
            var failure = DeploymentTests.RunWithAppSettings(DownloadTeamServerApp, ("RepositoryService", $"http://localhost:{port}/repository/"));
            Assert.True(failure == null, failure);
        }

        private static void DownloadTeamServerApp()
        {
            try
            {
                using var app = TestApps.Create("Orders", "Sales");
                var git = PutUnderGit(app, out var remote);
                Commit(app, "First version");
                Push(app, app.Project);
                using var teamServer = new TeamServerStandIn(app.Container.Resolve<IConfigurationProvider>().GetSetting("RepositoryService"), new JArray
                {
                    new JObject { ["projectId"] = "orders-app", ["type"] = "Git", ["url"] = "", ["isZenranixHosted"] = true, ["projectInfo"] = new JObject { ["name"] = "Orders" } }
                }, new Uri(remote).AbsoluteUri);
                SignIn(app.Container, "tester@example.com");
                var sprintr = app.Container.Resolve<ISprintrConnector>();
                sprintr.RefreshProjects();

                // As the download form's team server part picks the app and the checkout step downloads it.
                var repository = app.Container.Resolve<IRemoteRepositoryFactory>().Create(sprintr.Projects.Single());
                var folder = Path.Combine(app.Directory, "clone");
                var checkedOut = app.Container.Resolve<IVersionControlManager>().GetOperation<ICheckoutOperation>(repository.VersionControlSystem)
                    .Execute(new CheckoutRequest(repository, git.GetMainBranch(), folder));
                Assert.True(checkedOut.IsOk, checkedOut.IsOk ? "" : checkedOut.ErrorValue.ErrorMessage + " " + checkedOut.ErrorValue.ErrorDetails);
                Assert.True(File.Exists(Path.Combine(folder, "Orders.mpr")));
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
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
    }
}
