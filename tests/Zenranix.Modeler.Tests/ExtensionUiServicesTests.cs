using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.TabbedEditors;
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
    /// Issue 49: the IDE's UI services for extensions (083 src/Services: selector, find results, docking windows) hand
    /// the extensions' requests on to the IDE's own selectors, usage finder and editors.
    /// </summary>
    public class ExtensionUiServicesTests
    {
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
            // The view providers the document view manager goes through need the Pro service's address: a local one.
            var failure = DeploymentTests.RunWithAppSettings(OpenTheEditorOfAMicroflow, ("ProService", $"http://localhost:{TestApps.FreeLocalPort()}/"));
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
