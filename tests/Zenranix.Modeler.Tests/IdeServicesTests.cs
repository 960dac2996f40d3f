using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Services of the IDE that nothing built made or asked (the clipboard, the problems pane's quick fixes,
    /// the sign-in (its window: SignInTests), the best-practice bot).
    /// </summary>
    public class IdeServicesTests
    {
        // The flow objects draw with the colour scheme: its tables and the theme, as the start sets them (Program.InitStyles).
        static IdeServicesTests()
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

        // The app explorer's Copy hands the selected documents to the explorer's operations, its Paste hands the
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

        // An OData service whose customers may be inserted: their external entity can be sent, not committed.
        private const string InsertableCustomers = @"<?xml version=""1.0"" encoding=""utf-8""?>
<edmx:Edmx Version=""4.0"" xmlns:edmx=""http://docs.oasis-open.org/odata/ns/edmx"">
  <edmx:DataServices>
    <Schema Namespace=""Shop"" xmlns=""http://docs.oasis-open.org/odata/ns/edm"">
      <EntityType Name=""Customer"">
        <Key><PropertyRef Name=""Number"" /></Key>
        <Property Name=""Number"" Type=""Edm.Int64"" Nullable=""false"" />
        <Property Name=""Name"" Type=""Edm.String"" MaxLength=""200"" />
      </EntityType>
      <EntityContainer Name=""Container"">
        <EntitySet Name=""Customers"" EntityType=""Shop.Customer"">
          <Annotation Term=""Org.OData.Capabilities.V1.InsertRestrictions"">
            <Record><PropertyValue Property=""Insertable"" Bool=""true"" /></Record>
          </Annotation>
        </EntitySet>
      </EntityContainer>
    </Schema>
  </edmx:DataServices>
</edmx:Edmx>";

        // A Commit of an external object is an error (CE5117) whose quick fix 089's CommitExternalObjectTaskProvider
        // offers; the problems pane (015's error list, made as the IDE makes its tool windows) lists it in the problem's
        // context menu, and running it replaces the Commit by a Send external object, after which the check finds no error.
        // The IDE's tool windows (of which the problems pane is one) include 066's analytics, which need the Pro service's
        // address: the run's stand-in (TestApps.ProService).
        [Fact]
        public void AProblemsQuickFixIsInTheProblemsPanesContextMenuAndRunningItFixesTheProblem()
        {
            var failure = DeploymentTests.RunWithAppSettings(RunAQuickFixFromTheProblemsPane, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void RunAQuickFixFromTheProblemsPane()
        {
            try
            {
                QuickFixFromTheProblemsPane();
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void QuickFixFromTheProblemsPane()
        {
            // The background checker, made before the app opens as the IDE's error list makes it at the start.
            var container = TestApps.CreateContainer();
            var checker = container.Resolve<IBackgroundChecker>();
            using var app = TestApps.Create(container, "Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var metadata = app.Container.Resolve<IODataMetadataReader>().Read(InsertableCustomers, new List<MetadataReference>());
            var api = new Api("ShopService", "OData") { Version = "1.0.0" };
            api.SetLocation("http://localhost:8080/odata/shop/v1/");
            api.SetValidatedEntities(new string[0]);
            var service = app.Container.Resolve<IConsumedODataServiceFactory>().Create(module, api, metadata, new SilentProgressInfo());
            var customer = app.Container.Resolve<IExternalEntityCreatorFactory>().Create(service).CreateEntity(metadata.Schema.Entities.Single(), module.DomainModel);
            // As the Data Hub pane adds an entity dropped on the domain model.
            UndoManager.Do(module.DomainModel, "add entity", () => module.DomainModel.AddEntity(customer));

            var microflow = new Microflow(module, "SaveCustomer");
            microflow.Init();
            UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                var start = microflow.GetAll<StartEvent>().Single();
                var end = microflow.GetAll<EndEvent>().Single();
                microflow.RemoveFlow(microflow.Flows.Single());
                objects.AddMicroflowObject(new MicroflowParameter(objects, new Location(100, 0), "Customer", DataType.Object(customer)));
                var commit = new ActionActivity(objects, new Location(100, 100), "Commit");
                commit.Action = new CommitAction(commit) { CommitVariableName = "Customer" };
                objects.AddMicroflowObject(commit);
                microflow.AddFlow(new SequenceFlow(microflow, start, commit));
                microflow.AddFlow(new SequenceFlow(microflow, commit, end));
            });
            microflow.Postprocess();
            module.AddDocument(microflow, true, info: new SilentProgressInfo());

            var pane = (IToolWindowProvider)app.Container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.ToolWindows.ErrorListProvider"));
            // Init makes the pane's model and view model, then its view, whose grid has only a WPF handler (033): the view
            // isn't made under Mono, the view model is, and the context menu is the view model's.
            try
            {
                pane.Init();
            }
            catch (System.InvalidOperationException)
            {
            }
            var errorList = pane.ViewModel;
            var errorListType = errorList.GetType();
            // As the explorer's operations end: the app's structure changed, upon which the background checker checks anew;
            // the pane shows the checker's result.
            app.Project.RaiseStructureChanged();
            Assert.Contains(checker.Check().GetAllProblems(), p => p.ErrorCode == "CE5117");
            errorListType.GetProperty("ShowErrors").SetValue(errorList, true);
            var row = ((IEnumerable<object>)errorListType.GetProperty("ShownProblems").GetValue(errorList))
                .Single(p => (string)p.GetType().GetProperty("ErrorCode").GetValue(p) == "CE5117");
            errorListType.GetProperty("SelectedProblem").SetValue(errorList, row);
            var menu = (IEnumerable<MenuItemModel>)errorListType.GetMethod("BuildContextMenuForProblem").Invoke(errorList, null);

            var fix = menu.OfType<ToggleMenuItemModel>().Single(item => item.Text.ToString().StartsWith("Resolve by replacing Commit"));

            // A check that stopped leaves the checker no problems (as a failed one does), and the pane
            // shows no rows when it filters them (here its toolbar's toggle: with no tool window under Mono, the view model
            // filters on the checker's stop only in one).
            checker.Shutdown();
            Assert.Null(checker.Problems);
            // A check asked for then, with none queued or running, answers those (no) problems.
            Assert.Null(checker.Check());
            errorListType.GetProperty("ShowErrors").SetValue(errorList, true);
            Assert.Empty((IEnumerable<object>)errorListType.GetProperty("ShownProblems").GetValue(errorList));

            fix.Action(true);

            Assert.IsType<SendExternalObject>(microflow.GetAll<ActionActivity>().Single().Action);
            var problems = new Problems(null);
            microflow.Check(problems);
            Assert.DoesNotContain(problems.GetAllProblems(), p => p.ErrorCode == "CE5117");
        }
    }
}
