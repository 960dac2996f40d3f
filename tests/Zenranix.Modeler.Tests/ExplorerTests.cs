using System.Linq;
using Xunit;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The app explorer's tree of an app opened through the IDE's own code (TestApps).
    /// </summary>
    public class ExplorerTests
    {
        // As the start initialises the styles before the window: the document icons' view providers include the
        // microflow editor's, whose assist view draws with the flow objects' colour scheme.
        static ExplorerTests()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (System.InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        private static INode<object> Child(INode<object> node, string label) =>
            node.GetChildNodes().Single(n => n.Label == label);

        // The tree is built as the explorer's view model builds it, with the explorer's operations. The document
        // icons' view providers make 066's analytics settings provider, which needs the Pro service's address: a local
        // one (nothing is asked of it here).
        [Fact]
        public void TheExplorersTreeHasTheModulesWithTheirFoldersAndDocuments()
        {
            var failure = DeploymentTests.RunWithAppSettings(BuildTheTree, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void BuildTheTree()
        {
            try
            {
                using var app = TestApps.Create("Shop", "Sales", "Stock");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");

                // A folder in the module, added and saved as the explorer's add-folder operation does
                // (here without its progress dialog), and a document in it.
                var folder = new Folder(module, "Orders");
                module.AddFolder(folder);
                app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, folder, new SilentProgressInfo());
                folder.AddDocument(new Enumeration(folder, "OrderStatus"), true, info: new SilentProgressInfo());
                folder.AddDocument(new Constants.Constant(folder, "MaxOrders"), true, info: new SilentProgressInfo());
                folder.AddDocument(new RegularExpressions.RegularExpression(folder, "OrderCode"), true, info: new SilentProgressInfo());
                folder.AddDocument(new WebUI.Forms.Documents.Layouts.Layout(folder, "Default"), true, info: new SilentProgressInfo());
                folder.AddDocument(new WebUI.Forms.Documents.Pages.Page(folder, "OrderOverview"), true, info: new SilentProgressInfo());

                var tree = app.Container.Resolve<IProjectTreeProvider>().CreateProjectTree(ProjectTreeType.ProjectExplorer, app.Container.Resolve<IExplorerOperations>());

                Assert.Equal(new[] { "Sales", "Stock" }, tree.Select(n => n.Label).Where(l => l == "Sales" || l == "Stock").ToArray());
                var moduleNode = tree.Single(n => n.Label == "Sales");
                Assert.Same(module, moduleNode.Object);
                var folderNode = Child(moduleNode, "Orders");
                Assert.Same(folder, folderNode.Object);
                Assert.IsType<Enumeration>(Child(folderNode, "OrderStatus").Object);
                Assert.IsType<Constants.Constant>(Child(folderNode, "MaxOrders").Object);
                Assert.IsType<RegularExpressions.RegularExpression>(Child(folderNode, "OrderCode").Object);
                Assert.IsType<WebUI.Forms.Documents.Pages.Page>(Child(folderNode, "OrderOverview").Object);
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // Find by name: the Edit menu's Find (076's FindDialogManager, which its dialog's OK hands the typed text,
        // the match options and the "Look in" queries) hands the first available search provider what lists the elements
        // whose texts hold the text. That provider is the find results pane, whose grid has only a WPF handler: here it is
        // the test's, which keeps what it is handed.
        [Fact]
        public void FindListsTheDocumentsWhoseNamesHoldTheText()
        {
            using var app = TestApps.Create(TestApps.Core, "Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var folder = new Folder(module, "Orders");
            module.AddFolder(folder);
            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, folder, new SilentProgressInfo());
            folder.AddDocument(new Enumeration(folder, "OrderStatus"), true, info: new SilentProgressInfo());
            folder.AddDocument(new Enumeration(folder, "Colour"), true, info: new SilentProgressInfo());

            var pane = new ResultsPane();
            var find = new Core.View.Find.FindDialogManager(app.ProjectManager, new Common.SearchProviderFactory(new[] { pane }), app.Container.Resolve<Utility.IDialogs>());
            find.PerformSearch("order", false, false, new System.Collections.Generic.HashSet<string>());

            var results = pane.Provider.GetFindResults().Results;
            Assert.Contains(results, r => r.Element is Enumeration { Name: "OrderStatus" });
            Assert.DoesNotContain(results, r => r.Element is Enumeration { Name: "Colour" });
        }

        private sealed class ResultsPane : Common.ISearchProvider
        {
            public Common.IFindResultsProvider Provider { get; private set; }
            public int Order => 0;
            public bool Available => true;
            public void PerformSearch(Common.IFindResultsProvider findResultsProvider) => Provider = findResultsProvider;
            public void ShowNextResult() { }
            public void ShowPreviousResult() { }
        }
    }
}
