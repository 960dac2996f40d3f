using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DatabaseConnector;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The extensions' documents in their editors, and the menus of File and Help.
    /// </summary>
    public class MenusAndExtensionEditorTests
    {
        // 058 (the database connector extension) in the app's extensions folder, loaded as the IDE loads it when the app opens.
        private static void LoadTheDatabaseConnectorExtension(TestApps app)
        {
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "DatabaseConnector");
            var built = Path.GetFullPath(Path.Combine(typeof(MenusAndExtensionEditorTests).Assembly.Location, "../../../../../../058_ZenranixDatabaseConnectorExtensi/bin/Debug/net48"));
            Directory.CreateDirectory(extensionDirectory);
            foreach (var file in Directory.GetFiles(built, "*.dll"))
                File.Copy(file, Path.Combine(extensionDirectory, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME),
                "{ \"type\": \"CSharp\", \"assembly\": \"Zenranix.DatabaseConnector.Extension.dll\" }");
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>()
                .LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));
        }

        // The document icons' view providers (the tab's icon) make 066's analytics settings provider, which needs the Pro
        // service's address: the run's stand-in (TestApps.ProService).
        [Fact]
        public void ADatabaseConnectionOpensInTheEditorOfTheLoadedDatabaseConnectorExtension()
        {
            var failure = DeploymentTests.RunWithAppSettings(OpenADatabaseConnection, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void OpenADatabaseConnection()
        {
            try
            {
                // The styles as the start sets them before the window: the document view providers include the microflow
                // editor's, whose assist view draws with the colour scheme.
                StartSettingsTests.InitStyles();
                using var app = TestApps.Create("Connected");
                LoadTheDatabaseConnectorExtension(app);
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var connection = new DatabaseConnection(module, "Warehouse");
                module.AddDocument(connection, save: true, info: new SilentProgressInfo());

                app.Container.Resolve<IDocumentViewManager>().EditDocument(connection, new FocusInfo(null));

                // The extension's web view tab (MxAppExplorerExtension.EditDocument) in the IDE's tab of the document.
                var editor = Assert.IsType<ExtensionDocumentTabbedEditor>(app.Container.Resolve<ITabbedEditorManager>().GetEditor(connection));
                Assert.Equal("DatabaseConnectorWebViewDocumentTabViewModel", editor.ViewModel.GetType().Name);
                Assert.Same(connection, editor.Document);
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // File > Export as Image (076's ExportAsImageMenuItemProvider) on the editor the tab manager makes active: the save
        // dialog (answered with a path once open, as DialogsTests answers its box) and the editor's image in that file. The
        // domain model editor itself is not made under Mono (its canvas is an Eto Scrollable, whose handler is WPF's): an
        // editor of the domain model that draws its image as it does (the core bundle's ICreateImage) stands in for it.
        [Fact]
        public void ExportAsImageWritesTheActiveDomainModelEditorsImageToAFile()
        {
            using var app = TestApps.Create("Drawn", "Sales");
            var provider = (Core.View.Menus.IMenuItemsProvider)app.Container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Menus.ExportAsImageMenuItemProvider"));
            var export = provider.GetMenuItems().Single(i => i.MenuId == "File");
            Assert.Equal("Export as Ima&ge…", export.Text);
            var tabs = app.Container.Resolve<ITabbedEditorManager>();
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var editor = new DomainModelPicture(module.DomainModel, app.Container);

            tabs.RaiseActiveEditorChanged(editor);
            Assert.True(export.IsEnabled);
            var file = Path.Combine(app.Directory, "Sales.png");
            string initialName = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, args) =>
                {
                    var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Text == "Export to image" && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    // The file name box holds the name the provider gave (the domain model's module); without it the dialog is cancelled.
                    var name = Descendants(dialog).OfType<System.Windows.Forms.ComboBox>().FirstOrDefault(c => c.Text == "Sales");
                    if (name == null)
                    {
                        dialog.Close();
                        return;
                    }
                    initialName = name.Text;
                    name.Text = file;
                    Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(b => b.Text.Replace("&", "") == "Save").PerformClick();
                };
                timer.Start();
                export.Command.Execute();
            }

            Assert.Equal("Sales", initialName);
            using var image = System.Drawing.Image.FromFile(file);
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, image.RawFormat.Guid);
            Assert.Equal(new System.Drawing.Size(40, 30), image.Size);

            tabs.RaiseActiveEditorChanged(null);
            Assert.False(export.IsEnabled);
        }

        // Help > Support Tools (076's SupportToolsMenuItemsProvider): its tools, and a log level chosen as the main menu's check
        // command does it (MainMenu.CreateCheckMenuItem: the command's Checked and Tag bound to the item's) is the log manager's.
        [Fact]
        public void TheHelpMenuListsTheSupportToolsAndTheLogLevelItemChangesTheLogLevel()
        {
            var container = TestApps.CreateContainer();
            var provider = (Core.View.Menus.IMenuItemsProvider)container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.SupportToolsMenuItemsProvider"));
            var supportTools = Assert.Single(provider.GetMenuItems());
            Assert.Equal("Help", supportTools.MenuId);
            Assert.Equal("&Support Tools", supportTools.Text);
            var tools = supportTools.MenuItems.Cast<Controls.Menus.IMenuItemViewModel>().Where(i => !(i is Controls.Menus.SeparatorMenuItemViewModel)).ToList();
            Assert.Equal(new[] { "L&og Level", "Performance &Logging", "&Profiling", "Enable &Simple Progress Dialog", "Collect Support &Information…", "Contact &Support" },
                tools.Select(i => i.Text));

            var logManager = container.Resolve<Utility.Logging.ILogManager>();
            var before = logManager.CurrentLogLevel;
            var levels = tools[0].MenuItems.Cast<Controls.Menus.CheckMenuItemViewModel>().ToList();
            Assert.Equal(new[] { "Trace", "Debug", "Info", "Warn", "Error", "Fatal" }, levels.Select(i => i.Text));
            Assert.Equal(new[] { before }, levels.Where(i => i.IsChecked).Select(i => (Utility.Logging.LogLevel)i.Tag).ToArray());
            var chosen = before == Utility.Logging.LogLevel.Debug ? Utility.Logging.LogLevel.Error : Utility.Logging.LogLevel.Debug;
            var item = levels.Single(i => (Utility.Logging.LogLevel)i.Tag == chosen);
            try
            {
                item.CheckAction(new Eto.Forms.CheckCommand { Checked = true, Tag = item.Tag }, System.EventArgs.Empty);

                Assert.Equal(chosen, logManager.CurrentLogLevel);
                Assert.Equal(new[] { item }, levels.Where(i => i.IsChecked));
            }
            finally
            {
                logManager.ChangeLogLevel(before);
            }

            // Performance Logging's results (076's PerformanceLogFileManager) read the log, whose lines before the
            // first session (as every log begins) belong to no session: the session after them is read.
            var log = Path.GetTempFileName();
            File.WriteAllLines(log, new[] { "2026-01-05 10:00:00.0000 INFO Zenranix.Modeler.Program Opening the app",
                "2026-01-05 10:00:01.0000 INFO Zenranix.Modeler.Core.View.Profiling.PerformanceSessionDialog [PERF:1] [S] Session 1",
                "2026-01-05 10:00:02.0000 INFO Zenranix.Modeler.Utility.Profiling.PerformanceLogger [PERF:1] [M] [1] [0] [] [Open] [12]" });
            var data = System.Activator.CreateInstance(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Profiling.PerformanceLogFileData"), log, "");
            var manager = typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Profiling.IPerformanceLogFileManager");
            manager.GetMethod("ReadLogFile").Invoke(container.Resolve(manager), new[] { data });
            File.Delete(log);
            var session = Assert.Single((System.Collections.IEnumerable)data.GetType().GetProperty("Sessions").GetValue(data));
            Assert.Equal("Session 1", session.GetType().GetProperty("SessionName").GetValue(session));
            Assert.Single((System.Collections.IEnumerable)session.GetType().GetProperty("Measurements").GetValue(session));
        }

        // Help > About (015's AboutMenuItemsProvider, marked SpecialMenuItem.About) is the item of the main menu's About
        // slot (015's MainMenu as its factory builds it over the main menu's view model: under Mono the start's own menu stops in
        // the View menu, asked before it, see StartTests). Running it shows the About window (015's InfoWindowProvider.ShowModal)
        // over an AboutWindowViewModel: the IDE's version, the website and Credits links. The window is a TransparentDialog, whose
        // handler the start takes from 010 (a WPF window, which does not load under Mono): in a domain of the test's own, a plain
        // dialog in its place takes what it is shown.
        [Fact]
        public void TheMainMenusAboutItemShowsTheAboutWindowWithTheIdesVersionAndItsLinks()
        {
            var failure = DeploymentTests.RunWithAppSettings(ShowTheAboutWindow);
            Assert.True(failure == null, failure);
        }

        private static void ShowTheAboutWindow()
        {
            try
            {
                var container = TestApps.CreateContainer();
                Eto.Platform.Instance.Add<Controls.Dialogs.TransparentDialog.ITransparentDialogHandler>(() => new ShownInfoWindow());
                var provider = (Core.View.Menus.IMenuItemsProvider)container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.InfoWindow.AboutMenuItemsProvider"));
                container.Resolve<Core.View.Menus.IMainMenuViewModel>().RegisterMenuItemViewModels(provider.GetMenuItems());
                var about = Assert.IsAssignableFrom<Eto.Forms.ButtonMenuItem>(container.Resolve<Controls.Menus.IAppMenuFactory>().Create(false).AboutItem);
                Assert.Equal("&About", about.Text);

                about.PerformClick();

                var version = container.Resolve<Utility.IModelerVersionProvider>().GetDisplayVersionWithBuildNumber();
                Assert.Equal("AboutWindowViewModel", ShownInfoWindow.ViewModel.GetType().Name);
                Assert.Equal(version, ShownInfoWindow.ViewModel.Version);
                Assert.Equal(new[] { "www.zenranix.com", "Credits" }, ShownInfoWindow.ViewModel.Links.Select(link => link.Key));
                Assert.Contains("Version " + version, ShownInfoWindow.Texts);
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // The session start (073's ApplicationEventManager with 076's SessionStartEventCreator): the event goes to the
        // analytics listeners, the local analytics log among them, and the flush hands it to the Pinpoint sender (032,
        // over stubs/AWSSDK.Pinpoint, which sends nothing). The DPA listener (066) needs the Pro service's
        // address: the run's stand-in (TestApps.ProService). The DPA listener's send asks it for the
        // analytics settings, which it answers (usage sending off): the send ends there, with no failure to retry.
        [Fact]
        public void TheSessionStartEventIsCreatedAndHandedToTheAnalyticsListeners()
        {
            var asked = TestApps.ProServiceRequests.Count;
            var failure = DeploymentTests.RunWithAppSettings(StartASession, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
            Assert.Contains(TestApps.ProServiceRequests.Skip(asked), request => request.StartsWith("GET /v1/analytics/settings?"));
        }

        private static void StartASession()
        {
            var log = new NLog.Targets.MemoryTarget("analytics") { Layout = "${message}" };
            var configuration = NLog.LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();
            try
            {
                var container = TestApps.CreateContainer();
                configuration.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, log, "*LocalLogAnalyticsEventListener");
                NLog.LogManager.Configuration = configuration;
                var manager = container.Resolve<Analytics.ApplicationEvents.IApplicationEventManager>();
                manager.RegisterSessionStart();
                manager.FlushAsync().GetAwaiter().GetResult();

                // The local log writes the analytics event (its metadata and type) as the listeners got it.
                Assert.Single(log.Logs, line => line.Contains("\"EventType\":\"SESSION_START\""));
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                configuration.RemoveTarget(log.Name);
                NLog.LogManager.Configuration = configuration;
            }
        }

        // The DEV menu (076's DevMenuPlugin) takes the developer menu Core (076's DevCoreMenuItemsProvider) among its providers.
        [Fact]
        public void TheDevMenuHasTheCoreDeveloperItems()
        {
            var items = TestApps.CreateContainer().ResolveAll<Main.IDevMenuProvider>().SelectMany(p => p.CreateItems()).ToList();
            var core = Assert.Single(items.OfType<System.Windows.Forms.ToolStripMenuItem>(), i => i.Text == "Core");
            Assert.Contains(core.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>(), i => i.Text == "Manipulate Feature Flags…");
        }

        // The DEV menu's Merge Git Branch (012's VersionControlDevMenuProvider) on an app outside a version-control checkout does nothing.
        [Fact]
        public void TheDevMenusMergeGitBranchOnAnAppOutsideACheckoutDoesNothing()
        {
            using var app = TestApps.Create("Shop");
            var versionControl = app.Container.ResolveAll<Main.IDevMenuProvider>().SelectMany(p => p.CreateItems()).OfType<System.Windows.Forms.ToolStripMenuItem>().Single(i => i.Text == "Version Control");
            versionControl.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Text == "Merge Git Branch").PerformClick();
        }

        // A menu item that is enabled while an app is open (015's ProjectEnabledMenuItemViewModel, e.g. the View menu's Next
        // Error) is enabled when it is made while an app is open already.
        [Fact]
        public void AProjectEnabledMenuItemMadeWhileAnAppIsOpenIsEnabled()
        {
            using var app = TestApps.Create("Shop");
            var item = new Core.View.Menus.ProjectEnabledMenuItemViewModel(app.ProjectManager, Controls.Menus.TopLevelMenu.View, 17, "Next Error", () => { });
            Assert.True(item.IsEnabled);
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control) =>
            control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        // The stand-in platform's plain dialog as a TransparentDialog's handler: its showing keeps the view model and the texts of
        // the window it is given, and returns.
        private sealed class ShownInfoWindow : Eto.Wpf.Forms.PlainDialogHandler, Controls.Dialogs.TransparentDialog.ITransparentDialogHandler
        {
            internal static Core.View.InfoWindow.IInfoWindowViewModel ViewModel;
            internal static string[] Texts;
            public bool FocusOnShow { get; set; }
            public object GetNativeWindow(Eto.Forms.Window window) => null;
            public void InvokeOnIdle(System.Action action) => action();
            public void BeginInvokeOnIdle(System.Action action) => action();
            public void SetStartupLocation(System.IntPtr ownerHandle) { }
            public void SetMainMenu(Eto.Forms.MenuBar mainMenu) { }

            public override void ShowModal()
            {
                ViewModel = (Core.View.InfoWindow.IInfoWindowViewModel)Widget.DataContext;
                Texts = Widget.Children.OfType<Eto.Forms.TextControl>().Select(control => control.Text).ToArray();
            }
        }

        private sealed class DomainModelPicture : Core.View.TabbedEditors.TabbedEditor, ICreateImage
        {
            public DomainModelPicture(IDocument domainModel, Utility.DIContainer.IContainer container)
                : base(domainModel, container.Resolve<Core.IProjectManager>(), container.Resolve<Operations.IStorageUI>(), container.Resolve<IToolWindowManager>(),
                    container.Resolve<Sharing.Import.IClipboard>(), container.Resolve<Main.IModelerSettingsManager>())
            {
            }

            public override void RebuildContents()
            {
            }

            public System.Drawing.Image CreateImage()
            {
                var image = new System.Drawing.Bitmap(40, 30);
                using (var graphics = System.Drawing.Graphics.FromImage(image))
                    graphics.FillRectangle(System.Drawing.Brushes.SteelBlue, 5, 5, 30, 20);
                return image;
            }
        }
    }
}
