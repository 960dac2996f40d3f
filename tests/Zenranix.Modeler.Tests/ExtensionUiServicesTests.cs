using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Api = Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The IDE's UI services for extensions (083 src/Services: selector, find results, docking windows) hand
    /// the extensions' requests on to the IDE's own selectors, usage finder and editors.
    /// </summary>
    public class ExtensionUiServicesTests
    {
        // The business event service editor (054), as its grids' buttons and dialogs run it (the view's Eto
        // grids have no handler here: its controller). Adding an event this app subscribes to makes the handler microflow
        // with the event's entity as its parameter; the publish dialog warns only while no microflow publishes the event;
        // its Find usages lists the event entity's usages in the find results; deleting an operation synchronises the app
        // with its files (a missing userlib folder is made again).
        [Fact]
        public void TheBusinessEventServiceEditorMakesTheHandlerCountsThePublishersFindsTheEntitysUsagesAndSynchronisesOnADelete()
        {
            // The view providers that the find results go through need the Pro service's address: the run's stand-in (TestApps.ProService).
            var failure = DeploymentTests.RunWithAppSettings(EditABusinessEventService, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void EditABusinessEventService()
        {
            try
            {
                StartSettingsTests.InitStyles();
                using var app = TestApps.Create(TestApps.Core, "Events", "Sales", "BusinessEvents");
                var modules = app.Project.GetModules(ModuleTypeFilter.Source).Cast<Module>().ToList();
                var businessEvents = modules.Single(m => m.Name == "BusinessEvents");
                var sales = modules.Single(m => m.Name == "Sales");
                var published = businessEvents.DomainModel.AddEntity("PublishedBusinessEvent");
                businessEvents.DomainModel.AddEntity("ConsumedBusinessEvent");
                var placeholder = ExtensionHostTests.AddPublishJavaAction(businessEvents, published, "PublishBusinessEvent_V2");
                var (_, apiService, controller) = ExtensionModelWriteTests.CreateABusinessEventService(app);
                var service = app.Project.GetDocuments<BusinessEvents.Model.BusinessEventService>().Single();

                // "Add event" (the dialog's new event), published and subscribed to by this app.
                var addEvent = controller("EventDefinitionControllerAdd");
                addEvent.GetType().GetMethod("FinishEventDefinition").Invoke(addEvent, new object[] { new Eto.Forms.Dialog(), true, true });
                var name = service.Definition.Channels.Single().Messages.Single().MessageName;
                var handler = sales.GetDocuments().OfType<Microflow>().Single();
                Assert.Equal("HandleBE_" + name, handler.Name);
                Assert.Equal("Sales.CBE_" + name, handler.GetAll<MicroflowParameter>().Single().Type.EntityId.ToString());

                // The editor of a service this app defines, as the explorer's editor makes it; its publish dialog.
                var editor = controller("ServiceDocumentOwnerController");
                var publish = ((Api.BusinessEvents.IBusinessEventService)apiService).GetOperationImplementations().Single(o => o.Operation == "publish");
                var findResults = FindResultsPane(app);
                // The publish dialog as the publish grid's edit opens it (modal; the extension's dialogs take the window style
                // "WindowDefaultStyle"): once shown, what it says, then a click on the button asked for, and Cancel.
                List<string> texts = null;
                var click = "";
                Eto.Style.Add<Eto.Forms.Dialog>("WindowDefaultStyle", dialog => dialog.Shown += (sender, args) =>
                {
                    if (dialog.Title != $"Publish '{name}'")
                        return;
                    texts = dialog.Children.OfType<Eto.Forms.Label>().Select(label => label.Text).ToList();
                    foreach (var button in new[] { click, "Cancel" }.Distinct())
                        dialog.Children.OfType<Eto.Forms.Button>().Single(b => b.Text == button).PerformClick();
                });
                List<string> PublishDialog(string button)
                {
                    click = button;
                    editor.GetType().GetMethod("EditPublishEvent").Invoke(editor, new object[] { new Eto.Forms.Panel(), publish });
                    return texts;
                }

                const string warning = "In order for other apps to receive this business event, at least one microflow should use this PublishedBusinessEvent entity to publish this business event.";
                Assert.Contains(warning, PublishDialog("Cancel"));
                var placeOrder = ExtensionHostTests.AddPublishingMicroflow(sales, "PlaceOrder", placeholder, (DomainModels.Entity)sales.DomainModel.Entities.Single(e => e.Name == "PBE_" + name));
                Assert.DoesNotContain(warning, PublishDialog("Find Usages..."));
                Assert.Contains("PBE_" + name, findResults.FoundResults.searchedForText);
                var usedIn = ((IEnumerable<object>)typeof(FindResultsViewModel).GetProperty("Results", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findResults))
                    .Select(result => (string)result.GetType().GetProperty("DocumentName").GetValue(result)).ToList();
                Assert.Contains(service.Name, usedIn);
                Assert.Contains(placeOrder.Name, usedIn);

                var userlib = Path.Combine(app.Directory, "userlib");
                if (Directory.Exists(userlib))
                    Directory.Delete(userlib, true);
                var subscribe = ((Api.BusinessEvents.IBusinessEventService)apiService).GetOperationImplementations().Single(o => o.Operation == "subscribe");
                editor.GetType().GetMethod("DeleteOperationImplementation").Invoke(editor, new object[] { subscribe });
                Assert.Equal("publish", service.OperationImplementations.Single().Operation);
                Assert.True(Directory.Exists(userlib));
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // The find results pane (the first), made as the dock's Init makes it but for its grid, whose only handler is WPF's:
        // its view model, registered as its tool window.
        private static FindResultsViewModel FindResultsPane(TestApps app)
        {
            var pane = app.Container.ResolveAll<ISearchProvider>().OfType<FindResultsToolWindowProvider>().First();
            var viewModel = new FindResultsViewModel(pane.CanBeLocked, app.Container.Resolve<Core.Gui.IDocumentManager>(), app.Container.Resolve<IDocumentTypeRegistry>(), app.Container.Resolve<IDocumentViewManager>(),
                app.Container.Resolve<IIconManager>(), app.Container.Resolve<Main.IModelerSettingsManager>(), app.Container.Resolve<Core.IProjectManager>());
            typeof(FindResultsToolWindowProvider).GetProperty(nameof(FindResultsToolWindowProvider.FindResultsViewModel)).SetValue(pane, viewModel);
            app.Container.Resolve<Core.View.MainWindow.IDockControlViewModel>().RegisterToolWindow(null, viewModel, pane.Id, pane.Title, pane.DefaultDockPosition, pane.DefaultSize, pane.DefaultIsVisible, pane.MinSize, pane.Order);
            return viewModel;
        }

        // The document selector offers the documents whose model class the API gives as the asked type: for IMicroflow
        // the microflows, not the nanoflows and rules (other microflow bases) nor other documents; the extension's filter
        // is asked about each of them. The selector's dialog (114's UIFrameworkDialog) has only a WPF handler: the
        // selection stops there.
        [Fact]
        public async System.Threading.Tasks.Task TheDocumentSelectorOffersTheDocumentsGivenAsTheAskedApiType()
        {
            using var app = TestApps.Create(TestApps.Core, "Pick", "Sales");
            var module = (Module)app.Project.GetModules(ModuleTypeFilter.Source).Single();
            foreach (var document in new INamedDocument[] { new Microflow(module, "PlaceOrder"), new Nanoflow(module, "ShowOrder"), new Rule(module, "IsValid"), new Enumeration(module, "Status") })
                module.AddDocument(document, save: true, info: new SilentProgressInfo());
            var apiModule = (Api.Projects.IModule)new ExtensionModel(app.Project).Wrap(module, typeof(Api.Projects.IModule));
            var asked = new List<string>();
            var options = new DocumentSelectorDialogOptions<Api.Microflows.IMicroflow>(apiModule) { Filter = microflow => { asked.Add(microflow.Name); return true; } };

            var stop = await Assert.ThrowsAsync<InvalidOperationException>(() => app.Container.Resolve<ISelectorDialogService>().SelectDocumentAsync(options));

            Assert.Contains("UIFrameworkDialog' could not be found in this platform", stop.Message);
            Assert.Equal(new[] { "PlaceOrder" }, asked);
        }

        // TryOpenEditor opens the document's editor as the app explorer does, with the element it is handed selected in it;
        // a module is no document and has no editor. The editor's tab host has only a WPF handler: here it is the test's,
        // which keeps the editor it is handed (DocumentEditorsTests').
        [Fact]
        public void TryOpenEditorOpensTheDocumentsEditorWithTheElementSelected()
        {
            // The view providers the document view manager goes through need the Pro service's address: the run's stand-in (TestApps.ProService).
            var failure = DeploymentTests.RunWithAppSettings(OpenTheEditorOfAMicroflow, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void OpenTheEditorOfAMicroflow()
        {
            try
            {
                StartSettingsTests.InitStyles();
                using var app = TestApps.Create(TestApps.Core, "Open", "Sales");
                Eto.Platform.Instance.Add<TabbedEditorHost.ITabbedEditorHostHandler>(() => new DocumentEditorsTests.EditorHost());
                var module = (Module)app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var microflow = new Microflow(module, "PlaceOrder");
                microflow.Init();
                module.AddDocument(microflow, save: true, info: new SilentProgressInfo());
                var end = microflow.GetAll<EndEvent>().Single();
                var model = new ExtensionModel(app.Project);
                var service = app.Container.Resolve<IDockingWindowService>();

                try
                {
                    Assert.True(service.TryOpenEditor((Api.Projects.IDocument)model.Wrap(microflow, typeof(Api.Projects.IDocument)), (Api.IElement)model.Wrap(end, typeof(Api.IElement))));
                    var host = ((Eto.Forms.Container)app.Container.Resolve<Core.Gui.ITabbedEditorManager>().GetEditor(microflow)).Children.OfType<TabbedEditorHost>().First();
                    var editor = (TabbedEditorControl)((DocumentEditorsTests.EditorHost)host.Handler).Editor;
                    Assert.Same(end, editor.Selection.GetSingle());
                    Assert.False(service.TryOpenEditor((Api.Projects.IModule)model.Wrap(module, typeof(Api.Projects.IModule))));
                }
                finally
                {
                    DocumentEditorsTests.CloseEditors(app);
                }
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
