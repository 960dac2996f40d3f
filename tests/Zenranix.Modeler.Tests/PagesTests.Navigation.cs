/*
 * Two tests on a new app's navigation document, each building its pages first with AddDocument and
 * then editing the navigation inside an UpdateDocument call. The first sets the responsive
 * profile's home page and adds a menu item that opens a page, closes the project and reopens it
 * from its file, and checks that the home page, the caption and the item's target come back. The
 * second adds an offline profile whose home page takes a customer as a parameter and checks what
 * the offline entity config export gives for that entity.
 */
using System.Linq;
using Xunit;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.Tests
{
    public partial class PagesTests
    {
        [Fact]
        public void TheNavigationsHomePageAndAMenuItemThatOpensAPageAreStoredAndReadBack()
        {
            using var app = TestApps.CreateNew(TestApps.Core, "Shop");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // Each page is registered with the module as soon as it is made, so both exist as
            // documents before the navigation refers to them.
            Page AddPage(string name)
            {
                var page = new Page(module, name);
                module.AddDocument(page, true, info: new SilentProgressInfo());
                return page;
            }
            var home = AddPage("Home");
            var orders = AddPage("Orders");

            // As the navigation editor edits the new app's navigation document: its responsive
            // profile's default home page, and a menu item whose action shows a page.
            var navigation = app.Project.GetNavigation();
            // All navigation edits run inside this callback, so they are applied as one named
            // update of the navigation document.
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(navigation, "edit navigation", () =>
            {
                var profile = navigation.GetProfile(ProfileKind.Responsive);
                profile.HomePage.Document = home;
                // The caption in the app's language: a Text's CurrentText reads the project manager of the domain's first container.
                var item = new MenuItem(profile.MenuItemCollection, "en_US", "Orders");
                // The action holds the Orders page's identifier, not the Page object, so after
                // reopening the target must be resolved again against the reopened project's
                // pages.
                item.Action = new OpenPageClientAction(item, orders.Identifier);
                profile.AddItem(item);
            });

            var filePath = app.Project.FilePath;
            // Clearing the open project makes TestApps.Open load a fresh project from filePath, so
            // the asserts below see only what was stored.
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);

            var readBack = reopened.GetNavigation().GetProfile(ProfileKind.Responsive);
            // The null-conditional turns a missing home page into a failed comparison with null
            // instead of an exception.
            Assert.Equal("Home", readBack.HomePage.Page?.Name);
            var menuItem = Assert.Single(readBack.MenuItemCollection.Items);
            Assert.Equal("Orders", menuItem.CaptionText.Get("en_US"));
            // Assert.Same needs the reopened project's own Orders page instance, which shows the
            // identifier was resolved on reading back.
            Assert.Same(reopened.GetModules(ModuleTypeFilter.Source).Single().GetDocuments<Page>(false).Single(p => p.Name == "Orders"), menuItem.Target);
        }

        [Fact]
        public void AnOfflineProfilesExportSyncsAnEntityItsHomePageUsesThatHasNoStoredConfig()
        {
            using var app = TestApps.CreateNew(TestApps.Core, "Shop");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var customer = ((DomainModel)module.DomainModel).AddEntity("Customer");
            var page = new Page(module, "Customer_View");
            module.AddDocument(page, true, info: new SilentProgressInfo());
            // A data view showing the customer the page is given: the entity is used, not queried.
            UndoManager.Do(page, "data view", () =>
            {
                var dataView = new DataView(page);
                page.MainWidget = dataView;
                // The path is rooted at Customer and bound to a page parameter of that entity, so
                // the page receives the customer from its caller.
                dataView.DataSource = new DataViewSource(dataView, new RootEntityPath(customer.Identifier), page.AddParameterFor(customer.Identifier));
            });
            var navigation = app.Project.GetNavigation();
            // The profile is created outside the update, but it is added to the navigation and
            // given its home page inside it.
            var offline = new NavigationProfile(navigation, "Offline", ProfileKind.ResponsiveOffline);
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(navigation, "add profile", () =>
            {
                navigation.Profiles.Add(offline);
                offline.HomePage.Document = page;
            });

            // With no config stored for it, the used entity gets the used mode the profile's conversion stores, not Never.
            var config = Assert.Single(app.Container.Resolve<IOfflineEntityConfigsExporter>().Export(offline));
            // The tuple checks the entity and its sync mode in one assertion, and Assert.Single
            // beforehand requires that the export yields exactly one config.
            Assert.Equal((customer.Identifier, OfflineEntitySyncMode.None), (config.EntityId, config.SyncMode));
        }
    }
}
