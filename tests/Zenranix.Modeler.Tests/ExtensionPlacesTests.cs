using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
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
    /// The IDE's own extensions (096 Marketplace, 109 start from spreadsheet, which the build lays out beside the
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

        // After the start both are loaded, as IDE-level extensions; an app that opens is their CurrentApp, and when it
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
            _ = container.Resolve<IFileSystemPluginRegistry>().Plugins.ToList();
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

        // The Marketplace's View menu item and top-bar button are in the IDE's menu and
        // top bar; the item shows its pane, whose view model gets the IDE's web view and (no user signed in) shows its sign-in
        // page; a package chosen there opens its details in a tab of the dock, which (no user) says the Marketplace is
        // unavailable; the pane closed closes the tab. The button shows the pane again, on its sign-in page.
        // Signed in through the sign-in stand-in, the open pane follows (the IDE raises UserSignedIn to the extensions): the
        // Marketplace (its stand-in, which checks the user's token with the sign-in stand-in's key) answers, and the pane reaches
        // its index page and posts initMarketplace (a sign-out, raised the same way, is not run: the button made the dock's view
        // model and, through its deployment manager's commit worker, 001's SvnConnector, whose sign-out handler loads SharpSvn,
        // which aborts Mono). With an app open, a package chosen on the page (its id from the
        // Marketplace's home, which lists what it holds) opens the tab on the Marketplace's page of it; that page's Install
        // imports the add-on module into the open app with its Marketplace ids. There is no page under Mono: the test plays the
        // page's side of the web view (ExtensionViewsTests.Page).
        [Fact]
        public void TheMarketplacesOpenPaneFollowsTheSignInReachesTheMarketplaceAndItsDetailsTabInstallsAPackage()
        {
            var folder = Path.Combine(Path.GetDirectoryName(typeof(ExtensionPlacesTests).Assembly.Location), "Marketplace");
            using var signIn = new SignInServer.SignInServer($"http://localhost:{TestApps.FreeLocalPort()}/");
            using var marketplace = new MarketplaceServer.MarketplaceServer($"http://localhost:{TestApps.FreeLocalPort()}/", folder, signIn.Address);
            var failure = DeploymentTests.RunWithAppSettings(InSecondDomain(nameof(UseTheMarketplaceFromTheMenuAndTheTopBar)), ("MxId3", signIn.Address),
                ("MarketplaceUrlP", marketplace.Address.TrimEnd('/')), ("AppStorePackagesP", marketplace.Address + "v2/"));
            Assert.True(failure == null, failure);
        }

        private static void UseTheMarketplaceFromTheMenuAndTheTopBar()
        {
            // Read first: read later in this domain, the test's ConfigurationManager gave no settings (not followed further).
            var marketplaceUrl = System.Configuration.ConfigurationManager.AppSettings["MarketplaceUrlP"];
            var container = TestApps.Core;
            TestApps.RegisterPlainWebBrowserHandler();
            Program.LoadIdeLevelExtensions(container);
            // The items the host registered; the window's menu Init, which takes them again after its providers' items, stops
            // under Mono in the View menu's providers (012's StoriesControl has only 047's WPF handler, see StartTests).

            var item = Assert.Single(container.Resolve<IMainMenuViewModel>().MenuItems, i => i.MenuId == "View" && i.Text == "&Marketplace");
            var button = Assert.Single(container.Resolve<IMxDockViewModel>().ButtonViewModels, b => b.ToolTip == "Marketplace" && b.IsVisible && b.Icon != null);
            var dock = container.Resolve<IDockControlViewModel>();
            var pane = dock.GetToolWindow("Marketplace");
            Assert.False(pane.IsVisible);

            item.Command.Execute();
            Assert.True(pane.IsVisible);
            WebViewAdapter PaneView() => Assert.IsType<WebViewAdapter>(((Eto.Forms.Panel)pane.Content).Content);
            Assert.Equal("/login", PaneView().Address.AbsolutePath);
            new ExtensionViewsTests.Page(PaneView()).Post("OpenDetails", "{\"packageUuid\":\"4f1c\"}");
            var unavailable = Assert.Single(dock.DocumentWindowViewModels.OfType<ExtensionTabViewModel>());
            Assert.Equal("/unavailable", ((WebViewAdapter)unavailable.Content).Address.AbsolutePath);
            pane.IsVisible = false;
            Assert.Empty(dock.DocumentWindowViewModels.OfType<ExtensionTabViewModel>());

            button.Command.Execute(null);
            Assert.True(pane.IsVisible);
            Assert.Equal("/login", PaneView().Address.AbsolutePath);
            var projectManager = container.Resolve<Core.IProjectManager>();
            try
            {
                SignInTests.SignIn(container, "ann@example.com");
                Assert.Equal("/index", PaneView().Address.AbsolutePath);
                var page = new ExtensionViewsTests.Page(PaneView());
                page.Post("MessageListenerRegistered");
                Assert.Contains("\"username\":\"ann@example.com\"", Assert.Single(page.Received, m => m.message == "initMarketplace").data);

                UntilWpf(() => TestApps.Create(container, "Shop"));
                var token = new NetworkCredential("", container.Resolve<UserManagement.ISignInManager>().RetrieveAccessTokenAsync().GetAwaiter().GetResult().Value).Password;
                using var browser = new HttpClient();
                var home = browser.SendAsync(new HttpRequestMessage(HttpMethod.Get, marketplaceUrl) { Headers = { { "Authorization", "Bearer " + token } } }).Result.Content.ReadAsStringAsync().Result;
                var packageId = Regex.Match(home, "link/idecomponent/([^\"]*)\">Connectors/Maps<").Groups[1].Value;
                page.Post("OpenDetails", $"{{\"packageUuid\":\"{packageId}\"}}");
                var details = Assert.Single(dock.DocumentWindowViewModels.OfType<ExtensionTabViewModel>());
                Assert.True(details.IsActive);
                var detailsView = (WebViewAdapter)details.Content;
                Assert.Equal(marketplaceUrl + "/link/idecomponent/" + packageId, detailsView.Address.AbsoluteUri);

                var install = Regex.Match(browser.GetStringAsync(detailsView.Address).Result, "data-install=\"([^\"]*)\"").Groups[1].Value;
                using (StartTests.ClickWhenShown(form => form.Name == "DialogUtil", "OK"))
                    new ExtensionViewsTests.Page(detailsView).Post("InstallModule", WebUtility.HtmlDecode(install));
                var maps = Assert.Single(projectManager.Project.GetProtectedModules()).ImplementationModule.Value;
                Assert.Equal(("Maps", packageId, "1.2.0"), (maps.Name, maps.AppStoreGuid, maps.AppStoreVersion));
            }
            finally
            {
                // As ExtensionModelWriteTests: the dock's view model's sign-out and app-closing handlers don't run under Mono; the
                // tokens are cleared and the settings saved as a sign-out leaves them.
                container.Resolve<UserManagement.ITokenStore>().ClearCredentials();
                container.Resolve<Main.IModelerSettingsManager>().SaveSettings();
                if (projectManager.Project != null)
                    Directory.Delete(Path.GetDirectoryName(projectManager.Project.FilePath), true);
            }
        }

        // The Marketplace extension (the first commit's one that exports a menu, a top-bar button and a pane) loaded from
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
            _ = app.Container.Resolve<IFileSystemPluginRegistry>().Plugins.ToList();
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
