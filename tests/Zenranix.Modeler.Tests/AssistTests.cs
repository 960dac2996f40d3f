/*
 * Tests of the modeler's assist features: the best practice bot, the static assist and its fixers,
 * the performance bot's list, the flow suggestions and the ONNX model import. Each test builds its
 * own app through TestApps and a microflow through the same steps as AddLoopOverOrders. Tests that
 * need app settings hand a private method to DeploymentTests.RunWithAppSettings and assert that
 * the failure text it returns is null. Those methods run the body through RunApart or a try/catch
 * that records any exception under the AppDomain data key "failure" instead of throwing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Google.Protobuf;
using Onnx;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.MicroflowAssist;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.ObleVio.MLKit;
using Zenranix.Modeler.ObleVio.MLKit.Import;

namespace Zenranix.Modeler.Tests
{
    public class AssistTests
    {
        // The flow objects draw with the colour scheme: its tables and the theme, as the start sets them (Program.InitStyles).
        static AssistTests()
        {
            // An exception that escapes a static constructor would become a
            // TypeInitializationException, and every test of the class would then fail. Catching
            // this one lets a second registration pass quietly.
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        // A one-node ONNX model (Identity over a float [1,3] tensor) written for the test.
        internal static void WriteIdentityModel(string path, string output = "scores")
        {
            // Input and output get the same float [1,3] description, so the Identity node's output
            // matches its input in type and shape.
            ValueInfoProto Tensor(string name) => new ValueInfoProto
            {
                Name = name,
                Type = new TypeProto
                {
                    TensorType = new TypeProto.Types.Tensor
                    {
                        ElemType = (int)TensorProto.Types.DataType.Float,
                        Shape = new TensorShapeProto
                        {
                            Dim =
                            {
                                new TensorShapeProto.Types.Dimension { DimValue = 1 },
                                new TensorShapeProto.Types.Dimension { DimValue = 3 },
                            },
                        },
                    },
                },
            };
            var graph = new GraphProto { Name = "identity" };
            // The output tensor takes the name passed in, so a second write with another name
            // changes only what the import maps on the output side.
            graph.Node.Add(new NodeProto { OpType = "Identity", Input = { "features" }, Output = { output } });
            graph.Input.Add(Tensor("features"));
            graph.Output.Add(Tensor(output));
            // IR version 8 with opset 13 in the default domain, which the Identity operator
            // belongs to.
            var model = new ModelProto { IrVersion = 8, Graph = graph };
            model.OpsetImport.Add(new OperatorSetIdProto { Domain = "", Version = 13 });
            // Writes the protobuf-serialised model bytes, replacing any earlier file at the same
            // path.
            File.WriteAllBytes(path, model.ToByteArray());
        }

        // An inspection run as the bot's pane starts one: nothing cancels it.
        private sealed class UncancelledProgress : IBestPracticeBotProgress
        {
            /// <summary>
            /// The progress reports no cancellation and discards every message, so the analysis
            /// always runs to the end.
            /// </summary>
            public bool IsInspectionCancelled => false;
            public Zenranix.Modeler.Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason CancelledReason =>
                Zenranix.Modeler.Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason.NotCancelled;
            public void ReportMessage(string message) { }
        }

        [Fact]
        public void TheBestPracticeBotFlagsARepeatedAndAnEarlyCommitAndLeavesOutTheSuppressedOne()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // The cast to DomainModel is needed only to reach AddEntity; the tests use no other
            // member of it.
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            // Two access rules that negate each other beside a shared predicate at another offset, and two that
            // differ in the comparison alone (MXP013).
            foreach (var constraint in new[] { "[Closed][Status = 'Open']", "[not(Closed)][Status = 'Open']", "[Status != 'Paid']", "[Status = 'Paid']" })
                order.AddAccessRule(new AccessRule(order) { XPathConstraint = XPathConstraints.XPathConstraint.FromString(constraint) });
            // Start, two commits of the parameter $Order, seventeen changes that don't commit, end: 20 flows, so
            // the commits stand 18 and 19 steps before the end (MXP014's threshold is 7) and $Order is
            // committed twice on one path (MXP012).
            var microflow = new Microflow(module, "ProcessOrder");
            // Init gives the microflow a start event, an end event and one flow between them. The
            // build removes that flow, so the chain can run start, then the activities, then the
            // end.
            microflow.Init();
            // All build steps go into one undo step.
            UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                var start = microflow.GetAll<StartEvent>().Single();
                var end = microflow.GetAll<EndEvent>().Single();
                microflow.RemoveFlow(microflow.Flows.Single());
                objects.AddMicroflowObject(new MicroflowParameter(objects, new Location(100, 0), "Order", DataType.Object(order)));
                IMicroflowObject previous = start;
                // Activities 0 and 1 commit $Order and activities 2 to 18 change it, which is 17
                // changes. The flows are start to Activity0, 18 flows between the activities and
                // Activity18 to the end, 20 in all.
                for (var i = 0; i < 19; i++)
                {
                    var activity = new ActionActivity(objects, new Location(100 * i, 100), "Activity" + i);
                    activity.Action = i < 2
                        ? new CommitAction(activity) { CommitVariableName = "Order" }
                        : new ChangeAction(activity) { ChangeVariableName = "Order" };
                    objects.AddMicroflowObject(activity);
                    // Each activity is linked after the one before it, so the flow is one straight
                    // path with no branches.
                    microflow.AddFlow(new SequenceFlow(microflow, previous, activity));
                    previous = activity;
                }
                microflow.AddFlow(new SequenceFlow(microflow, previous, end));
            });
            // The variables in scope of each activity, as the editor computes them after a change.
            microflow.Postprocess();
            // The microflow becomes a document of the module here, so the project-wide analysis
            // below can find it.
            module.AddDocument(microflow, false, info: new SilentProgressInfo());

            var bot = app.Container.Resolve<IBestPracticeBotController>();
            // The context carries the project's usages and the never-cancelled progress. The test
            // run kind is given with an empty list of extra names.
            var context = new BestPracticeBotContext(app.Project, app.Container.Resolve<IBestPracticeBotModuleProvider>(),
                app.Project.CollectUsages(), new UncancelledProgress(), BestPracticeBotRunKind.Test, new string[0]);
            var found = bot.PerformNewAnalysis(context).Recommendations;
            Assert.Contains(found, r => r.Code == "MXP012");
            Assert.Contains(found, r => r.Code == "MXP014");
            // One MXP013 per pair of rules: the negated pair and the pair that differs only in its
            // comparison.
            Assert.Equal(2, found.Count(r => r.Code == "MXP013"));
            Assert.All(found.Where(r => r.Code == "MXP013"), r =>
                Assert.Equal((BestPracticeCategory.Performance, BestPracticeBotCodeGroup.DomainModel), (r.BestPractice.Category, r.BestPractice.CodeGroup)));

            // Suppressing the repeated commit changes the bot's current lists without a new
            // analysis. The next three asserts read those lists, not a fresh run.
            app.Container.Resolve<IBestPracticeSuppressionController>().AddSuppression(found.Single(r => r.Code == "MXP012"));

            Assert.DoesNotContain(bot.GetRecommendations(), r => r.Code == "MXP012");
            Assert.Contains(bot.GetRecommendations(), r => r.Code == "MXP014");
            // The suppressed list holds exactly the one suppressed recommendation.
            Assert.Equal("MXP012", bot.GetSuppressedRecommendations().Single().Code);

            // The two commits made a create of an Order that commits and a rollback of $Order: the create is the
            // early write, the rollback writes nothing.
            var activities = microflow.GetAll<ActionActivity>().Where(a => a.Action is CommitAction).ToList();
            UndoManager.Do(microflow, "writes", () =>
            {
                // A create that commits counts as a write of the new Order. Activity0 now holds
                // the only early write.
                activities[0].Action = new CreateChangeAction(activities[0]) { EntityId = order.Identifier, Commit = CommitEnum.Yes };
                activities[1].Action = new RollbackAction(activities[1]) { RollbackVariableName = "Order" };
            });
            // The new actions change the variables in scope, so the scopes are computed again
            // before the next analysis.
            microflow.Postprocess();
            var early = bot.PerformNewAnalysis(context).Recommendations.Single(r => r.Code == "MXP014");
            // The early-write finding points at the create's activity, not at the rollback.
            Assert.Equal(activities[0].ID, early.AnalyticsCauseLocation.CauseLocationId);
            // Only one location is reported, which shows the rollback is not counted as a write.
            Assert.Single(early.NonFilteredLocations);
        }

        // A microflow of the module: start, a loop over the parameter $OrderList whose body commits
        // $IteratorOrder (after a change of it that commits too, when asked), end.
        private static Microflow AddLoopOverOrders(IModule module, IEntity order, string name, bool committingChangeFirst)
        {
            var microflow = new Microflow(module, name);
            microflow.Init();
            UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                var start = microflow.GetAll<StartEvent>().Single();
                var end = microflow.GetAll<EndEvent>().Single();
                microflow.RemoveFlow(microflow.Flows.Single());
                // $OrderList is a list of Order, which the loop below iterates.
                objects.AddMicroflowObject(new MicroflowParameter(objects, new Location(100, 0), "OrderList", DataType.List(order)));
                var loop = new LoopedActivity(objects, new Location(300, 100));
                // Each iteration binds one element of $OrderList to $IteratorOrder, the variable
                // the body's actions use.
                loop.LoopSource = new IterableList(loop) { VariableName = "IteratorOrder", ListVariableName = "OrderList" };
                objects.AddMicroflowObject(loop);
                // The commit goes into the loop's own object collection, so it runs once per
                // element.
                var commit = new ActionActivity(loop.ObjectCollection, new Location(100, 0), "Commit");
                commit.Action = new CommitAction(commit) { CommitVariableName = "IteratorOrder" };
                loop.ObjectCollection.AddMicroflowObject(commit);
                // Without the change, the commit is the loop body's only object and the body has
                // no flows. That is the case where the fix can drop the loop entirely.
                if (committingChangeFirst)
                {
                    var change = new ActionActivity(loop.ObjectCollection, new Location(0, 0), "Change");
                    change.Action = new ChangeAction(change) { ChangeVariableName = "IteratorOrder", Commit = CommitEnum.Yes };
                    loop.ObjectCollection.AddMicroflowObject(change);
                    // In the body the change runs before the commit, so one iteration both changes
                    // and commits the same object.
                    microflow.AddFlow(new SequenceFlow(microflow, change, commit));
                }
                microflow.AddFlow(new SequenceFlow(microflow, start, loop));
                microflow.AddFlow(new SequenceFlow(microflow, loop, end));
            });
            // Scopes are computed before the microflow becomes a document, as in the first test.
            microflow.Postprocess();
            module.AddDocument(microflow, false, info: new SilentProgressInfo());
            return microflow;
        }

        // The static assist's commit in a loop, SA005, is MXP005 in the built generation 031.
        // The controller's graph makes the analytics settings provider (066), which reads the Pro service's address
        // (appSettings "ProService") when it is made: it points at the stand-in of stubs/ProServiceServer.
        [Fact]
        public void TheStaticAssistFlagsACommitInALoopAndItsFixerMovesItOutWithUndo()
        {
            // The returned failure text, if any, becomes the assert's message, so the exception's
            // text shows in the test output.
            var failure = DeploymentTests.RunWithAppSettings(FlagAndFixACommitInALoop, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        /// <summary>
        /// RunApart turns any exception into the "failure" data that RunWithAppSettings returns.
        /// </summary>
        private static void FlagAndFixACommitInALoop() => RunApart(() =>
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            var microflow = AddLoopOverOrders(module, order, "CommitOrders", false);
            // Undo is on while the microflow is open in its editor.
            microflow.UndoManager.Enabled = true;

            var controller = app.Container.Resolve<IStaticCodeAnalysisController>();
            var found = controller.GetRecommendations(app.Project, new SilentProgressInfo()).Problems.ToList();
            // Single also checks that the loop raises exactly one commit-in-loop finding.
            var commitInLoop = found.Single(r => r.Code == "MXP005");

            var fixer = commitInLoop.GetFixersThatCanFix().Single();
            // Wait blocks until the fix is done, so the asserts see the changed microflow. The
            // updater comes from the container for this project.
            controller.FixAsync(fixer, commitInLoop, app.Container.Resolve<IUpdaterFactory>().Create(app.Project)).Wait();
            // The loop held only the commit: it is gone, and the commit, now of the whole list, stands in its place.
            Assert.Empty(microflow.GetAll<LoopedActivity>());
            Assert.Equal("OrderList", microflow.GetAll<ActionActivity>().Select(a => a.Action).OfType<CommitAction>().Single().CommitVariableName);
            // After the fix a new analysis no longer finds a commit in a loop.
            Assert.DoesNotContain(controller.GetRecommendations(app.Project, new SilentProgressInfo()).Problems, r => r.Code == "MXP005");

            // Undo works because it was enabled above. One undo brings back the loop and the
            // finding, so the whole fix was one undo step.
            microflow.UndoManager.Undo();
            Assert.Single(microflow.GetAll<LoopedActivity>());
            Assert.Contains(controller.GetRecommendations(app.Project, new SilentProgressInfo()).Problems, r => r.Code == "MXP005");
        });

        // A change in a loop that commits without events: the fix's one commit of the list after the loop runs no events either.
        [Fact]
        public void TheFixOfAChangeInALoopThatCommitsWithoutEventsCommitsTheListWithoutEvents()
        {
            var failure = DeploymentTests.RunWithAppSettings(FixAChangeCommittingWithoutEvents, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void FixAChangeCommittingWithoutEvents() => RunApart(() =>
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            // The string attribute gives the change an item to set, so it is a real change of
            // $IteratorOrder.
            var code = order.AddAttribute("Code", new StringAttributeType());
            var microflow = AddLoopOverOrders(module, order, "ChangeOrders", true);
            var change = microflow.GetAll<ActionActivity>().Select(a => a.Action).OfType<ChangeAction>().Single();
            UndoManager.Do(microflow, "commit without events", () =>
            {
                // The commit flag and the item are set in one undo step after the build, turning
                // the build's committing change into one without events.
                change.Commit = CommitEnum.YesWithoutEvents;
                change.Items.Add(new ChangeActionItem(change) { Attribute = code, Value = MicroflowExpression.FromString("'A'") });
            });

            var controller = app.Container.Resolve<IStaticCodeAnalysisController>();
            // MXP004 is the finding for a change in a loop that commits.
            var changeInLoop = controller.GetRecommendations(app.Project, new SilentProgressInfo()).Problems.Single(r => r.Code == "MXP004");
            controller.FixAsync(changeInLoop.GetFixersThatCanFix().Single(), changeInLoop, app.Container.Resolve<IUpdaterFactory>().Create(app.Project)).Wait();

            // The fix stops the change from committing inside the loop.
            Assert.Equal(CommitEnum.No, change.Commit);
            // The fix adds a commit of the whole list. It is found by its variable name, since the
            // loop's own commit of $IteratorOrder still exists.
            var listCommit = microflow.GetAll<ActionActivity>().Select(a => a.Action).OfType<CommitAction>().Single(c => c.CommitVariableName == "OrderList");
            Assert.False(listCommit.WithEvents);
        });

        // A change-list or list-operation step the assist offers, applied at a suggestion point, inserts that step.
        [Fact]
        public void AnAppliedChangeListOrListOperationSuggestionInsertsTheOfferedKind()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            var microflow = AddLoopOverOrders(module, order, "CommitOrders", false);
            // The finder lists the points of this microflow where a suggested activity can be
            // inserted.
            var finder = app.Container.Resolve<IObleVioSuggestionPointFinderFactory>().Create(microflow);

            // Clears $OrderList at the first suggestion point, placed at (500, 300).
            new ChangeListActionRecommendation(new ChangeListActionModel(ChangeFunctionType.Clear, MxType.PEList, MarsErrorHandlingType.Rollback), Option.Some("OrderList"))
                .Apply(new SuggestionPointView<ISuggestionPoint>(finder.GetSuggestionPoints().First(), new Location(500, 300)));
            // The points are asked for again, so the second insert uses the points as they are
            // after the first one.
            new ListOperationActionRecommendation(new ListOperationActionModel(MxType.PEList, MarsErrorHandlingType.Rollback, ListOperationType.Head), Option.Some("OrderList"))
                .Apply(new SuggestionPointView<ISuggestionPoint>(finder.GetSuggestionPoints().First(), new Location(500, 400)));

            var actions = microflow.GetAll<ActionActivity>().Select(a => a.Action).ToList();
            Assert.Equal(ChangeListActionOperation.Clear, actions.OfType<ChangeListAction>().Single().Type);
            // The list operation inserted is a Head.
            Assert.IsType<Head>(actions.OfType<ListOperationAction>().Single().Operation);
        }

        // The performance bot's pane (051) lists what the controller finds, less the best
        // practices its configuration (102) turns off.
        [Fact]
        public void ThePerformanceBotListsACommitInALoopAndLeavesOutAPracticeItsConfigurationTurnsOff()
        {
            var failure = DeploymentTests.RunWithAppSettings(ListWithAPracticeTurnedOff, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void ListWithAPracticeTurnedOff() => RunApart(() =>
        {
            using var app = TestApps.Create(TestApps.Core, "Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            // With the committing change first, the loop yields both the change-in-loop and the
            // commit-in-loop findings.
            AddLoopOverOrders(module, order, "ChangeAndCommitOrders", true);
            // As the configuration dialog turns a best practice off: in the app's user settings.
            app.Container.Resolve<IProjectUserSettingsManager>().GetPart<PerformanceBotConfiguration>(app.Project).AddDisabledBestPractices("MXP004");

            var retriever = app.Container.Resolve<IRecommendationsRetriever>();
            var shown = retriever.GetRecommendations(false);

            // With MXP004 turned off, one recommendation is shown.
            Assert.Single(shown);
            // The non-filtered list is asserted to hold exactly one recommendation, MXP005.
            Assert.Equal("MXP005", retriever.GetNonFilteredRecommendations().Single().Code);
        });

        // Runs a test in the settings' domain and hands back what failed.
        private static void RunApart(Action test)
        {
            try
            {
                // Any exception is caught, so the method returns normally and the caller reads the
                // failure from the AppDomain data, not from a throw.
                test();
            }
            catch (Exception e)
            {
                // The full exception text, with its stack trace, is kept under "failure".
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // While a microflow is edited, its assist service asks the suggestion service
        // (the stand-in of stubs/SuggestionServer) with the graph and context the code builds, and a suggestion point offers
        // the activities the service answers: the stand-in offers the kinds the microflow holds, here its loop and commit.
        [Fact]
        public void TheFlowSuggestionsAskTheServiceWithTheMicroflowAndOfferTheActivitiesItAnswers()
        {
            // Each server listens on its own free local port; using disposes both when the test
            // ends.
            using var service = new SuggestionServer.SuggestionServer($"http://localhost:{TestApps.FreeLocalPort()}/");

            using var signIn = new SignInServer.SignInServer($"http://localhost:{TestApps.FreeLocalPort()}/");

            // "ObleVioServiceBaseUrl" points the suggestion service at the local server and
            // "MxId3" points sign-in at the other server.
            var failure = DeploymentTests.RunWithAppSettings(SuggestForACommitLoop, ("ObleVioServiceBaseUrl", service.Address), ("MxId3", signIn.Address));

            Assert.True(failure == null, failure);
            // Exactly one request went to the predict path, and its body and authorization header
            // are kept for the asserts below.
            var (_, body, authorization) = service.Requests.Single(r => r.Path == "/mars/predict/4");
            // The bearer token carries the user signed in inside the run, so the request was made
            // as that user.
            Assert.Equal("tester@example.com", SignInTests.BearerUser(authorization));
            // The request body holds the microflow's graph with at least one object.
            Assert.NotEmpty(JObject.Parse(body)["microflowGraph"]["objects"]);
        }

        private static void SuggestForACommitLoop()
        {
            // Null until the app exists, so the finally cleans up only an app that was created.
            TestApps app = null;
            try
            {
                app = TestApps.Create("Orders", "Sales");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var order = ((DomainModel)module.DomainModel).AddEntity("Order");
                var microflow = AddLoopOverOrders(module, order, "CommitOrders", false);
                // Signs in before the assist service is made, so its request to the service
                // carries that user.
                SignInTests.SignIn(app.Container, "tester@example.com");

                // As the microflow editor's assist view makes them for the open microflow.
                var finder = app.Container.Resolve<IObleVioSuggestionPointFinderFactory>().Create(microflow);
                using var assist = app.Container.Resolve<IAssistServiceFactory>().Create(microflow, finder);
                // Blocks until the service has answered and the suggestions are updated.
                assist.UpdateSuggestions().GetAwaiter().GetResult();

                // A recommendation without a source gives null here. OfType in the assert drops
                // those nulls before it looks for the commit.
                var offered = finder.GetSuggestionPoints().SelectMany(assist.GetRecommendations).Select(b => b.Source?.MxObject.ActivityType);
                Assert.Contains(ActivityType.CommitObjectAction, offered.OfType<ActivityType>());
            }
            catch (Exception e)
            {
                // Same recording as RunApart. This method does not use RunApart because it also
                // needs the finally below.
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                if (app != null)
                {
                    // Signs out and saves the settings before the app is disposed.
                    DeploymentTests.SignOutAndSaveSettings(app.Container);
                    app.Dispose();
                }
            }
        }

        [Fact]
        public void AnOnnxModelIsMappedToInputAndOutputEntitiesAndOneThatDoesNotLoadGivesAnError()
        {
            using var app = TestApps.Create("MlApp");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var importer = app.Container.Resolve<IMLKitModelFileImporter>();

            // The model file sits in the app's directory, and the second import rewrites the same
            // file.
            var modelFile = Path.Combine(app.Directory, "identity.onnx");
            WriteIdentityModel(modelFile);
            var mapping = module.CreateDocumentNoPrompt<MLMappingDocument>("Scorer", save: true);
            // The result has a value only on failure. Item1 is the message and Item2 the severity.
            var result = importer.ImportFile(modelFile, mapping, null);

            // On failure the import's message becomes the assert's message.
            Assert.False(result.HasValue, result.HasValue ? result.Value.Item1 : "");
            Assert.Equal("features", mapping.MlModelMappings.Input.Mappings.Single().TensorName);
            Assert.Equal("scores", mapping.MlModelMappings.Output.Mappings.Single().TensorName);
            var entities = module.DomainModel.Entities.Select(e => e.Name).ToList();
            // Both entity names are built from the mapping document's name, Scorer.
            Assert.Contains("ML_Input_Entity_Scorer", entities);
            Assert.Contains("ML_Output_Entity_Scorer", entities);

            // A changed model of the same file name, imported again, replaces the project's copy.
            WriteIdentityModel(modelFile, "labels");
            // The second import succeeds and replaces the output mapping with the new tensor name.
            Assert.False(importer.ImportFile(modelFile, mapping, null).HasValue);
            Assert.Equal("labels", mapping.MlModelMappings.Output.Mappings.Single().TensorName);

            var brokenFile = Path.Combine(app.Directory, "broken.onnx");
            // Five bytes that do not parse as an ONNX model.
            File.WriteAllBytes(brokenFile, new byte[] { 1, 2, 3, 4, 5 });
            var broken = module.CreateDocumentNoPrompt<MLMappingDocument>("Broken", save: true);
            var error = importer.ImportFile(brokenFile, broken, null);

            Assert.True(error.HasValue);
            // A model that does not load is reported as an error, not as a warning.
            Assert.Equal(ProblemSeverity.Error, error.Value.Item2);
        }
    }
}
