using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Refactoring;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Microflows, expressions and undo on an app made and opened by the IDE's own code (TestApps).
    /// </summary>
    public class LogicTests
    {
        // The flow objects draw with the colour scheme: its tables and the theme, as the start sets them (Program.InitStyles).
        static LogicTests()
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

        private static IModule Module(IProject project) => project.GetModules(ModuleTypeFilter.Source).Single();

        // An entity Sales.Order with a string attribute Name, added as the domain model editor adds them.
        private static Entity AddOrder(IModule module)
        {
            var entity = ((DomainModel)module.DomainModel).AddEntity("Order");
            UndoManager.Do(entity, "add attribute", () => entity.AddAttribute("Name", new StringAttributeType()));
            return entity;
        }

        // As the microflow document type makes a new microflow (with its start and end event) and the folder adds
        // and saves it.
        private static Microflow AddMicroflow(IModule module, string name, System.Action<Microflow> build = null, bool save = false)
        {
            var microflow = new Microflow(module, name);
            microflow.Init();
            build?.Invoke(microflow);
            module.AddDocument(microflow, save, info: new SilentProgressInfo());
            return microflow;
        }

        [Fact]
        public void AMicroflowIsStoredAndReadBackAndItsCheckReportsADecisionThatIsNotBoolean()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);

            AddMicroflow(module, "ProcessOrder", microflow => UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                // Init gave the flow a start and an end event joined by one flow: the activities go in between.
                var start = microflow.GetAll<StartEvent>().Single();
                var end = microflow.GetAll<EndEvent>().Single();
                microflow.RemoveFlow(microflow.Flows.Single());
                var parameter = new MicroflowParameter(objects, new Location(100, 0), "Order", DataType.Object(order));
                var retrieve = new ActionActivity(objects, new Location(200, 100), "Retrieve");
                var retrieveAction = new RetrieveAction(retrieve);
                var source = new DatabaseRetrieveSource(retrieveAction) { EntityId = order.Identifier };
                retrieveAction.RetrieveSource = source;
                retrieveAction.VariableName = "Orders";
                retrieve.Action = retrieveAction;
                var decision = new ExclusiveSplit(objects, new Location(300, 100));
                decision.SplitCondition = new ExpressionSplitCondition(decision) { Expression = MicroflowExpression.FromString("$Order/Name") };
                var change = new ActionActivity(objects, new Location(400, 100), "Change");
                change.Action = new ChangeAction(change) { ChangeVariableName = "Order" };
                foreach (var obj in new IMicroflowObject[] { parameter, retrieve, decision, change })
                    objects.AddMicroflowObject(obj);
                IMicroflowObject previous = start;
                foreach (var next in new IMicroflowObject[] { retrieve, decision, change, end })
                {
                    microflow.AddFlow(new SequenceFlow(microflow, previous, next));
                    previous = next;
                }
            }), save: true);

            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, module.DomainModel, new SilentProgressInfo());
            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);

            var readBack = Module(reopened).GetDocuments<Microflow>(false).Single(m => m.Name == "ProcessOrder");
            Assert.Equal(new[] { "Order" }, readBack.GetParameters().Select(p => p.Name));
            Assert.Equal("Orders", readBack.GetAll<ActionActivity>().Select(a => a.Action).OfType<RetrieveAction>().Single().VariableName);
            Assert.Equal(4, readBack.GetSequenceFlows().Count);
            // The decision's expression gives a string where the decision needs a Boolean (or an
            // enumeration): its check reports it (CE0078).
            var condition = (ExpressionSplitCondition)readBack.GetAll<ExclusiveSplit>().Single().SplitCondition;
            Assert.Equal(DataType.String, condition.Expression.GetExpressionType(condition.Expression.Context));
            var problems = new Problems(null);
            readBack.Check(problems);
            Assert.Contains(problems.GetAllProblems(), p => p.ErrorCode == "CE0078");
            // A create-variable step whose error handling a microflow does not allow (a nanoflow's Abort) is
            // reported by the check common to all actions (CE6035).
            var create = new ActionActivity(readBack.ObjectCollection, new Location(500, 100), "Create");
            UndoManager.Do(readBack, "create", () =>
            {
                create.Action = new CreateVariableAction(create) { VariableName = "Count", ErrorHandlingType = ErrorHandlingType.Abort };
                readBack.ObjectCollection.AddMicroflowObject(create);
            });
            problems = new Problems(null);
            create.Action.Check(problems);
            Assert.Contains(problems.GetAllProblems(), p => p.ErrorCode == "CE6035");

            // A main flow that ends in an error event is reported on every flow into a merge on its way,
            // also above a merge's first reached predecessor: start, split, (merge from the split and from a second
            // split), merge (from there and from the second split), error event.
            var failing = AddMicroflow(Module(reopened), "FailOrder", microflow => UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                microflow.RemoveFlow(microflow.Flows.Single());
                var split = new ExclusiveSplit(objects, new Location(200, 100));
                var second = new ExclusiveSplit(objects, new Location(200, 300));
                var upper = new ExclusiveMerge(objects, new Location(400, 100));
                var lower = new ExclusiveMerge(objects, new Location(600, 300));
                var error = new ErrorEvent(objects, new Location(800, 300));
                foreach (var obj in new IMicroflowObject[] { split, second, upper, lower, error })
                    objects.AddMicroflowObject(obj);
                foreach (var (origin, destination) in new (IMicroflowObject, IMicroflowObject)[] { (microflow.GetAll<StartEvent>().Single(), split),
                    (split, upper), (split, second), (second, upper), (second, lower), (upper, lower), (lower, error) })
                    microflow.AddFlow(new SequenceFlow(microflow, origin, destination));
            }));
            failing.Postprocess();
            problems = new Problems(null);
            failing.Check(problems);
            Assert.Equal(5, problems.GetAllProblems().Count(p => p.ErrorCode == "CE0710"));
        }

        [Fact]
        public void AWorkflowWithAUserTaskAndADecisionIsStoredAndReadBackAndItsCheckReportsTheTaskWithoutAPage()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            // As the explorer's add-workflow command makes it (WorkflowUtils.CreateWorkflow), its editor adds a
            // user task (CreateSingleUserTask) and a decision with its Boolean outcomes, and the folder adds and saves it.
            var workflow = new Workflow(module, "ApproveOrder") { Title = "Approve order" };
            UndoManager.Do(workflow, "build", () =>
            {
                workflow.WorkflowName.Text = "Approve order";
                workflow.Parameter.EntityId = order.Identifier;
                var task = new SingleUserTaskActivity(workflow.Flow) { Name = "userTask1", Caption = "Review" };
                task.TaskName.Text = "Review";
                task.Outcomes.Add(new UserTaskOutcome(task) { Value = "Approved" });
                var decision = new ExclusiveSplitActivity(workflow.Flow) { Name = "decision1", Caption = "Named?" };
                decision.Expression = MicroflowExpression.FromString("$WorkflowContext/Name != empty");
                decision.Outcomes.Add(new BooleanConditionOutcome(decision) { Value = true });
                decision.Outcomes.Add(new BooleanConditionOutcome(decision) { Value = false });
                workflow.Flow.Activities.Add(task);
                workflow.Flow.Activities.Add(decision);
            });
            module.AddDocument(workflow, true, info: new SilentProgressInfo());

            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, module.DomainModel, new SilentProgressInfo());
            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);

            var readBack = Module(reopened).GetDocuments<Workflow>(false).Single(w => w.Name == "ApproveOrder");
            Assert.Equal(order.Identifier.ToString(), readBack.Parameter.EntityId.ToString());
            var activities = readBack.Flow.Activities;
            Assert.Equal(new[] { "userTask1", "decision1" }, activities.Select(a => a.Name));
            Assert.Equal("Approved", ((SingleUserTaskActivity)activities[0]).Outcomes.Single().Value);
            var split = (ExclusiveSplitActivity)activities[1];
            Assert.Equal(new[] { true, false }, split.Outcomes.Cast<BooleanConditionOutcome>().Select(o => o.Value));
            // The decision's condition is Boolean and its outcomes match it: the check reports only the user task,
            // left as the editor makes it, without a page (CE1834) and without its users' XPath (CE1859).
            split.Postprocess();
            Assert.Equal(DataType.Boolean, split.Expression.GetExpressionType(split.CreateExpressionContext()));
            var problems = new Problems(null);
            readBack.Check(problems);
            Assert.Equal(new[] { "CE1834", "CE1859" }, problems.GetAllProblems().Select(p => p.ErrorCode));
        }

        // A user task whose user assignment and "on created" event are set to a microflow not chosen yet, as the
        // task's properties make them (UserTaskForm), and a multi-user task's decision microflow likewise, are saved and read back.
        [Fact]
        public void AWorkflowWhoseTasksMicroflowsAreNotChosenYetIsSavedAndReadBack()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            var workflow = new Workflow(module, "ApproveOrder") { Title = "Approve order" };
            UndoManager.Do(workflow, "build", () =>
            {
                workflow.Parameter.EntityId = order.Identifier;
                var task = new SingleUserTaskActivity(workflow.Flow) { Name = "userTask1", Caption = "Review" };
                task.UserSource = new MicroflowBasedUserSource(task);
                task.OnCreatedEvent = new MicroflowBasedEvent(task);
                var multi = new MultiUserTaskActivity(workflow.Flow) { Name = "userTask2", Caption = "Vote" };
                multi.CompletionCriteria = new MicroflowCompletionCriteria(multi);
                workflow.Flow.Activities.Add(task);
                workflow.Flow.Activities.Add(multi);
            });
            module.AddDocument(workflow, true, info: new SilentProgressInfo());

            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, module.DomainModel, new SilentProgressInfo());
            var filePath = app.Project.FilePath;
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);

            var activities = Module(reopened).GetDocuments<Workflow>(false).Single(w => w.Name == "ApproveOrder").Flow.Activities;
            var readTask = (SingleUserTaskActivity)activities[0];
            Assert.IsType<MicroflowBasedUserSource>(readTask.UserSource);
            Assert.IsType<MicroflowBasedEvent>(readTask.OnCreatedEvent);
            Assert.IsType<MicroflowCompletionCriteria>(((MultiUserTaskActivity)activities[1]).CompletionCriteria);
        }

        // The documents the web editors' SDK loads with a workflow (008's WorkflowDependencyCollector) include a
        // microflow that a task calls, also one not exposed as a workflow action (no icon).
        [Fact]
        public void AWorkflowsSdkDependenciesIncludeTheMicroflowItCallsThoughItHasNoActionIcon()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var microflow = AddMicroflow(module, "ApproveOrder", save: true);
            var workflow = new Workflow(module, "Approval") { Title = "Approval" };
            UndoManager.Do(workflow, "build", () =>
            {
                var call = new CallMicroflowTask(workflow.Flow) { Name = "callMicroflow1", Caption = "Approve" };
                call.MicroflowId = microflow.Identifier;
                workflow.Flow.Activities.Add(call);
            });
            module.AddDocument(workflow, true, info: new SilentProgressInfo());

            var dependencies = new Workflows.View.Sdk.WorkflowDependencyCollector().GetDependencies(workflow);
            Assert.Contains(((IStorageUnit)microflow, true), dependencies);
        }

        // Renaming a microflow parameter also renames it in a REST call's timeout and proxy expressions.
        [Fact]
        public void RenamingAParameterRenamesItInARestCallsTimeOutAndProxyExpressions()
        {
            using var app = TestApps.Create("Orders", "Sales");
            MicroflowParameter parameter = null;
            Integration.RestCallAction action = null;
            AddMicroflow(Module(app.Project), "CallStock", flow => UndoManager.Do(flow, "build", () =>
            {
                var objects = flow.ObjectCollection;
                parameter = new MicroflowParameter(objects, new Location(100, 0), "Limit", DataType.Integer);
                objects.AddMicroflowObject(parameter);
                var activity = new ActionActivity(objects, new Location(200, 100), "Call REST");
                action = new Integration.RestCallAction(activity, true) { TimeOutExpression = MicroflowExpression.FromString("$Limit") };
                action.ProxyConfiguration = new Integration.ProxyConfiguration(action) { HostExpression = MicroflowExpression.FromString("$Limit") };
                activity.Action = action;
                objects.AddMicroflowObject(activity);
            }), save: true);

            Assert.True(parameter.Rename(ActionMode.Do, "Seconds"));
            Assert.Equal("$Seconds", action.TimeOutExpression.ToString());
            Assert.Equal("$Seconds", action.ProxyConfiguration.HostExpression.ToString());
        }

        [Fact]
        public void TwoActivitiesOfAMicroflowAreExtractedIntoASubMicroflowThatTheMicroflowCalls()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            ActionActivity change = null, retrieve = null;
            var microflow = AddMicroflow(module, "ProcessOrder", flow => UndoManager.Do(flow, "build", () =>
            {
                var objects = flow.ObjectCollection;
                var start = flow.GetAll<StartEvent>().Single();
                var end = flow.GetAll<EndEvent>().Single();
                flow.RemoveFlow(flow.Flows.Single());
                objects.AddMicroflowObject(new MicroflowParameter(objects, new Location(100, 0), "Order", DataType.Object(order)));
                change = new ActionActivity(objects, new Location(200, 100), "Change");
                change.Action = new ChangeAction(change) { ChangeVariableName = "Order" };
                retrieve = new ActionActivity(objects, new Location(300, 100), "Retrieve");
                var retrieveAction = new RetrieveAction(retrieve) { VariableName = "Orders" };
                retrieveAction.RetrieveSource = new DatabaseRetrieveSource(retrieveAction) { EntityId = order.Identifier };
                retrieve.Action = retrieveAction;
                objects.AddMicroflowObject(change);
                objects.AddMicroflowObject(retrieve);
                flow.AddFlow(new SequenceFlow(flow, start, change));
                flow.AddFlow(new SequenceFlow(flow, change, retrieve));
                flow.AddFlow(new SequenceFlow(flow, retrieve, end));
            }), save: true);

            // As the activity's "Extract submicroflow..." entry runs it on the editor's selection; the user names the
            // new microflow in the name dialog the microflow document type asks with.
            var selection = new Selection(microflow);
            selection.AddMany(new object[] { change, retrieve });
            // The dialog's controls are not to install a WinForms synchronization context on this thread: the new
            // microflow's save then waits in its progress dialog for a completion posted to a loop that never runs.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, args) =>
                {
                    var form = System.Windows.Forms.Application.OpenForms.OfType<Zenranix.Modeler.Common.GUI.NameEditorForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    form.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "ProcessOrderLines";
                    ((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
                };
                timer.Start();
                try
                {
                    ExtractFlowRefactoring.RefactoringAction(selection, microflow);
                }
                finally
                {
                    System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
                }
            }

            var sub = module.GetDocuments<Microflow>(false).Single(m => m.Name == "ProcessOrderLines");
            Assert.Equal(new[] { "Order" }, sub.GetParameters().Select(p => p.Name));
            Assert.Equal(new[] { typeof(ChangeAction), typeof(RetrieveAction) },
                sub.GetAll<ActionActivity>().OrderBy(a => a.RelativeMiddlePoint.X).Select(a => a.Action.GetType()));
            Assert.Equal(3, sub.GetSequenceFlows().Count);
            var call = (MicroflowCallAction)microflow.GetAll<ActionActivity>().Single().Action;
            Assert.Equal(sub.Identifier, call.MicroflowCall.MicroflowId);
            Assert.Equal(new[] { "Order" }, call.MicroflowCall.GetUsedVariables());
            Assert.Equal(2, microflow.GetSequenceFlows().Count);
        }

        [Fact]
        public void AnExpressionIsParsedAndTypeCheckedAndAMisspeltVariableGivesTheCodesError()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            var microflow = AddMicroflow(module, "Describe");
            UndoManager.Do(microflow, "parameter", () => microflow.ObjectCollection.AddMicroflowObject(
                new MicroflowParameter(microflow.ObjectCollection, new Location(100, 0), "param", DataType.Object(order))));
            var context = microflow.CreateExpressionContext(microflow.GetInputVariables(), DataType.String);

            var expression = MicroflowExpression.FromString("$param/Name + 'x'");
            var misspelt = MicroflowExpression.FromString("toUpperCase($parm/Name)");
            // As the expression editor does: the parsed text is bound to the flow's variables, then checked.
            expression.PostProcess(context);
            misspelt.PostProcess(context);

            Assert.Equal(DataType.String, expression.GetExpressionType(context));
            Assert.Equal(new[] { "param" }, expression.GetReferredVariables());
            var problems = new Problems(null);
            expression.Check(microflow, problems, "Expression");
            Assert.Empty(problems.GetAllProblems());
            misspelt.Check(microflow, problems, "Expression");
            Assert.Single(problems.GetAllProblems());
        }

        [Fact]
        public void AnXPathConstraintAndAnOqlQueryAreCheckedAgainstTheDomainModel()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            var microflow = AddMicroflow(module, "FindOrders");
            ActionActivity retrieve = null;
            UndoManager.Do(microflow, "retrieve", () =>
            {
                retrieve = new ActionActivity(microflow.ObjectCollection, new Location(200, 100), "Retrieve");
                var action = new RetrieveAction(retrieve) { VariableName = "Orders" };
                action.RetrieveSource = new DatabaseRetrieveSource(action) { EntityId = order.Identifier };
                retrieve.Action = action;
                microflow.ObjectCollection.AddMicroflowObject(retrieve);
            });
            var source = (DatabaseRetrieveSource)((RetrieveAction)retrieve.Action).RetrieveSource;

            // As the retrieve's form sets the constraint and the postprocessing binds it to the entity.
            string[] XPathProblems(string constraint)
            {
                UndoManager.Do(microflow, "constraint", () => source.XPathConstraint = XPathConstraint.FromString(constraint));
                source.Postprocess();
                var problems = new Problems(null);
                source.Check(problems);
                return problems.GetAllProblems().Where(p => p.ErrorCode == "CE0161").Select(p => p.Message.ToString()).ToArray();
            }
            string[] OqlProblems(string text)
            {
                var query = OqlQuery.FromString(text);
                var context = new OqlQueryContext(order);
                query.PostProcess(context);
                var problems = new Problems(null);
                query.Check(problems, order, context);
                return problems.GetAllProblems().Where(p => p.ErrorCode == "CE0174").Select(p => p.Message.ToString()).ToArray();
            }

            Assert.Empty(XPathProblems("[Name = 'x']"));
            Assert.Single(XPathProblems("[Nmae = 'x']"));
            // ORDER is an OQL keyword: a path names the entity Order quoted, as PathIdentifier.ValidName writes it.
            Assert.Empty(OqlProblems("SELECT Name FROM Sales.\"Order\""));
            Assert.Single(OqlProblems("SELECT Nmae FROM Sales.\"Order\""));

            // A data set whose query takes its parameter, as the data set editor adds them.
            var dataSet = new DataSet(module, "OrdersByName");
            module.AddDocument(dataSet, info: new SilentProgressInfo());
            var oqlSource = (OqlDataSetSource)dataSet.Source;
            string[] DataSetProblems(string text)
            {
                UndoManager.Do(dataSet, "query", () => oqlSource.Query = OqlQuery.FromString(text));
                oqlSource.Postprocess();
                var problems = new Problems(null);
                dataSet.Check(problems);
                oqlSource.Check(problems);
                return problems.GetAllProblems().Select(p => p.Message.ToString()).ToArray();
            }
            UndoManager.Do(dataSet, "parameter", () => dataSet.Parameters.Add(new DataSetParameter(dataSet, "Name", DataType.String)));
            // A dotted column needs an alias to name its result column (SelectColumn.GetColumnName).
            Assert.Empty(DataSetProblems("SELECT o.Name AS Name FROM Sales.\"Order\" AS o WHERE o.Name = $Name"));
            Assert.Equal(new[] { "Name" }, dataSet.GetColumnNames());
            Assert.NotEmpty(DataSetProblems("SELECT o.Name AS Name FROM Sales.\"Order\" AS o WHERE o.Name = $Nmae"));
            // ID names the same column whatever its case, so grouping by it covers the selected column.
            Assert.Empty(DataSetProblems("SELECT o.ID AS OrderId FROM Sales.\"Order\" AS o GROUP BY o.id"));

            // View entities whose queries read each other: A reads B, B and C read each other. The view entity
            // check's cycle search from A ends, with no cycle back to A.
            var views = new[] { "ViewA", "ViewB", "ViewC" }.Select(name =>
            {
                var view = ((DomainModel)module.DomainModel).AddEntity(name);
                var document = new ViewEntitySourceDocument(module, name);
                module.AddDocument(document, info: new SilentProgressInfo());
                UndoManager.Do(view, "source", () => view.Source = new OqlViewEntitySource(view) { SourceDocumentId = document.Identifier });
                return (view, document);
            }).ToArray();
            foreach (var (view, document) in views)
            {
                var read = view.Name == "ViewB" ? "ViewC" : "ViewB";
                UndoManager.Do(document, "query", () => document.Oql = OqlQuery.FromString("SELECT v.ID AS Ref FROM Sales." + read + " AS v"));
                document.Postprocess();
            }
            var search = System.Threading.Tasks.Task.Run(() => views[0].document.Oql.FindCycle(views[0].view));
            Assert.True(search.Wait(10000));
            Assert.Null(search.Result);

            // A view entity has no ID, also once made non-persistable (its capabilities are then wrapped).
            var viewA = views[0].view;
            UndoManager.Do(viewA, "persistable", () => ((NoGeneralization)viewA.GeneralizationBase).PersistableStorage = false);
            Assert.False(viewA.Capabilities.HasID);
        }

        [Fact]
        public void AJavaActionsSourceAndTheEntityProxiesAreWrittenUnderJavasourceAndTheUserCodeIsKeptOnTheNextRun()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var order = AddOrder(module);
            var action = new JavaAction(module, "ProcessOrder");
            var script = new JavaScriptAction(module, "ShowOrder");
            UndoManager.Do(action, "parameters", () =>
            {
                action.Parameters.Add(new JavaActionParameter(action, "Order", new BasicParameterType(type: new ConcreteEntityType(null, order.Identifier))));
                action.Parameters.Add(new JavaActionParameter(action, "Note", new BasicParameterType(type: new StringType())));
                action.ReturnType = new BooleanType(action);
            });
            UndoManager.Do(script, "parameters", () => script.Parameters.Add(new JavaScriptActionParameter(script, "Caption", new BasicParameterType(type: new StringType()))));
            module.AddDocument(action, info: new SilentProgressInfo());
            module.AddDocument(script, info: new SilentProgressInfo());
            // A data set of Java source taking a list of orders, as its editor makes it.
            var dataSet = new DataSet(module, "OrderReport");
            UndoManager.Do(dataSet, "source", () =>
            {
                dataSet.Source = new JavaDataSetSource(dataSet);
                dataSet.Parameters.Add(new DataSetParameter(dataSet, "orders", DataType.List(order)));
            });
            module.AddDocument(dataSet, info: new SilentProgressInfo());
            // As the deployment's code files step writes them.
            void WriteFiles()
            {
                app.Container.Resolve<IJavaFilesManager>().WriteFiles(app.Project);
                app.Container.Resolve<IJavaScriptFilesManager>().WriteFiles(app.Project);
            }

            WriteFiles();
            var actionFile = Path.Combine(app.Project.ProjectDir, "javasource", "sales", "actions", "ProcessOrder.java");
            var source = File.ReadAllText(actionFile);
            Assert.Contains("public ProcessOrder(IContext context, IZenranixObject order, java.lang.String note)", source);
            Assert.Contains("entityName = \"Sales.Order\"", File.ReadAllText(Path.Combine(app.Project.ProjectDir, "javasource", "sales", "proxies", "Order.java")));
            var scriptFile = Directory.GetFiles(app.Project.ProjectDir, "ShowOrder.js", SearchOption.AllDirectories).Single();
            Assert.Contains("export async function ShowOrder(caption)", File.ReadAllText(scriptFile));
            // The untyped list is kept as given, and the typed list is filled from it.
            var dataSetSource = File.ReadAllText(Path.Combine(app.Project.ProjectDir, "javasource", "sales", "datasets", "OrderReport.java"));
            Assert.Contains("this.__orders = orders;", dataSetSource);
            Assert.Contains("this.orders.add(sales.proxies.Order.initialize(this.getContext(), __ordersElement));", dataSetSource);

            // The developer's code between the markers; then a parameter is added and the files are written again.
            File.WriteAllText(actionFile, source.Replace("throw new java.lang.UnsupportedOperationException(\"Java action was not implemented\");", "return note.isEmpty();"));
            File.WriteAllText(scriptFile, File.ReadAllText(scriptFile).Replace("// BEGIN USER CODE", "// BEGIN USER CODE\n\treturn caption;"));
            UndoManager.Do(action, "parameter", () => action.Parameters.Add(new JavaActionParameter(action, "Remark", new BasicParameterType(type: new StringType()))));
            WriteFiles();

            var regenerated = File.ReadAllText(actionFile);
            Assert.Contains("java.lang.String note, java.lang.String remark)", regenerated);
            Assert.Contains("\t\treturn note.isEmpty();", regenerated);
            Assert.DoesNotContain("UnsupportedOperationException", regenerated);
            Assert.Contains("\treturn caption;", File.ReadAllText(scriptFile));

            // A microflow parameter is passed on as the microflow's name, a string.
            UndoManager.Do(action, "parameter", () => action.Parameters.Add(new JavaActionParameter(action, "Handler", new MicroflowJavaActionParameterType(null))));
            WriteFiles();
            Assert.Contains("java.lang.String remark, java.lang.String handler)", File.ReadAllText(actionFile));
        }

        [Fact]
        public void AJavaActionCreatedFromAWebEditorsJsonPointsItsParameterAtItsOwnTypeParameter()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var c = app.Container;
            var handler = new WebEditors.Model.ModelModificationHandler(c.Resolve<IDatabaseManager>().TypeCache, c.Resolve<VersionControl.Status.IMergingDocumentsManager>(),
                c.ResolveAll<WebEditors.Model.IPostInsertHandler>(), c.Resolve<IStorageUI>(), c.Resolve<IFileSystemUpdater>(), c.Resolve<IProjectManager>());
            var json = (System.Text.Json.Nodes.JsonObject)System.Text.Json.Nodes.JsonNode.Parse(@"{""$ID"": ""a1000000-0000-0000-0000-000000000000"", ""$Type"": ""JavaActions$JavaAction"", ""name"": ""Pick"",
                ""typeParameters"": [{""$ID"": ""a2000000-0000-0000-0000-000000000000"", ""$Type"": ""CodeActions$TypeParameter"", ""name"": ""T""}],
                ""parameters"": [{""$ID"": ""a3000000-0000-0000-0000-000000000000"", ""$Type"": ""JavaActions$JavaActionParameter"", ""name"": ""Item"", ""parameterType"":
                    {""$ID"": ""a4000000-0000-0000-0000-000000000000"", ""$Type"": ""CodeActions$EntityTypeParameterType"", ""typeParameter"": ""a2000000-0000-0000-0000-000000000000""}}]}");

            var action = (JavaAction)handler.CreateUnit(app.Project, module.ID, json);

            Assert.Same(action.TypeParameters.Single(), ((EntityTypeParameterType)((CodeActionParameter)action.Parameters.Single()).Type).TypeParameter);
        }

        [Fact]
        public void AGlobalTransactionOverTwoDocumentsIsUndoneAndRedoneInEach()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = Module(app.Project);
            var first = AddMicroflow(module, "First");
            var second = AddMicroflow(module, "Second");
            var transactions = app.Container.Resolve<IGlobalTransactionManager>();
            // As their editors do when the two documents are open.
            first.UndoManager.Enabled = true;
            second.UndoManager.Enabled = true;

            transactions.Do("rename both", () =>
            {
                UndoManager.Do(first, "rename", () => first.Documentation = "one");
                UndoManager.Do(second, "rename", () => second.Documentation = "two");
            });
            first.UndoManager.Undo();
            second.UndoManager.Undo();

            Assert.Equal(("", ""), (first.Documentation, second.Documentation));
            first.UndoManager.Redo();
            second.UndoManager.Redo();
            Assert.Equal(("one", "two"), (first.Documentation, second.Documentation));

            // A document that is not open: a nested transaction switches its manager on, then the
            // outer one changes it again and rolls back both changes.
            var third = AddMicroflow(module, "Third");
            transactions.DoConditionally("outer", () =>
            {
                transactions.Do("inner", () => UndoManager.Do(third, "rename", () => third.Documentation = "inner"));
                UndoManager.Do(third, "rename", () => third.Documentation = "outer");
                return false;
            });
            Assert.Equal("", third.Documentation);
        }
    }
}
