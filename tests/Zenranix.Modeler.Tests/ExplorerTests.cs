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

        // The tree provider's graph reaches the version control's Git system, whose repository service
        // connector takes 073's RestServiceFactory (it compiles since this round and comes in with the
        // next not-yet lists) and the configuration's Zenranix.Common IUrlResolver, which nothing implements yet.
        [Fact(Skip = "the tree provider's graph needs Zenranix.Common's IUrlResolver, which nothing implements yet")]
        public void TheExplorersTreeHasTheModulesWithTheirFoldersAndDocuments()
        {
            using var app = TestApps.Create("Shop", "Sales", "Stock");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");

            // A folder in the module, added and saved as the explorer's add-folder operation does
            // (here without its progress dialog), and a document in it.
            var folder = new Folder(module, "Orders");
            module.AddFolder(folder);
            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, folder, new SilentProgressInfo());
            folder.AddDocument(new Enumeration(folder, "OrderStatus"), true, info: new SilentProgressInfo());

            var tree = app.Container.Resolve<IProjectTreeProvider>().CreateProjectTree(ProjectTreeType.ProjectExplorer, null);

            Assert.Equal(new[] { "Sales", "Stock" }, tree.Select(n => n.Label).Where(l => l == "Sales" || l == "Stock").ToArray());
            var moduleNode = tree.Single(n => n.Label == "Sales");
            Assert.Same(module, moduleNode.Object);
            var folderNode = Child(moduleNode, "Orders");
            Assert.Same(folder, folderNode.Object);
            Assert.IsType<Enumeration>(Child(folderNode, "OrderStatus").Object);
        }
    }
}
