using System.Linq;
using Xunit;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Windows;

namespace Zenranix.Modeler.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartsDialogHandlersServeTheDialogBaseClassesOnTheWpfPlatform()
        {
            // The platform the start gives Eto (there through the Eto application), made the detected one.
            var platform = Eto.Platform.Instance as Eto.Wpf.Platform;
            if (platform == null)
                Eto.Platform.Initialize(platform = new Eto.Wpf.Platform());

            HandlerUtil.RegisterDialogHandlers();

            Assert.True(platform.Supports<DialogBase.IDialogBaseHandler>());
            Assert.True(platform.Supports<TransparentDialog.ITransparentDialogHandler>());
            // The icon handler draws no WPF window, so it can be made here.
            Assert.IsType<DialogIconHandler>(platform.Create<DialogIcon.IDialogIconHandler>());
        }

        // Job 1 of issue 12. It stops at the first service of the start's graph that nothing built
        // implements: 012's IConflictStatusBarFactory and IConflictStatusBarControlFactory, then about 30 more in not-yet files (073's
        // IDeployAndRunUtil and preferences, 015's explorer manager, 012/119's version-control forms,
        // merge and SVN services, 104's package importer and download controller, 123's packagers and
        // view-app menu, 031/051's recommendations, 040's menu, 089's OpenAPI, 073's app-store factories).
        [Fact(Skip = "the container misses services of not-yet files, 012's IConflictStatusBarFactory and IConflictStatusBarControlFactory first (ModelerGui and the document views take them; 012's ConflictStatusBarFactory and its conflict states compile once 110's TreeConflictType has the LocalState and IncomingState that 012's LegacyConflictsState names; behind them 012's IBranchManagerUI and 119's IMergeStatePreparer; see issue 12)")]
        public void TheStartsContainerGivesTheCoreTheMainWindowsViewModelAndMenuAndTheCommandLineHandler()
        {
            // As Program.Main: the Eto application on the WPF platform, the container, the run mode.
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            // The IDE's assemblies the start's source takes (as TestApps).
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly,
                typeof(Zenranix.Common.IUrlResolver).Assembly, typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly));
            container.Resolve<IApplicationRunModeProvider>().InitOnce(false);

            // As Program.RunMainWindow: the core first (storage, plug-ins, system module).
            var modelerGui = container.Resolve<IModelerGui>();
            Assert.Same(modelerGui, ModelerCore.Instance);

            var mainWindowViewModel = container.Resolve<IMainWindowViewModel>();
            mainWindowViewModel.Init();
            Assert.NotNull(mainWindowViewModel.MxDockViewModel);

            // The main window's menu, as MainWindow.Init has its factory build it.
            var mainMenuFactoryType = typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Menus.IMainMenuFactory");
            var mainMenu = (Eto.Forms.MenuBar)mainMenuFactoryType.GetMethod("Create").Invoke(container.Resolve(mainMenuFactoryType), null);
            var mainMenuViewModel = container.Resolve<IMainMenuViewModel>();
            Assert.Contains("File", mainMenuViewModel.TopLevelMenuItems.Select(m => m.title));
            Assert.Equal(mainMenuViewModel.TopLevelMenuItems.Select(m => m.description), mainMenu.Items.Select(i => i.Text));
            Assert.Contains(mainMenu.Items, i => ((Eto.Forms.ButtonMenuItem)i).Items.Count > 0);

            // No app named on the command line: the handler opens nothing.
            container.Resolve<ProjectHandling.CommandLine.ICommandLineHandler>().HandleCommandLineOptions();
            Assert.Null(modelerGui.Project);
        }

        // Job 2 of issue 12: an .mpr written by the IDE's saver, closed, then opened through the opener
        // chain the command-line handler hands a file path to.
        [Fact(Skip = "the opener's graph stops at 012's IVersionControlForms (through the ProjectCloser that 104's package importer UI, now in with its ImportProjectForm, takes); " +
            "then the opener's file opener takes IProjectFileMergerUI (119 ProjectFileMergerUI, not in) and the checkouter takes IDownloadAppFormController (034, not in)")]
        public void TheOpenerChainOpensAnAppFileWithItsModules()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var projectManager = app.ProjectManager;
            var filePath = projectManager.Project.FilePath;
            var closed = projectManager.Project;
            projectManager.Project = null;
            projectManager.RaiseProjectClosed(closed, false);

            var opener = app.Container.Resolve<ProjectHandling.Openers.IProjectOpenerUI>();
            var result = opener.OpenFileProject(filePath);

            Assert.Equal(ProjectHandling.Openers.OpenProjectStatus.Success, result.Status);
            Assert.Same(projectManager.Project, result.Project);
            Assert.Contains("Sales", result.Project.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.Source).Select(m => m.Name));
        }

        // Job 3 of issue 12: a blank app made by 104's creator from the bundled blank app package
        // (MainResources.NewProject), extracted into the chosen folder and opened.
        [Fact(Skip = "the bundled blank app package is in (MainResources.NewProject) and so is 104's package importer UI with its ImportProjectForm, but the creator's graph stops at 012's IVersionControlForms " +
            "(through the importer's ProjectCloser), then the opener's IProjectFileMergerUI (119 ProjectFileMergerUI, not in)")]
        public void TheCreatorMakesABlankAppInTheChosenFolderAndOpensIt()
        {
            var container = TestApps.CreateContainer();
            var directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zx-new-" + System.Guid.NewGuid().ToString("N"));
            try
            {
                var settings = new ProjectHandling.Creators.AppSettings
                {
                    AppName = "Shop",
                    ProjectDirectory = directory,
                    DefaultLanguage = new Zenranix.Modeler.Settings.Language(null, "nl_NL", "Dutch, Netherlands"),
                };
                container.Resolve<ProjectHandling.Creators.IProjectCreator>().CreateProject(ProjectHandling.Creators.AppTemplate.Blank, settings);

                var project = container.Resolve<Zenranix.Modeler.Core.IProjectManager>().Project;
                Assert.Equal(System.IO.Path.Combine(directory, "Shop.mpr"), project.FilePath);
                Assert.Contains("MyFirstModule", project.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.Source).Select(m => m.Name));
                Assert.Equal("System", project.GetSystemModule().Name);
                Assert.Equal("nl_NL", project.Settings.LanguageSettings.DefaultLanguageCode);
            }
            finally
            {
                var projectManager = container.Resolve<Zenranix.Modeler.Core.IProjectManager>();
                if (projectManager.Project != null)
                {
                    var project = projectManager.Project;
                    projectManager.Project = null;
                    projectManager.RaiseProjectClosed(project, false);
                }
                if (System.IO.Directory.Exists(directory))
                    System.IO.Directory.Delete(directory, true);
            }
        }
    }
}
