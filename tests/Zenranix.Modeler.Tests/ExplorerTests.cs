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
    /// Issue 12, job 4: the app explorer's tree of an app opened through the IDE's own code (TestApps).
    /// </summary>
    public class ExplorerTests
    {
        private static INode<object> Child(INode<object> node, string label) =>
            node.GetChildNodes().Single(n => n.Label == label);

        // The tree is built as the explorer's view model builds it, with the explorer's operations. The document
        // icons' view providers make 066's analytics settings provider, which needs the Pro service's address: a local
        // one (nothing is asked of it here).
        [Fact]
        public void TheExplorersTreeHasTheModulesWithTheirFoldersAndDocuments()
        {
            var failure = DeploymentTests.RunWithAppSettings(BuildTheTree, ("ProService", $"http://localhost:{TestApps.FreeLocalPort()}/"));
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

                var tree = app.Container.Resolve<IProjectTreeProvider>().CreateProjectTree(ProjectTreeType.ProjectExplorer, app.Container.Resolve<IExplorerOperations>());

                Assert.Equal(new[] { "Sales", "Stock" }, tree.Select(n => n.Label).Where(l => l == "Sales" || l == "Stock").ToArray());
                var moduleNode = tree.Single(n => n.Label == "Sales");
                Assert.Same(module, moduleNode.Object);
                var folderNode = Child(moduleNode, "Orders");
                Assert.Same(folder, folderNode.Object);
                Assert.IsType<Enumeration>(Child(folderNode, "OrderStatus").Object);
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
