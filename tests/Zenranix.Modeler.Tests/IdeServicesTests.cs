using System.Linq;
using Xunit;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Issue 37: services of the IDE that nothing built made or asked (the clipboard, the problems pane's quick fixes,
    /// the sign-in, the best-practice bot).
    /// </summary>
    public class IdeServicesTests
    {
        // Job 7: the app explorer's Copy hands the selected documents to the explorer's operations, its Paste hands the
        // deepest editable folder of the selection to the copy paster; both go through the system clipboard (Eto's,
        // here the stand-in platform's in-memory one).
        [Fact]
        public void ADocumentCopiedInTheExplorerIsPastedAsACopy()
        {
            using var app = TestApps.Create("Shop", "Sales", "Stock");
            var sales = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var stock = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Stock");
            var original = new Enumeration(sales, "OrderStatus");
            sales.AddDocument(original, true, info: new SilentProgressInfo());

            app.Container.Resolve<IExplorerOperations>().CopyDocuments(new[] { original });
            var copyPaster = app.Container.Resolve<ICopyPaster>();
            Assert.True(copyPaster.CanPaste(stock));
            copyPaster.Paste(stock);
            copyPaster.Paste(sales);

            var pasted = stock.GetDocuments().OfType<Enumeration>().Single();
            Assert.Equal("OrderStatus", pasted.Name);
            Assert.NotEqual(original.ID, pasted.ID);
            // Pasted beside the original, the copy gets a name of its own.
            Assert.Equal(2, sales.GetDocuments().OfType<Enumeration>().Select(e => e.Name).Distinct().Count());
        }
    }
}
