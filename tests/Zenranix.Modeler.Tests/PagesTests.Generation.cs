/*
 * Builds a Shop app with a Sales module, adds a Customer entity with a string Name attribute in
 * one updater transaction, then adds a responsive layout and a pop-up layout to the module and
 * runs the overview pages generator for that entity. The two generated pages are then found by
 * name among the module's documents. The edit page must call the pop-up layout, the overview must
 * call the responsive one, and the overview's main widget must be a data grid. Both layouts are in
 * the module before the generator runs, because it is given only the module and the entity.
 */
using System.Linq;
using Xunit;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The explorer's overview pages generator makes an edit page and an
    /// overview page for an entity, in the app's web layouts.
    /// </summary>
    public partial class PagesTests
    {
        [Fact]
        public void TheOverviewPagesGeneratorMakesAnEditPageAndAnOverviewWithADataGridOfTheEntity()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var domainModel = (DomainModel)module.DomainModel;
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);
            // Assigned inside the update delegate so the entity can be used after the update
            // returns.
            Entity customer = null;
            // The entity and its attribute are made inside one named updater transaction rather
            // than directly on the model.
            updater.UpdateDocument(domainModel, "add entity", () =>
            {
                customer = domainModel.AddEntity("Customer");
                customer.AddAttribute("Name", new StringAttributeType());
            });
            // The layouts the generator places the pages in, as the model allows them: a responsive one and a pop-up.
            Layout AddLayout(string name, LayoutType type)
            {
                var layout = new Layout(module, name) { LayoutType = type };
                // The layout becomes a document of the module, with a silent progress reporter so
                // no progress UI is involved.
                module.AddDocument(layout, true, info: new SilentProgressInfo());
                return layout;
            }
            var content = AddLayout("Default", LayoutType.Responsive);
            var popup = AddLayout("PopupLayout", LayoutType.Popup);

            app.Container.Resolve<IOverviewPagesGenerator>().GenerateOverviewPages(module, customer);

            // Single throws if the generator made none or more than one page of a name, so a
            // missing or duplicated page fails the test here.
            var pages = module.GetDocuments(true, true).OfType<Page>().ToList();
            var editPage = pages.Single(p => p.Name == "Customer_NewEdit");
            var overview = pages.Single(p => p.Name == "Customer_Overview");
            // Layout calls are compared by identifier: the pop-up layout for the edit page, the
            // responsive Default layout for the overview.
            Assert.Equal(popup.Identifier, editPage.LayoutCall.LayoutId);
            Assert.Equal(content.Identifier, overview.LayoutCall.LayoutId);
            Assert.IsType<DataGrid>(overview.MainWidget);
        }
    }
}
