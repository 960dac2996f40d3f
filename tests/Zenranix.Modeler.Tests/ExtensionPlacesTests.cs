using System;
using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.UI;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Issue 50: the IDE's own extensions (096 Marketplace, 109 start from spreadsheet, which the build lays out beside the
    /// program) loaded by the start, and what the extensions add to the IDE's menu, top bar and dock. The start's load changes
    /// the core's menu, top bar and dock: its tests run in a second domain, with a core of their own.
    /// </summary>
    public class ExtensionPlacesTests
    {
        // As the start initialises the styles before the window: the dock's tool windows draw their badges with the colour scheme.
        static ExtensionPlacesTests()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        // Job 1: after the start both are loaded, as IDE-level extensions; an app that opens is their CurrentApp, and when it
        // closes (the extensions' file system syncer, which the opener's synchronize makes, unloads the app's extensions) they stay.
        [Fact]
        public void TheStartLoadsTheIdesOwnExtensionsAndTheyStayWhenAnAppCloses()
        {
            var failure = DeploymentTests.RunWithAppSettings(InSecondDomain(nameof(LoadTheIdesExtensionsThenOpenAndCloseAnApp)));
            Assert.True(failure == null, failure);
        }

        private static void LoadTheIdesExtensionsThenOpenAndCloseAnApp()
        {
            var container = TestApps.Core;
            _ = container.Resolve<IFileSysteevdaRenRegistry>().Plugins.ToList();
            Program.LoadIdeLevelExtensions(container);

            var loaded = IdeLevelExtensions(container);
            Assert.Contains(loaded, e => e.GetType().FullName == "Zenranix.Modeler.Marketplace.Web.SearchView.SearchTab");
            Assert.Contains(loaded, e => e.GetType().FullName == "Zenranix.Modeler.StartFromSpreadsheet.StartFromSpreadsheetExtension");
            var projectManager = container.Resolve<Core.IProjectManager>();
            UntilWpf(() => TestApps.Create(container, "Shop"));
            var project = projectManager.Project;
            try
            {
                Assert.All(loaded.OfType<UIExtensionBase>(), e => Assert.Equal("Shop", CurrentApp(e)?.Root.Name));
            }
            finally
            {
                projectManager.Project = null;
                UntilWpf(() => projectManager.RaiseProjectClosed(project, false));
                Directory.Delete(Path.GetDirectoryName(project.FilePath), true);
            }

            Assert.Equal(loaded, IdeLevelExtensions(container));
            Assert.All(loaded.OfType<UIExtensionBase>(), e => Assert.Null(CurrentApp(e)));
        }

        private static ExtensionBase[] IdeLevelExtensions(IContainer container) =>
            container.ResolveAll<IExtensionRegistry>().OfType<CSharpExtensionRegistry>().Single().GetLoadedExtensions()
                .Where(e => e.Key.ExtensionLifecycle == ExtensionLifecycle.IdeLevel).SelectMany(e => ((CSharpExtensionInfo)e.Value).Extensions).ToArray();

        private static StudioPro.ExtensionsAPI.Model.IModel CurrentApp(UIExtensionBase extension) =>
            (StudioPro.ExtensionsAPI.Model.IModel)typeof(UIExtensionBase).GetField("currentApp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(extension);

        // Under Mono an app's opening and closing stop in the top bar's view model, which the Marketplace's button made
        // (015 MxDockViewModel.OnProjectOpened/OnProjectClosed: WPF's CommandManager), after the handlers of the services
        // made before it: the extensions' loaders and syncer.
        private static void UntilWpf(Action step)
        {
            try
            {
                step();
            }
            catch (FileNotFoundException stop) when (stop.FileName.StartsWith("PresentationCore,"))
            {
            }
        }

        // Job 2: the Marketplace's View menu item and top-bar button are in the IDE's menu and top bar; the item shows its pane,
        // whose view model gets the IDE's web view and (no user signed in) shows its sign-in page; a search result chosen on the
        // page opens its details in a tab of the dock (the store can't be asked without a sign-in: the page says it is
        // unavailable). The pane closed closes the tab; the button shows the pane again. There is no page under Mono: the test
        // plays the page's side of the web view (ExtensionViewsTests.Page).
        [Fact]
        public void TheMarketplacesMenuItemAndButtonOpenItsPaneAndASearchResultsDetailsOpenInATab()
        {
            var failure = DeploymentTests.RunWithAppSettings(InSecondDomain(nameof(UseTheMarketplaceFromTheMenuAndTheTopBar)));
            Assert.True(failure == null, failure);
        }

        private static void UseTheMarketplaceFromTheMenuAndTheTopBar()
        {
            var container = TestApps.Core;
            typeof(Program).GetMethod("RegisterPlainWebBrowserHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Program.LoadIdeLevelExtensions(container);
            // As the start then initialises the window, which gathers its menu's items.
            container.Resolve<IMainMenuViewModel>().Init();

            var item = Assert.Single(container.Resolve<IMainMenuViewModel>().MenuItems, i => i.MenuId == "View" && i.Text == "&Marketplace");
            var button = Assert.Single(container.Resolve<IMxDockViewModel>().ButtonViewModels, b => b.ToolTip == "Marketplace" && b.IsVisible && b.Icon != null);
            var dock = container.Resolve<IDockControlViewModel>();
            var pane = dock.GetToolWindow("Marketplace");
            Assert.False(pane.IsVisible);

            item.Command.Execute();
            Assert.True(pane.IsVisible);
            var webView = Assert.IsType<WebViewAdapter>(((Eto.Forms.Panel)pane.Content).Content);
            Assert.Equal("/login", webView.Address.AbsolutePath);

            new ExtensionViewsTests.Page(webView).Post("OpenDetails", "{\"packageUuid\":\"4f1c\"}");
            var details = Assert.Single(dock.DocumentWindowViewModels.OfType<ExtensionTabViewModel>());
            Assert.True(details.IsActive);
            Assert.Equal("/unavailable", ((WebViewAdapter)details.Content).Address.AbsolutePath);

            pane.IsVisible = false;
            Assert.Empty(dock.DocumentWindowViewModels.OfType<ExtensionTabViewModel>());
            button.Command.Execute(null);
            Assert.True(pane.IsVisible);
            Assert.NotSame(webView, ((Eto.Forms.Panel)pane.Content).Content);
        }

        // Job 6: the Marketplace extension (the first commit's one that exports a menu, a top-bar button and a pane) loaded from
        // an app's folder: its View menu item, its button and its pane are in the IDE's menu, top bar and dock while the app is
        // open, and gone when it closes.
        [Fact]
        public void AnAppLevelExtensionsMenuItemButtonAndPaneGoWhenItsAppCloses()
        {
            using var app = TestApps.Create("Market");
            var extensionDirectory = Path.Combine(app.Directory, "extensions", "Marketplace");
            var laidOut = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "extensions", "Marketplace");
            foreach (var file in Directory.GetFiles(laidOut, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(extensionDirectory, file.Substring(laidOut.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            _ = app.Container.Resolve<IFileSysteevdaRenRegistry>().Plugins.ToList();
            Assert.Single(app.Container.Resolve<IAppLevelDevExtensionLoader>().LoadExtensions(app.Project, Path.Combine(app.Directory, "extensions"), LoadTrigger.ProjectOpened));

            var menu = app.Container.Resolve<IMainMenuViewModel>();
            var buttons = app.Container.Resolve<IMxDockViewModel>().ButtonViewModels;
            var dock = app.Container.Resolve<IDockControlViewModel>();
            Assert.Single(menu.MenuItems, i => i.MenuId == "View" && i.Text == "&Marketplace");
            Assert.Single(buttons, b => b.ToolTip == "Marketplace");
            Assert.Single(dock.ToolWindowViewModels, w => w.Id == "Marketplace");

            var project = app.Project;
            app.ProjectManager.Project = null;
            UntilWpf(() => app.ProjectManager.RaiseProjectClosed(project, false));

            Assert.DoesNotContain(menu.MenuItems, i => i.Text == "&Marketplace");
            Assert.DoesNotContain(buttons, b => b.ToolTip == "Marketplace");
            Assert.DoesNotContain(dock.ToolWindowViewModels, w => w.Id == "Marketplace");
        }

        // A test's steps in a second domain (CrossAppDomainDelegate): its failure is the domain's "failure".
        private static CrossAppDomainDelegate InSecondDomain(string method) => new Step(method).Run;

        [Serializable]
        private sealed class Step
        {
            private readonly string method;

            public Step(string method) => this.method = method;

            public void Run()
            {
                try
                {
                    typeof(ExtensionPlacesTests).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                }
                catch (Exception e)
                {
                    AppDomain.CurrentDomain.SetData("failure", e.ToString());
                }
            }
        }
    }
}
