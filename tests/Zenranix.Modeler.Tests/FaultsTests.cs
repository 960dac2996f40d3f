/*
 * Drives IDE features end to end through the program's own services, resolved from each test app's
 * container. The features are Git merge and revert on a repository the test makes, a document
 * template saved and reopened, page generation for an entity, and importing a model file into an
 * ML mapping. Helpers put the app under Git with one committed entity, commit a rename, and click
 * Yes in any message box a step raises. A project is read back by setting the project manager's
 * project to null and opening its file again, so each check reads what the save wrote rather than
 * the objects in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Faults met when merge, document templates, page generation, team-server upload and ML Kit were
    /// tried as a new user would, each through the program's own code as the start joins it.
    /// </summary>
    public class FaultsTests
    {
        /// <summary>
        /// Single throws unless there is exactly one source module, which every test here relies
        /// on.
        /// </summary>
        private static DomainModel DomainModel(IProject project) => (DomainModel)project.GetModules(ModuleTypeFilter.Source).Single().DomainModel;

        /// <summary>
        /// Renames the project's only entity, saves the domain model document and commits it with
        /// the project's revision metadata. The assertion message is built from ErrorValue only
        /// when the commit failed.
        /// </summary>
        private static void RenameEntityAndCommit(TestApps app, IProject project, string name)
        {
            ((Entity)DomainModel(project).Entities.Single()).Name = name;
            // Saving first puts the rename into the project file that the commit then records.
            app.Container.Resolve<IStorageUI>().SaveUnit(project, DomainModel(project), new SilentProgressInfo());
            var metadata = app.Container.Resolve<IRevisionMetadataManager>().GetMetadataForProject(project);
            var committed = app.Container.Resolve<IVersionControlManager>().GetOperation<ICommitOperation>(project.ProjectDir)
                .Execute(new CommitRequest(project.ProjectDir, "Renamed to " + name, metadata), true);
            Assert.True(committed.IsOk, committed.IsOk ? "" : committed.ErrorValue.ErrorMessage);
        }

        // The app made a working copy of a bare repository in its folder (as VersionControlTests do), its first commit
        // holding the entity Order.
        private static IVersionControlSystem PutUnderGitWithAnOrder(TestApps app, out string remote)
        {
            var manager = app.Container.Resolve<IVersionControlManager>();
            var git = manager.GetVersionControlSystem(RepositoryType.Git).Value;
            // The bare repository lives inside the app folder and is addressed by its file URI
            // below.
            remote = Path.Combine(app.Directory, "remote.git");
            LibGit2Sharp.Repository.Init(remote, true);
            // Written before the folder is made versioned, so the bare repository and the merge
            // test's clone folder never appear as changes in the app's working copy.
            File.WriteAllText(Path.Combine(app.Directory, ".gitignore"), "/remote.git/\n/clone/\n");
            Assert.True(manager.GetOperation<IMakeProjectDirectoryVersionedOperation>(git).Execute(
                new MakeDirectoryVersionedRequest(git.CreateRemoteRepositoryDescriptor(new Uri(remote).AbsoluteUri), "main", app.Directory, true)).IsOk);
            // Author settings go into the working copy's configuration, and the repository object
            // is disposed before the program's own operations open the folder.
            using (var repository = new LibGit2Sharp.Repository(app.Directory))
            {
                repository.Config.Set("user.name", "Tester");
                repository.Config.Set("user.email", "tester@example.com");
            }
            // Committing through the rename helper with the same name is what saves and commits
            // the new entity.
            DomainModel(app.Project).AddEntity("Order");
            RenameEntityAndCommit(app, app.Project, "Order");
            return git;
        }

        // Clicks Yes in the IDE's message box (a question the step asks) while the step runs. The box is not to install
        // a WinForms synchronization context on this thread: the step's progress dialog then waits for a completion
        // posted to a loop that never runs (as LogicTests' extract submicroflow).
        private static void AnsweringYes(Action step)
        {
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            // Every 100 ms the timer clicks Yes in whatever visible box it finds, so each question
            // the step asks is answered Yes. The timer is disposed when the method returns.
            using var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, args) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Name == "DialogUtil" && form.Visible);
                var yes = box == null ? null : Descendants(box).OfType<Button>().FirstOrDefault(b => b.Text == "&Yes");
                yes?.PerformClick();
            };
            timer.Start();
            try
            {
                // The step runs on this thread, and the box it opens runs its own message loop,
                // which lets the timer tick during the call.
                step();
            }
            finally
            {
                // Restored even when the step throws, so later code on this thread gets the usual
                // WinForms behaviour.
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        // A conflict resolved using theirs gives their document and no conflict left.
        [Fact]
        public void AConflictResolvedUsingTheirsGivesTheirDocumentAndNoConflictLeft()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var manager = app.Container.Resolve<IVersionControlManager>();
            var git = PutUnderGitWithAnOrder(app, out var remote);
            // Pushing the first commit gives the remote its main branch before the feature branch
            // is created from the head commit.
            Assert.True(manager.GetOperation<IPushChangesOperation>(app.Directory).Execute(app.Directory).IsOk);
            var filePath = app.Project.FilePath;
            // The history is read from the main branch at the head revision and limited to one
            // entry, so Single gives the head commit.
            var head = manager.GetOperation<IGetCommitHistoryOperation>(git).Execute(new CommitHistoryRequest(
                git.GetMainBranch(), Option.Some(app.Directory), Option.Some(1), Revision.Head, Option.None, null)).OkValue.Single();
            var created = manager.GetOperation<ICreateBranchOperation>(git).Execute(new CreateGitBranchRequest("feature", app.Directory, head));
            Assert.True(created.IsOk, created.IsOk ? "" : created.ErrorValue.ErrorMessage);

            // Their side renames the entity on the branch, ours on the main line.
            var clone = Path.Combine(app.Directory, "clone");
            // A plain clone brings no notes refs, so those are fetched explicitly before the other
            // side's project is opened from the clone.
            LibGit2Sharp.Repository.Clone(new Uri(remote).AbsoluteUri, clone, new LibGit2Sharp.CloneOptions { BranchName = "feature" });
            using (var repository = new LibGit2Sharp.Repository(clone))
            {
                repository.Config.Set("user.name", "Tester");
                repository.Config.Set("user.email", "tester@example.com");
                LibGit2Sharp.Commands.Fetch(repository, "origin", new[] { "refs/notes/*:refs/notes/*" }, null, null);
            }
            var theirs = TestApps.Open(app.Container, Path.Combine(clone, Path.GetFileName(filePath)));
            RenameEntityAndCommit(app, theirs, "Customer");
            Assert.True(manager.GetOperation<IPushChangesOperation>(theirs.ProjectDir).Execute(theirs.ProjectDir).IsOk);

            var project = TestApps.Open(app.Container, filePath);
            // Our rename is committed on main, so merging the feature branch conflicts on the same
            // entity's name.
            RenameEntityAndCommit(app, project, "SalesOrder");
            Assert.True(manager.GetOperation<IFetchOperation>(git).Execute(app.Directory).IsOk);
            // The merge state names the branch created above as the one to merge in.
            var state = new GitMergeState(project, MergeType.Normal, git.CreateRemoteRepositoryDescriptor(new Uri(remote).AbsoluteUri)) { Branch = created.OkValue.Branch };
            Assert.True(manager.GetOperation<IMergeOperation>(git).Execute(new MergeRequest(state, false, Option.None)).IsOk);
            // After the Git merge, the update worker merges the project file itself. The project
            // is then closed and reopened so the merged file is what gets read.
            app.Container.Resolve<IUpdateWorker>().MergeProjectFile(state);
            app.ProjectManager.Project = null;
            project = TestApps.Open(app.Container, filePath);

            // As the changes pane's "Resolve conflict using theirs" on the conflicted document.
            app.Container.Resolve<IStatusCacheManager>().Initialize(project, new SilentProgressInfo());
            // The status cache is initialised for the reopened project before statuses are read.
            // Only items that can be resolved using theirs are kept, and there must be at least
            // one.
            var conflicted = app.Container.Resolve<IProjectStatusRetriever>().GetStatusItems().OfType<UnitStatusItem>().Where(item => item.CanResolveWithTheirs).ToList();
            Assert.NotEmpty(conflicted);
            // Resolving asks a question, so it runs inside the helper that answers Yes.
            AnsweringYes(() => app.Container.Resolve<IRevConflictResolver>().ResolveUsingHead(conflicted, RevOperationSource.StatusWindow));

            app.ProjectManager.Project = null;
            // Their name, Customer, replaces ours, SalesOrder, and Git then lists no conflicting
            // files.
            Assert.Equal("Customer", DomainModel(TestApps.Open(app.Container, filePath)).Entities.Single().Name);
            var conflicts = manager.GetOperation<IGetConflictingFilesOperation>(app.Directory).Execute(app.Directory);
            Assert.True(conflicts.IsOk);
            Assert.Empty(conflicts.OkValue);
        }

        // A document reverted to its base is the base's document.
        [Fact]
        public void ADocumentRevertedToItsBaseIsTheBaseDocument()
        {
            using var app = TestApps.Create("Orders", "Sales");
            PutUnderGitWithAnOrder(app, out _);
            ((Entity)DomainModel(app.Project).Entities.Single()).Name = "SalesOrder";
            // The rename is saved but not committed, so the working copy differs from the first
            // commit.
            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, DomainModel(app.Project), new SilentProgressInfo());

            // As the app explorer's "Revert changes" on the changed document.
            AnsweringYes(() => app.Container.Resolve<IRevUtil>().RevertChangedDocument(DomainModel(app.Project), RevOperationSource.ProjectExplorer));

            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            // The reopened project has the committed name Order again, not the saved SalesOrder.
            Assert.Equal("Order", DomainModel(TestApps.Open(app.Container, filePath)).Entities.Single().Name);
        }

        // A document template read back, edited, saved and read back again with its grid.
        [Fact]
        public void ADocumentTemplateReadBackIsEditedSavedAndReadBackAgainWithItsGrid()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // Changes go through the updater's UpdateDocument, which takes a name for the change
            // and the action that makes it.
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);
            var template = new DocumentTemplate(module, "CustomerList");
            module.AddDocument(template, true, info: new SilentProgressInfo());
            updater.UpdateDocument(template, "add grid", () =>
            {
                // The template itself makes the widget, which is placed at the origin and named
                // uniquely once inserted.
                var grid = (MxDataGrid)template.CreateWidgetInstance(typeof(MxDataGrid), null, false);
                template.InsertTopLevel(grid, System.Drawing.Point.Empty);
                grid.Name = grid.GetUniqueName();
            });

            var filePath = app.Project.FilePath;
            // Closes the project, opens the file again and returns the template by name, so every
            // read comes from disk.
            DocumentTemplate ReadBack()
            {
                app.ProjectManager.Project = null;
                return TestApps.Open(app.Container, filePath).GetModules(ModuleTypeFilter.Source).Single()
                    .GetDocuments<DocumentTemplate>(false).Single(t => t.Name == "CustomerList");
            }
            var readBack = ReadBack();
            // The template holds only the grid, so Single finds it, and IsType returns it typed
            // for the edit.
            var readGrid = Assert.IsType<MxDataGrid>(readBack.GetAllWidgets().Single());
            // A new updater is made for the reopened project, because the first one was made for
            // the project object that has since been closed.
            app.Container.Resolve<IUpdaterFactory>().Create(app.ProjectManager.Project).UpdateDocument(readBack, "edit grid", () =>
            {
                readGrid.Name = "customers";
                readGrid.Columns[0].Caption = "Name";
            });

            var again = Assert.IsType<MxDataGrid>(ReadBack().GetAllWidgets().Single());
            Assert.Equal("customers", again.Name);
            Assert.Equal("Name", again.Columns[0].Caption);
            // The grid read back has two columns, and the edited caption of the first one was
            // kept.
            Assert.Equal(2, again.Columns.Count);
        }

        // A generated edit page has its parameter and no errors.
        [Fact]
        public void AGeneratedEditPageTakesTheObjectItEditsAndPassesItsCheck()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var domainModel = (DomainModel)module.DomainModel;
            // Assigned inside the update action, before AddAttribute runs on it.
            Entity customer = null;
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(domainModel, "add entity", () =>
                (customer = domainModel.AddEntity("Customer")).AddAttribute("Name", new StringAttributeType()));
            // A responsive layout named Default and a popup layout named PopupLayout are added
            // before the pages are generated.
            foreach (var (name, type) in new[] { ("Default", LayoutType.Responsive), ("PopupLayout", LayoutType.Popup) })
                module.AddDocument(new Layout(module, name) { LayoutType = type }, true, info: new SilentProgressInfo());

            // Generates the entity's overview pages, the new/edit page found below by name among
            // them.
            app.Container.Resolve<Projects.ProjectExplorers.IOverviewPagesGenerator>().GenerateOverviewPages(module, customer);

            var editPage = module.GetDocuments(true, true).OfType<Page>().Single(p => p.Name == "Customer_NewEdit");
            var parameter = Assert.Single(editPage.Parameters);
            Assert.Equal(customer.Identifier, parameter.Type.EntityId);
            var problems = new Problems(null);
            editPage.Check(problems);
            // Errors are turned into "code message" strings so a failing assertion shows them.
            // Warnings are not checked.
            Assert.Empty(problems.GetAllProblems().Where(p => p.Severity == ProblemSeverity.Error).Select(p => p.ErrorCode + " " + p.Message));
        }

        // An ONNX model file is imported from the program's own output folder. The import runs in a domain of its
        // own whose base is that folder (the IDE's assemblies, settings and native libraries as its build ships them);
        // the domain stays loaded (Mono ends the process at a later resolve once one is unloaded).
        [Fact]
        public void AnOnnxModelFileIsImportedFromTheProgramsOwnOutputFolder()
        {
            // The test's base folder without its trailing separator, so that Parent is the folder
            // above it.
            var testOutput = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Goes five levels up from the test output, into the program project's bin folder,
            // then into a subfolder named like the test output's parent, then into modeler.
            var programOutput = Path.GetFullPath(Path.Combine(testOutput.FullName, "..", "..", "..", "..", "..",
                "Zenranix.Modeler", "bin", testOutput.Parent.Name, "modeler"));
            Assert.True(File.Exists(Path.Combine(programOutput, "studiopro.exe")), programOutput);
            // The domain uses the program's own configuration file, so it reads the program's
            // settings.
            var domain = AppDomain.CreateDomain("program output", null, new AppDomainSetup
            {
                ApplicationBase = programOutput,
                ConfigurationFile = Path.Combine(programOutput, "studiopro.exe.config"),
            });
            // The tests' assembly (with xunit's) from a folder of its own: Mono resolves an assembly's references from its
            // own folder first, which would give the test folder's copy of the IDE.
            var copy = Path.Combine(Path.GetTempPath(), "zx-faults-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(copy);
            try
            {
                // Copies only the xunit assemblies and this test assembly, so the IDE's assemblies
                // come from the domain's base folder.
                foreach (var file in Directory.GetFiles(testOutput.FullName, "xunit.*.dll").Append(typeof(OnnxImport).Assembly.Location))
                    File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
                // Loads the copied test assembly into the new domain and creates OnnxImport there.
                // Because it derives from MarshalByRefObject, Run executes in that domain and only
                // its string result comes back.
                var import = (OnnxImport)domain.CreateInstanceFromAndUnwrap(Path.Combine(copy, Path.GetFileName(typeof(OnnxImport).Assembly.Location)), typeof(OnnxImport).FullName);
                var failure = import.Run();
                Assert.True(failure == null, failure);
            }
            finally
            {
                // The temporary copy is removed whether or not the import passed.
                Directory.Delete(copy, true);
            }
        }

        /// <summary>
        /// Runs inside the program's domain and reports as text, null meaning success, because a
        /// string crosses the domain boundary as a value.
        /// </summary>
        private sealed class OnnxImport : MarshalByRefObject
        {
            public string Run()
            {
                try
                {
                    // First checks that the program's assembly was loaded from this domain's base
                    // folder and not from the test folder.
                    Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), Path.GetDirectoryName(typeof(Program).Assembly.Location));
                    using var app = TestApps.Create("MlApp");
                    var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                    var modelFile = Path.Combine(app.Directory, "identity.onnx");
                    AssistTests.WriteIdentityModel(modelFile);
                    var mapping = module.CreateDocumentNoPrompt<ObleVio.MLKit.MLMappingDocument>("Scorer", save: true);
                    var result = app.Container.Resolve<ObleVio.MLKit.Import.IMLKitModelFileImporter>().ImportFile(modelFile, mapping, null);
                    // ImportFile gives a value only on failure, with the message as its first
                    // item; no value means the import went through.
                    Assert.False(result.HasValue, result.HasValue ? result.Value.Item1 : "");
                    // The mapping's input ends up with exactly one tensor mapping, named features.
                    Assert.Equal("features", mapping.MlModelMappings.Input.Mappings.Single().TensorName);
                    return null;
                }
                catch (Exception e)
                {
                    // Any exception, assertion failures included, becomes its text for the calling
                    // domain.
                    return e.ToString();
                }
            }
        }
    }
}
