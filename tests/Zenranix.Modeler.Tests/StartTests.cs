using System.Linq;
using Xunit;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Windows;
using Zenranix.Modeler.Utility.CommandLine;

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

        // Under Mono the main window's view model stops where the program's own start
        // stops too (it has no other path off Windows): 015's MxDockViewModel.Init calls ResetUI, which
        // calls WPF's CommandManager.InvalidateRequerySuggested, and PresentationCore does not load.
        // The test takes the start up to there, then the menu (up to its own stop under Mono, a tool window's WPF
        // handler) and the command line as the main window's Init and Program.RunMainWindow make them.
        // It runs in a second domain, with a core of its own: the main window's view model it inits stays there.
        [Fact]
        public void TheStartsContainerGivesTheCoreTheMainWindowsViewModelAndMenuAndTheCommandLineHandler()
        {
            // The tool windows the View menu lists make 066's analytics settings provider, which needs the Pro
            // service's address (the program's App.config names one on this machine): the run's stand-in (TestApps.ProService).
            var failure = DeploymentTests.RunWithAppSettings(Start, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void Start()
        {
            try
            {
                StartTheCoreTheMainWindowsViewModelAndMenuAndTheCommandLineHandler();
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void StartTheCoreTheMainWindowsViewModelAndMenuAndTheCommandLineHandler()
        {
            // As Program.Main and RunMainWindow: the container, the run mode, then the core (storage, plug-ins,
            // system module), made once a process: the tests' shared core.
            var container = TestApps.Core;
            var modelerGui = container.Resolve<IModelerGui>();
            Assert.Same(modelerGui, ModelerCore.Instance);

            // As Program.Main registers them: the [PlatformHandler] classes of the container's types and the handlers
            // registered by hand, then the dialog base classes' WPF handlers.
            typeof(Program).GetMethod("RegisterPlatformHandlers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly,
                    typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly), container });
            HandlerUtil.RegisterDialogHandlers();

            // The dock takes the window's title, then (under Mono) stops in ResetUI: WPF's CommandManager.
            var mainWindowViewModel = container.Resolve<IMainWindowViewModel>();
            try { mainWindowViewModel.Init(); }
            catch (System.IO.FileNotFoundException stop) when (stop.FileName.StartsWith("PresentationCore,")) { }
            Assert.Equal(container.Resolve<IMainWindowManager>().Title, mainWindowViewModel.MxDockViewModel.Title);

            // The main window's menu, as MainWindow.Init has its factory build it. Under Mono it stops in the View menu
            // (076's ViewMenuItemsProvider), which makes every tool window provider: 012's StoriesProvider makes its
            // StoriesControl, whose only handler is 047's StoriesControlHandler, a WPF WindowsFormsHost, which does not
            // load, so the platform has none; the view model's items asked before it are there, its top-level menus are not.
            var mainMenuFactoryType = typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Menus.IMainMenuFactory");
            var mainMenuViewModel = container.Resolve<IMainMenuViewModel>();
            try
            {
                var mainMenu = (Eto.Forms.MenuBar)mainMenuFactoryType.GetMethod("Create").Invoke(container.Resolve(mainMenuFactoryType), null);
                Assert.Contains("File", mainMenuViewModel.TopLevelMenuItems.Select(m => m.title));
                Assert.Equal(mainMenuViewModel.TopLevelMenuItems.Select(m => m.description), mainMenu.Items.Select(i => i.Text));
                Assert.Contains(mainMenu.Items, i => ((Eto.Forms.ButtonMenuItem)i).Items.Count > 0);
            }
            catch (System.Reflection.TargetInvocationException stop) when (stop.GetBaseException() is System.InvalidOperationException
                { Message: "Type for 'Zenranix.Modeler.VersionControl.View.Sprintr.StoriesControl' could not be found in this platform" })
            {
                // The items of the providers asked before the View menu are in.
                Assert.Contains("VersionControl", mainMenuViewModel.MenuItems.Select(i => i.MenuId));
                Assert.Contains(mainMenuViewModel.MenuItems, i => i.MenuId == "File" && i.Text == "&Save");
            }

            // The command line as the program started with no app named gives it (OptionProvider parses
            // Environment.GetCommandLineArgs() less the program's path, here the runner's): the handler opens nothing.
            CommandLineHandler(container).HandleCommandLineOptions();
            Assert.Null(modelerGui.Project);
        }

        // The main menu's Edit items (076's EditMenuItemsProvider, asked after the View menu that stops under Mono):
        // Undo follows the control the dock makes active, with its undo description.
        [Fact]
        public void TheEditMenusUndoFollowsTheActiveControl()
        {
            var container = TestApps.Core;
            var provider = (IMenuItemsProvider)container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Menus.EditMenuItemsProvider"));
            var undo = provider.GetMenuItems().First(i => i.MenuId == "Edit");
            var dock = container.Resolve<IDockControlViewModel>();
            var editor = new UndoableControl();

            dock.RaiseActiveControlChanged(editor);
            Assert.Equal("&Undo Move", undo.Text);
            Assert.True(undo.IsEnabled);

            dock.RaiseActiveControlChanged(null);
            Assert.Equal("&Undo", undo.Text);
            Assert.False(undo.IsEnabled);
        }

        // The splash screen the start shows (Program.Main: InfoWindowProvider.Create over a new
        // SplashScreenViewModel) binds its image view to the view model's background image, which it loads by name.
        [Fact]
        public void TheSplashScreensViewModelGivesItsBackgroundImage()
        {
            Assert.NotNull(TestApps.Core);
            var splash = (Core.View.InfoWindow.IInfoWindowViewModel)System.Activator.CreateInstance(
                typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.InfoWindow.SplashScreenViewModel"), true);

            Assert.True(splash.BackgroundImage.Width > 0);
        }

        // The Edit menu's Preferences (076's PreferencesDialogManager) shows the PreferencesForm over the container's tab
        // providers: their tabs are there, and OK writes what a control was set to into the settings.
        [Fact]
        public void ThePreferencesHaveTheirTabsAndOkWritesTheirValuesToTheSettings()
        {
            var container = TestApps.Core;
            var settingsManager = container.Resolve<Main.IModelerSettingsManager>();
            var form = new Core.View.ModelerPreferences.PreferencesForm(settingsManager, container.Resolve<Core.IProjectManager>(),
                container.Resolve<System.Collections.Generic.IEnumerable<Core.View.ModelerPreferences.SettingsFormProviders.Interface.IModelerSettingsFormTabPageProvider>>());
            IGroup root = new GroupBoxSpec("Preferences");
            form.CollectControls(root, null);

            var pages = root.Elements.OfType<TabControlSpec>().Single().Pages;
            Assert.Subset(new System.Collections.Generic.HashSet<string>(pages.Select(p => p.Caption.OriginalValue)),
                new System.Collections.Generic.HashSet<string> { "General", "Advanced", "Deployment", "Work environment", "New features" });
            var delay = pages.Single(p => p.Caption.OriginalValue == "General").Elements.OfType<GroupBoxSpec>()
                .Single(b => b.Caption.OriginalValue == "Error list").Groups.Single().Elements.OfType<PropertySpec<int>>().Single();
            var before = settingsManager.Settings.AutoCheckDelay;
            try
            {
                delay.Setter(before + 500);
                form.OnOKPressed();
                Assert.Equal(before + 500, settingsManager.Settings.AutoCheckDelay);
            }
            finally
            {
                settingsManager.Settings.AutoCheckDelay = before;
                settingsManager.SaveSettings();
            }
        }

        private sealed class UndoableControl : Eto.Forms.Panel, EditActions.IEditActionHandler, IDockableWindowContent
        {
            public event System.Action SelectedObjectChanged { add { } remove { } }
            public event System.Action EditCapabilitiesChanged { add { } remove { } }
            public object SelectedObject => null;
            public bool SuppressEditActions => false;
            public bool SuppressFindAction => false;
            public bool CanHandleEditAction(Utility.EditAction editAction) => editAction == Utility.EditAction.Undo;
            public void HandleEditAction(Utility.EditAction editAction) { }
            public string GetUndoDescription() => " Move ";
            public string GetRedoDescription() => "";
        }

        // The command-line handler made with the options the program's OptionProvider holds after parsing the given
        // command line, its other services the container's.
        internal static ProjectHandling.CommandLine.ICommandLineHandler CommandLineHandler(Utility.DIContainer.IContainer container, params string[] arguments)
        {
            var parserType = typeof(Program).Assembly.GetType("Zenranix.Modeler.Utility.CommandLine.IOptionParser");
            var options = (IOptions)parserType.GetMethod("ParseOptions").Invoke(container.Resolve(parserType), new object[] { new System.Collections.Generic.List<string>(arguments) });
            var constructor = typeof(Program).Assembly.GetType("Zenranix.Modeler.ProjectHandling.CommandLine.CommandLineHandler").GetConstructors().Single();
            return (ProjectHandling.CommandLine.ICommandLineHandler)constructor.Invoke(constructor.GetParameters()
                .Select(p => p.ParameterType == typeof(IOptionProvider) ? new ParsedOptions(options) : container.Resolve(p.ParameterType)).ToArray());
        }

        // The options the program's OptionProvider holds after parsing a command line.
        private sealed class ParsedOptions : IOptionProvider
        {
            public ParsedOptions(IOptions options) => Options = options;
            public IOptions Options { get; }
            public System.Exception Exception => null;
            public string GetOptionsDescription() => "";
        }

        // An .mpr written by the IDE's saver, closed, then opened through the opener
        // chain the command-line handler hands a file path to.
        // The app is written without its system texts (a new Project's collection is empty), so the
        // opener's conversion step asks whether to convert it: the test answers "Convert in-place"
        // once the message box is open (as DialogsTests answers its box).
        [Fact]
        public void TheOpenerChainOpensAnAppFileWithItsModules()
        {
            using var app = TestApps.Create(TestApps.Core, "Shop", "Sales");
            var projectManager = app.ProjectManager;
            var filePath = projectManager.Project.FilePath;
            var closed = projectManager.Project;
            projectManager.Project = null;
            projectManager.RaiseProjectClosed(closed, false);

            var opener = app.Container.Resolve<ProjectHandling.Openers.IProjectOpenerUI>();
            // The step runs on the progress's worker thread, which shows the box and pumps its loop:
            // a thread-pool timer finds the box and clicks on the box's thread.
            ProjectHandling.Openers.OpenProjectResult result;
            using (ClickWhenShown(form => form.Name == "DialogUtil", "Convert in-place"))
            {
                result = opener.OpenFileProject(filePath);
            }

            Assert.Equal(ProjectHandling.Openers.OpenProjectStatus.Success, result.Status);
            Assert.Same(projectManager.Project, result.Project);
            Assert.Contains("Sales", result.Project.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.Source).Select(m => m.Name));
        }

        // Presses the button of that text in the shown WinForms form the predicate picks, once, from a thread-pool timer
        // (on the form's own thread).
        internal static System.IDisposable ClickWhenShown(System.Func<System.Windows.Forms.Form, bool> form, string text)
        {
            var clicked = 0;
            return new System.Threading.Timer(_ =>
            {
                var button = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray()
                    .Where(shown => shown.Visible && form(shown)).SelectMany(Descendants)
                    .OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text == text);
                if (button != null && System.Threading.Interlocked.Exchange(ref clicked, 1) == 0)
                    button.BeginInvoke(new System.Action(button.PerformClick));
            }, null, 100, 100);
        }

        internal static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control) =>
            control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        // A blank app made by 104's creator from the bundled blank app package
        // (MainResources.NewProject), extracted into the chosen folder and opened. The creator's last step
        // expands the new module in the project explorer, a tool window of the dock, which MainWindow.Init
        // makes: in a second domain with a core of its own, the test takes the start as the start's container test above does, then
        // has the dock make its tool windows as MainWindow.Init does next (066's analytics settings
        // provider, which a tool window's graph needs, reads its service's address from the settings).
        [Fact(Skip = "the tool windows are not made under Mono: DockControlViewModel.Init (015, as MainWindow.Init calls it) enumerates the container's " +
                     "IToolWindowProviders, which makes 012's StoriesProvider, whose constructor makes its StoriesControl (an Eto ToolWindowControl); " +
                     "the control's only handler is 047's [PlatformHandler] StoriesControlHandler, a WpfContainer<WindowsFormsHost, …>, whose type does not " +
                     "load under Mono (PresentationFramework), so the tests' platform has none (\"Type for '…StoriesControl' could not be found in this platform\"). " +
                     "The dock so has no tool window, and the creator's last step, CreateEmptyProject's ProjectExplorerManager.ExpandNodeOf, stops in " +
                     "DockControlViewModel.GetToolWindowContent (Sequence contains no elements)")]
        public void TheCreatorMakesABlankAppInTheChosenFolderAndOpensIt()
        {
            var failure = DeploymentTests.RunWithAppSettings(CreateBlankApp, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void CreateBlankApp()
        {
            try
            {
                CreateBlankAppAfterTheStart();
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void CreateBlankAppAfterTheStart()
        {
            var container = TestApps.Core;
            var mainWindowViewModel = container.Resolve<IMainWindowViewModel>();
            try { mainWindowViewModel.Init(); }
            catch (System.IO.FileNotFoundException stop) when (stop.FileName.StartsWith("PresentationCore,")) { }
            container.Resolve<IDockControlViewModel>().Init();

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
