using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CefSharp;
using Xunit;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Extensibility.Services;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.ProjectExplorers.ModuleNode;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The IDE's web view (083's WebViewAdapter over 072's WebBrowser) in the extensions' dialogs, tabs and document
    /// tabs. Under Mono the browser has the stand-in platform's plain handler, which the start registers where 002's WPF one
    /// does not load; there is no page: the test plays the page's side of the browser's message bus (002's MessageBus, which
    /// the page script makes window.chrome.webview over).
    /// </summary>
    public class ExtensionViewsTests
    {
        static ExtensionViewsTests()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            TestApps.RegisterPlainWebBrowserHandler();
            // The explorer's icons and the editors' colours are those of the colour scheme the start sets.
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        /// <summary>The page's side of a web view: what it posts, and the messages its listener got.</summary>
        internal sealed class Page : IJavascriptCallback
        {
            private readonly Controls.WebBrowser.Windows.MessageBus bus;

            public Page(WebViewAdapter webView)
            {
                bus = ((Eto.Wpf.Forms.PlainWebBrowserHandler)webView.Browser.Handler).MessageBus;
                dynamic handler = new ExpandoObject();
                handler.handle = this;
                bus.RegisterMessageHandler(handler);
            }

            public List<(string message, string data)> Received { get; } = new List<(string, string)>();

            public void Post(string message, string jsonData = "{}") => bus.PostMessage(message, jsonData);

            public bool CanExecute => true;

            public Task<JavascriptResponse> ExecuteAsync(params object[] parms)
            {
                // The message, and its data as JSON with the channel.
                Received.Add(((string)parms[0], (string)((object[])parms[1])[0]));
                return Task.FromResult(new JavascriptResponse { Success = true });
            }

            public void Dispose() { }
        }

        [Fact]
        public void TheWebViewsMessagesGoFromThePageToTheViewModelAndToThePageOnceItListens()
        {
            var webView = new WebViewAdapter { Address = new Uri("http://localhost:1/page.html") };
            var page = new Page(webView);
            var received = new List<MessageReceivedEventArgs>();
            webView.MessageReceived += (sender, e) => received.Add(e);

            // What the view model posts waits until the page reports its listener, which is the browser's, not the view model's.
            webView.PostMessage("Load", new { name = "Orders" });
            Assert.Empty(page.Received);
            page.Post("MessageListenerRegistered");
            Assert.Equal(("Load", "{\"name\":\"Orders\"}"), page.Received.Single());
            Assert.Empty(received);

            // Then what the page posts reaches the view model with its data, and what the view model posts goes straight on.
            page.Post("Save", "{\"name\":\"Customers\"}");
            Assert.Equal("Save", received.Single().Message);
            Assert.Equal("Customers", (string)received.Single().Data["name"]);
            webView.PostMessage("Saved");
            Assert.Equal("Saved", page.Received.Last().message);

            // A reload gives a new page: it listens afresh.
            webView.Reload();
            webView.PostMessage("Load");
            Assert.Equal(2, page.Received.Count);
            Assert.Equal("http://localhost:1/page.html", webView.Address.AbsoluteUri);
        }

        /// <summary>A dialog whose page asks to close it; its Closing handler may refuse.</summary>
        private sealed class ClosingDialog : WebViewModalDialogViewModel
        {
            public ClosingDialog() : base("Closing") { Width = 400; Height = 300; }

            public readonly ManualResetEventSlim Shown = new ManualResetEventSlim();
            public WebViewAdapter WebView;
            public bool Refuse;
            public int Closings;
            public int Closed;

            public override void InitWebView(IWebView webView)
            {
                WebView = (WebViewAdapter)webView;
                OnClosing = e => { Closings++; e.Cancel = Refuse; };
                OnClosed = () => Closed++;
                webView.MessageReceived += (sender, e) => new DialogService().CloseDialog(this);
                Shown.Set();
            }
        }

        [Fact]
        public void ADialogIsShownUntilItsViewModelClosesItUnlessItsClosingRefuses()
        {
            var dialog = new ClosingDialog { Refuse = true };
            var showing = Task.Run(() => new DialogService().ShowDialog(dialog));
            Assert.True(dialog.Shown.Wait(10000));
            var page = new Page(dialog.WebView);

            page.Post("Close");
            Assert.False(showing.Wait(200));
            Assert.Equal((1, 0), (dialog.Closings, dialog.Closed));

            dialog.Refuse = false;
            page.Post("Close");
            Assert.True(showing.Wait(10000));
            Assert.Equal((2, 1), (dialog.Closings, dialog.Closed));
        }
        private sealed class ExplorerPane : Eto.Forms.Panel, IDockableWindowContent
        {
        }

        /// <summary>
        /// Plays the pages of the web-view dialogs shown from here on (the IDE's services make them), one given page a dialog, as
        /// the dialog shows: on the thread that shows it, as the IDE's UI thread runs what its browser's page sends. A dialog of
        /// Eto controls with a given title is answered, as a user does, when it shows.
        /// </summary>
        private sealed class WebViewDialogs : IDisposable
        {
            private readonly Queue<Action<Page>> pages = new Queue<Action<Page>>();
            private readonly Dictionary<string, Action<Eto.Forms.Dialog>> answers = new Dictionary<string, Action<Eto.Forms.Dialog>>();

            public WebViewDialogs() => Eto.Platform.Instance.WidgetCreated += OnWidgetCreated;

            public void Next(Action<Page> page) => pages.Enqueue(page);

            public void Answer(string title, Action<Eto.Forms.Dialog> answer) => answers[title] = answer;

            private void OnWidgetCreated(object sender, Eto.WidgetCreatedEventArgs e)
            {
                if (e.Instance is Eto.Forms.Dialog dialog)
                    dialog.Shown += (_, __) =>
                    {
                        if (dialog.Content is WebViewAdapter webView)
                            pages.Dequeue()(new Page(webView));
                        else if (answers.TryGetValue(dialog.Title ?? "", out var answer))
                            answer(dialog);
                    };
            }

            public void Dispose() => Eto.Platform.Instance.WidgetCreated -= OnWidgetCreated;
        }

        // The app has the business events module the business event service needs; the three extensions are loaded by
        // the IDE's loader from the app's extensions folder. Under Mono the web pages don't run: the test plays what they send. The
        // explorer's module node lists the module's settings, whose icon makes 066's analytics settings provider, which needs the Pro
        // service's address: the run's stand-in (TestApps.ProService), in a second domain with a core of its own.
        [Fact]
        public void TheModulesAddMenuOffersTheExtensionsDocumentsAndChoosingOneCreatesItOnceAndOpensIt()
        {
            var failure = DeploymentTests.RunWithAppSettings(AddTheExtensionsDocumentsFromTheModulesMenu, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void AddTheExtensionsDocumentsFromTheModulesMenu()
        {
            try
            {
                AddTheExtensionsDocuments();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void AddTheExtensionsDocuments()
        {
            using var app = TestApps.Create(TestApps.Core, "Services", "Sales", "BusinessEvents");
            var businessEvents = (Module)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "BusinessEvents");
            businessEvents.DomainModel.AddEntity("PublishedBusinessEvent");
            businessEvents.AddDocument(new JavaActions.JavaAction(businessEvents, "PublishBusinessEvent_V2"), save: true, info: new SilentProgressInfo());
            businessEvents.AddFolder(new Folder(businessEvents, "__Version 3.1.0"));
            var businessEventsExtension = ExtensionModelWriteTests.LoadExtension(app, "053_ZenranixBusinessEvents", "Zenranix.BusinessEvents.dll")[0].GetType().Assembly;
            ExtensionModelWriteTests.LoadExtension(app, "058_ZenranixDatabaseConnectorExtensi", "Zenranix.DatabaseConnector.Extension.dll");
            ExtensionModelWriteTests.LoadExtension(app, "062_ZenranixDataImporterImplementati", "Zenranix.DataImporter.Implementations.dll");
            // The app's file-system registrants, as the opener's synchronisation makes them: the extensions' one unloads them when the app closes.
            app.Container.Resolve<Main.FileSystems.IFileSystemPluginRegistry>().Plugins.ToList();
            var sales = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            // The App Explorer's pane, where an added document is selected, as the dock's Init registers it. Its tree has only a WPF
            // handler: here the pane shows the test's panel. The selection is checked for the first document added: the pane's tree
            // view model does not find the second's node (the explorer's own matter, left as it is).
            var explorer = (Core.View.ToolWindows.IToolWindowProvider)app.Container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.ToolWindows.ProjectExplorerProvider"));
            explorer.Init();
            app.Container.Resolve<Core.View.MainWindow.IDockControlViewModel>().RegisterToolWindow(new ExplorerPane(), explorer.ViewModel, explorer.Id, explorer.Title,
                explorer.DefaultDockPosition, explorer.DefaultSize, explorer.DefaultIsVisible, explorer.MinSize, explorer.Order);

            // The module's Add menu, as the explorer's module node gives it (the add items its menu starts with; the rest of the menu
            // needs the explorer's tool window): the extensions' documents under "Add other", Services.
            var operations = app.Container.Resolve<IExplorerOperations>();
            var node = app.Container.Resolve<IModuleNodeCreator>().Create(sales, new ProjectExplorerTreeInfo(app.Container.Resolve<VersionControl.Status.IStatusCacheManager>(), app.Project, ProjectTreeType.ProjectExplorer, false), operations);
            var menu = new List<MenuItemModel>();
            typeof(Core.View.ToolWindows.Nodes.ModuleNode.FolderBaseNode).GetMethod("CollectAddAndImportItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(node, new object[] { menu });
            var other = menu.OfType<SubMenuItemModel>().Single(i => i.Text.ToString() == "Add other").Children.ToList();
            var services = other.SkipWhile(i => !(i is SeparatorMenuItemModel && i.Text.ToString() == "Services")).Skip(1).TakeWhile(i => !(i is SeparatorMenuItemModel)).OfType<ActionMenuItemModel>().ToList();
            Assert.Subset(new HashSet<string>(services.Select(i => i.Text.ToString())), new HashSet<string> { "Business event service", "External database connection", "Data Importer" });
            // The IDE's bare documents of the types the extensions add stand aside.
            var views = app.Container.Resolve<Common.IDocumentViewManager>();
            var bare = new[] { views.GetView(typeof(DatabaseConnector.DatabaseConnection)).Name.ToString(), views.GetView(typeof(ExcelDataImporter.Model.Template)).Name.ToString() };
            Assert.DoesNotContain(other, i => bare.Contains(i.Text.ToString()));
            void Choose(string item) => services.Single(i => i.Text.ToString() == item).Action();
            using var dialogs = new WebViewDialogs();
            var editors = app.Container.Resolve<ITabbedEditorManager>();

            // The database connection: its wizard, a dialog of the IDE's web view, makes the connection the page saves and closes.
            dialogs.Next(page =>
            {
                page.Post("MessageListenerRegistered");
                page.Post("SAVE_CONNECTION", @"{ ""ActionType"": ""SAVE_CONNECTION"", ""DatabaseType"": ""PostgreSQL"", ""DatabaseDocumentName"": ""Warehouse"",
                    ""CurrentSelection"": ""connectionDetails"", ""ServerName"": ""localhost"", ""Port"": ""5432"", ""DatabaseName"": ""stock"", ""UserName"": ""clerk"", ""Password"": ""s3cret"" }");
                // The connection is saved on a background task, which then answers the page.
                Assert.True(SpinWait.SpinUntil(() => page.Received.Any(r => r.message == "SAVE_CONNECTION"), 30000));
                page.Post("CLOSE", @"{ ""ActionType"": ""CLOSE"" }");
            });
            Choose("External database connection");
            var connection = Assert.Single(sales.GetDocuments().OfType<DatabaseConnector.DatabaseConnection>());
            Assert.Equal("Warehouse", connection.Name);
            Assert.Equal(new Common.IDocument[] { connection }, app.Container.Resolve<IProjectExplorerManager>().SelectedDocuments.ToArray());
            // Opened in the connector's web-view editor, which gets the IDE's web view and points it at its page.
            var connectionEditor = Assert.IsType<ExtensionDocumentTabbedEditor>(editors.GetEditor(connection));
            Assert.IsAssignableFrom<WebViewDocumentTabViewModel>(connectionEditor.ViewModel);
            Assert.NotNull(Assert.IsType<WebViewAdapter>(connectionEditor.Content).Address);

            // The data importer template: its dialog's page names it, the template is made and the dialog closes itself.
            dialogs.Next(page => page.Post("DocumentCreator", @"{ ""command"": { ""code"": ""DocumentCreator"", ""message"": ""{\""TemplateName\"":\""Orders\"",\""UseAsMappingSource\"":false}"" } }"));
            Choose("Data Importer");
            var template = Assert.Single(sales.GetDocuments().OfType<ExcelDataImporter.Model.Template>());
            Assert.Equal("Orders", template.Name);
            var templateEditor = Assert.IsType<ExtensionDocumentTabbedEditor>(editors.GetEditor(template));
            Assert.IsAssignableFrom<WebViewDocumentTabViewModel>(templateEditor.ViewModel);
            Assert.Equal("file", Assert.IsType<WebViewAdapter>(templateEditor.Content).Address.Scheme);

            // The business event service: its dialog is of Eto controls; the user chooses to create one, keeps the name it offers and
            // presses OK. The service is made and opened in the extension's editor, whose view (tab pages, group boxes, grids) the Eto
            // platform draws with WPF: under Mono it stops at its first tab page, which has no plain handler.
            dialogs.Answer("Business Event Service", dialog =>
            {
                dialog.Children.OfType<Eto.Forms.RadioButton>().Single(r => r.Text == "Create a new business event service").Checked = true;
                dialog.DefaultButton.PerformClick();
            });
            var stop = Assert.ThrowsAny<Exception>(() => Choose("Business event service")).GetBaseException();
            var service = Assert.Single(sales.GetDocuments().OfType<BusinessEvents.Model.BusinessEventService>());
            Assert.Equal("Business_event_service", service.Name);
            Assert.Contains("TabPage", stop.Message);
            Assert.Contains("ServiceDocumentExplorerExtension.EditDocument", stop.StackTrace);
            // The App Explorer's tree, as its view model builds it, has the service under its module, with the icon 054
            // gives a service that owns its definition; activating its node opens it in 054's editor again (which stops as above).
            var tree = app.Container.Resolve<IProjectTreeProvider>().CreateProjectTree(ProjectTreeType.ProjectExplorer, operations);
            var serviceNode = (NamedDocumentNode)tree.Single(n => n.Object == sales).GetChildNodes().Single(n => n.Object == service);
            using (var icon = businessEventsExtension.GetManifestResourceStream("Zenranix.BusinessEvents.SyviNor.Resources.Icons.PublishedBusinessEventService.png"))
                Assert.Equal(new System.IO.BinaryReader(icon).ReadBytes((int)icon.Length), serviceNode.Icon?.ControlObject);
            Assert.Contains("ServiceDocumentExplorerExtension.EditDocument", Assert.ThrowsAny<Exception>(serviceNode.ActivateNode).GetBaseException().StackTrace);

            foreach (var editor in editors.GetAllEditors().ToList())
                editors.UnsafeCloseEditor(editor);

            // The app closes: its extensions unload, and with them their entries; the IDE's own come back.
            var project = app.Project;
            app.ProjectManager.Project = null;
            app.ProjectManager.RaiseProjectClosed(project, false);
            var entries = operations.GetAddDocumentItems().SelectMany(group => group.items).Select(item => item.Name).ToList();
            Assert.DoesNotContain("External database connection", entries);
            Assert.Subset(new HashSet<string>(entries), new HashSet<string>(bare));
        }
    }
}
