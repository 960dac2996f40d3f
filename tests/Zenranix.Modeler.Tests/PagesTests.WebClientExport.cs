/*
 * Builds a layout with a main placeholder and a page instantiated on it holding one action button,
 * then runs the modern form exporter for a Run deployment and reads the generated JavaScript under
 * the deployment's web folder. The page file must import the layout module's content, map the
 * layout's placeholder to the page's region, import the client's core ActionButton and render it.
 * The layout file maps its own placeholder, and index.js must begin with the startApp import.
 */
using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Export.Web;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The web client export writes the app's pages and layouts as the
    /// modules the runtime's web client reads, under the deployment's web folder.
    /// </summary>
    public partial class PagesTests
    {
        [Fact]
        public void TheWebClientExportWritesAPageAsAModuleThatFillsItsLayoutsPlaceholder()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var layout = new Layout(module, "Default");
            UndoManager.Do(layout, "placeholder", () => layout.Widget = new Placeholder(layout) { Name = Page.MAIN_PLACEHOLDER_NAME });
            module.AddDocument(layout, true, info: new SilentProgressInfo());
            // The empty Option means no template; the last callback fills the new page with the
            // button before the page is added to the module.
            var page = app.Container.Resolve<IPageInstantiator>().InstantiatePage(module, "Home", layout, new Option<Zenranix.Modeler.WebUI.Forms.PageTemplates.PageTemplateItem>(), "en_US",
                p => UndoManager.Do(p, "button", () => p.MainWidget = new ActionButton(p, "en_US", "Order")));
            module.AddDocument(page, true, info: new SilentProgressInfo());

            // Expected output paths are built under DeploymentDir, where the exporter is expected
            // to write into a web subfolder.
            var web = Path.Combine(app.Project.DeploymentDir, "web");

            // As the modern web deployment worker exports the forms in its GenerateFiles phase of a
            // full deployment.
            var result = app.Container.Resolve<IModernFormExporter>().ExportForms(app.Project, new SilentProgressInfo(),
                new DeploymentSettings { Mode = DeploymentMode.Run }, false);

            // The result is a tuple of counts: one page and one layout.
            Assert.Equal((1, 1), (result.pagesExported, result.layoutsExported));
            var pageFile = File.ReadAllText(Path.Combine(web, "pages", "Sales.Home.js"));
            // Files and imports use module-qualified document names, here Sales.Home and
            // Sales.Default.
            Assert.Contains("import { content as parentContent } from \"../layouts/Sales.Default.js\";", pageFile);
            // The page keys its region by the layout's qualified name plus the placeholder name,
            // while the layout file keys its own region by the bare placeholder name.
            Assert.Contains("\"Sales.Default.Main\": region$Main,", pageFile);
            // The page's button as the client's core widget of that name.
            Assert.Contains("import { ActionButton } from \"zenranix/widgets/web/ActionButton\";", pageFile);
            Assert.Contains("<$ActionButton key=", pageFile);
            Assert.Contains("\"Main\": region$Main,", File.ReadAllText(Path.Combine(web, "layouts", "Sales.Default.js")));
            Assert.StartsWith("import { startApp } from \"zenranix\";", File.ReadAllText(Path.Combine(web, "index.js")));
        }
    }
}
