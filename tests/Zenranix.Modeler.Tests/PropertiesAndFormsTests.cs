using System.ComponentModel;
using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The properties and forms of the last files that came in: the integration views' properties view, the app
    /// settings' configurations tab, the modern web client's deployment step and a report grid's properties form.
    /// </summary>
    public class PropertiesAndFormsTests
    {
        // An association's full dialog (015's AssociationForm) builds for a cross-module association whose child entity
        // is gone, with the delete rules of its parent side.
        [Fact]
        public void AnAssociationsDialogBuildsForACrossModuleAssociationWhoseChildEntityIsGone()
        {
            using var app = TestApps.Create("Shop", "Sales", "Stock");
            var sales = (DomainModels.DomainModel)app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales").DomainModel;
            var customer = sales.AddEntity("Customer");
            // Its child Stock.Item is not there.
            var association = new DomainModels.CrossAssociation(sales, "Customer_Item", System.Guid.NewGuid(), DomainModels.AssociationType.Reference, DomainModels.AssociationOwner.Default,
                new DomainModels.AssociationDeleteBehavior(null, DomainModels.DeletingBehavior.DeleteMeButKeepReferences, DomainModels.DeletingBehavior.DeleteMeButKeepReferences),
                customer, "", null, ExportLevel.Hidden, DomainModels.EntityIdentifier.FromString("Stock.Item"));
            sales.AddCrossAssociation(association);
            Assert.Null(association.ChildEntity);

            UIFramework.IGroup root = new UIFramework.GroupBoxSpec("Association");
            new Core.View.DomainModels.AssociationForm(association, false).CollectControls(root, null);
            Assert.Contains(root.Elements.OfType<UIFramework.GroupBoxSpec>(), box => box.Caption.OriginalValue == "On delete of 'Customer' object");
        }

        [Fact]
        public void TheIntegrationViewPluginRegistersTheConsumedWebServicesPropertiesView()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var service = new ImportedWebService(module, "OrdersWs");
            module.AddDocument(service, save: true, info: new SilentProgressInfo());

            // As the plugin manager starts the plugins.
            app.Container.ResolveAll<Zenranix.Modeler.Plugins.IPlugin>().Single(p => p.GetType().Name == "IntegrationViewPlugin").Init();
            var parameters = new ViewParameters();
            parameters.AddParameter("ConsumedWebService", service);
            var descriptor = (ICustomTypeDescriptor)ViewFactory.CreateView(ViewType.ConsumedWebServiceProperties, parameters);

            var name = descriptor.GetProperties().Cast<PropertyDescriptor>().Single(p => p.DisplayName == "Name");
            Assert.Equal("OrdersWs", name.GetValue(descriptor.GetPropertyOwner(name)));
        }

        [Fact]
        public void TheAppSettingsConfigurationsTabKeepsTheActiveConfigurationForTheUserAndClearsWhatItsDatabaseDoesNotUse()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var configurations = app.Project.Settings.ConfigurationSettings;
            var config = configurations.Configurations.First();
            UndoManager.Do(config, "database", () => { config.DatabaseType = DatabaseType.Hsqldb; config.DatabaseUrl = "localhost:9001"; });

            // The App Settings dialog with every registered part, as the project explorer opens it.
            var spec = (Zenranix.Modeler.Common.Editors.DefaultModalPropertiesSpec)System.Activator.CreateInstance(
                typeof(Program).Assembly.GetType("Zenranix.Modeler.Settings.ProjectSettingsProperties"),
                app.Project.Settings, app.Container.ResolveAll<IProjectSettingsUIPartProvider>());
            var committed = false;
            UndoManager.Do(config, "app settings", () => committed = spec.BeforeCommit());

            Assert.True(committed);
            Assert.Equal("", config.DatabaseUrl);
            Assert.Equal(config.ID.ToString(), app.Container.Resolve<IModelerSettingsManager>().Settings.GetActiveConfigurationID(app.Project.FilePath));
        }

        [Fact]
        public void TheModernWebClientsDeploymentStepWritesTheLoginFileOnAFullDeployment()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var webUISettings = app.Project.Settings.GetPart<WebUIProjectSettingsPart>();
            UndoManager.Do(webUISettings, "client", () => webUISettings.UseOptimizedClient = UseOptimizedClient.Yes);
            var web = Path.Combine(app.Project.DeploymentDir, "web");
            foreach (var folder in new[] { "pages", "layouts", "nanoflows" })
                Directory.CreateDirectory(Path.Combine(web, folder));

            var worker = app.Container.ResolveAll<IDeploymentWorker>().Single(w => w.GetType().Name == "ModernWebUIDeploymentWorker");
            worker.DoWork(DeploymentPhase.GenerateFiles, app.Project, new DeploymentSettings { Mode = DeploymentMode.Run }, new SilentProgressInfo());

            Assert.Contains("index.html", File.ReadAllText(Path.Combine(web, "login.html")));
            Assert.True(File.Exists(Path.Combine(web, "index.js")));
        }

        // A page whose main widget is a report grid, made by the page instantiator on a layout with the main placeholder.
        private static BasicReport AddReportPage(TestApps app)
        {
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var layout = new Zenranix.Modeler.WebUI.Forms.Documents.Layouts.Layout(module, "Default");
            UndoManager.Do(layout, "placeholder", () => layout.Widget = new Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls.Placeholder(layout) { Name = Page.MAIN_PLACEHOLDER_NAME });
            module.AddDocument(layout, true, info: new SilentProgressInfo());
            BasicReport report = null;
            var page = app.Container.Resolve<IPageInstantiator>().InstantiatePage(module, "SalesReport", layout, new Option<Zenranix.Modeler.WebUI.Forms.PageTemplates.PageTemplateItem>(), "en_US",
                p => UndoManager.Do(p, "report", () => p.MainWidget = report = new BasicReport(p, true)));
            module.AddDocument(page, true, info: new SilentProgressInfo());
            return report;
        }

        [Fact]
        public void AReportGridsPropertiesFormKeepsItsColumnWeightsOnOk()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var report = AddReportPage(app);
            // Two columns whose weights add up to the whole, as the form's column widths take them.
            UndoManager.Do(report, "columns", () =>
            {
                report.Columns.Add(new BasicReportColumn(report));
                report.Columns[0].Width = 60;
                report.Columns[1].Width = 40;
            });

            // The form the registry makes for a report grid ([Form(typeof(BasicReport))]), built as its GetForm does (015's
            // FormRegistry.Init itself stops: 13 document types, pages and layouts among them, have no form in the build).
            var form = System.Activator.CreateInstance(typeof(Program).Assembly.GetType("Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.BasicReportForm"), report);

            var accepted = false;
            UndoManager.Do(report, "report properties", () => accepted = ((Zenranix.Modeler.UIFramework.IFormSpec)form).OnOKPressed());
            Assert.True(accepted);
            Assert.Equal(new[] { 60, 40 }, report.Columns.Select(c => c.Width));
        }

        [Fact]
        public void HidingAReportGridsLastColumnGivesItsWidthToTheOthers()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var report = AddReportPage(app);
            UndoManager.Do(report, "columns", () =>
            {
                while (report.Columns.Count < 3)
                    report.Columns.Add(new BasicReportColumn(report));
                report.Columns[0].Width = 30;
                report.Columns[1].Width = 40;
                report.Columns[2].Width = 30;
            });

            // The column's Visible setter, as its properties form sets it; 42.9 and 57.1 truncate.
            UndoManager.Do(report, "hide column", () => report.Columns[2].Visible = false);

            Assert.Equal(new[] { 42, 58, 0 }, report.Columns.Select(c => c.Width));
            Assert.False(report.Columns[2].Visible);
        }
    }
}
