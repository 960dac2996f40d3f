using System;
using System.IO;
using System.Linq;
using Google.Protobuf;
using Onnx;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.ObleVio.MLKit;
using Zenranix.Modeler.ObleVio.MLKit.Import;

namespace Zenranix.Modeler.Tests
{
    public class AssistTests
    {
        // The flow objects draw with the colour scheme: its tables and the light theme, as the start sets them.
        static AssistTests()
        {
            try
            {
                StylesInitializer.InitColorScheme();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
            ThemeManager.Init(Theme.Light);
        }

        // A one-node ONNX model (Identity over a float [1,3] tensor) written for the test.
        private static void WriteIdentityModel(string path)
        {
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
            graph.Node.Add(new NodeProto { OpType = "Identity", Input = { "features" }, Output = { "scores" } });
            graph.Input.Add(Tensor("features"));
            graph.Output.Add(Tensor("scores"));
            var model = new ModelProto { IrVersion = 8, Graph = graph };
            model.OpsetImport.Add(new OperatorSetIdProto { Domain = "", Version = 13 });
            File.WriteAllBytes(path, model.ToByteArray());
        }

        // An inspection run as the bot's pane starts one: nothing cancels it.
        private sealed class UncancelledProgress : IBestPracticeBotProgress
        {
            public bool IsInspectionCancelled => false;
            public Zenranix.Modeler.Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason CancelledReason =>
                Zenranix.Modeler.Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason.NotCancelled;
            public void ReportMessage(string message) { }
        }

        [Fact(Skip = "Both detectors flag the app (MXP012, MXP014), but the bot's controller doesn't resolve: its filter " +
                     "SuppressedRecommendationsFilter needs IBestPracticeSuppressionController, whose one implementation (099 " +
                     "BestPracticeSuppressionController) waits on PerformanceBotSuppressionExtensions, which matches page " +
                     "suppressions against 123's Page (not yet)")]
        public void TheBestPracticeBotFlagsARepeatedAndAnEarlyCommitAndLeavesOutTheSuppressedOne()
        {
            using var app = TestApps.Create("Orders", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var order = ((DomainModel)module.DomainModel).AddEntity("Order");
            // Start, two commits of the parameter $Order, seventeen changes that don't commit, end: 20 flows, so
            // the commits stand 18 and 19 steps before the end (MXP014's threshold is 7) and $Order is
            // committed twice on one path (MXP012).
            var microflow = new Microflow(module, "ProcessOrder");
            microflow.Init();
            UndoManager.Do(microflow, "build", () =>
            {
                var objects = microflow.ObjectCollection;
                var start = microflow.GetAll<StartEvent>().Single();
                var end = microflow.GetAll<EndEvent>().Single();
                microflow.RemoveFlow(microflow.Flows.Single());
                objects.AddMicroflowObject(new MicroflowParameter(objects, new Location(100, 0), "Order", DataType.Object(order)));
                IMicroflowObject previous = start;
                for (var i = 0; i < 19; i++)
                {
                    var activity = new ActionActivity(objects, new Location(100 * i, 100), "Activity" + i);
                    activity.Action = i < 2
                        ? new CommitAction(activity) { CommitVariableName = "Order" }
                        : new ChangeAction(activity) { ChangeVariableName = "Order" };
                    objects.AddMicroflowObject(activity);
                    microflow.AddFlow(new SequenceFlow(microflow, previous, activity));
                    previous = activity;
                }
                microflow.AddFlow(new SequenceFlow(microflow, previous, end));
            });
            // The variables in scope of each activity, as the editor computes them after a change.
            microflow.Postprocess();
            module.AddDocument(microflow, false, info: new SilentProgressInfo());

            var bot = app.Container.Resolve<IBestPracticeBotController>();
            var context = new BestPracticeBotContext(app.Project, app.Container.Resolve<IBestPracticeBotModuleProvider>(),
                app.Project.CollectUsages(), new UncancelledProgress(), BestPracticeBotRunKind.Test, new string[0]);
            var found = bot.PerformNewAnalysis(context).Recommendations;
            Assert.Contains(found, r => r.Code == "MXP012");
            Assert.Contains(found, r => r.Code == "MXP014");

            app.Container.Resolve<IBestPracticeSuppressionController>().AddSuppression(found.Single(r => r.Code == "MXP012"));

            Assert.DoesNotContain(bot.GetRecommendations(), r => r.Code == "MXP012");
            Assert.Contains(bot.GetRecommendations(), r => r.Code == "MXP014");
            Assert.Equal("MXP012", bot.GetSuppressedRecommendations().Single().Code);
        }

        [Fact]
        public void AnOnnxModelIsMappedToInputAndOutputEntitiesAndOneThatDoesNotLoadGivesAnError()
        {
            using var app = TestApps.Create("MlApp");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var importer = app.Container.Resolve<IMLKitModelFileImporter>();

            var modelFile = Path.Combine(app.Directory, "identity.onnx");
            WriteIdentityModel(modelFile);
            var mapping = module.CreateDocumentNoPrompt<MLMappingDocument>("Scorer", save: true);
            var result = importer.ImportFile(modelFile, mapping, null);

            Assert.False(result.HasValue, result.HasValue ? result.Value.Item1 : "");
            Assert.Equal("features", mapping.MlModelMappings.Input.Mappings.Single().TensorName);
            Assert.Equal("scores", mapping.MlModelMappings.Output.Mappings.Single().TensorName);
            var entities = module.DomainModel.Entities.Select(e => e.Name).ToList();
            Assert.Contains("ML_Input_Entity_Scorer", entities);
            Assert.Contains("ML_Output_Entity_Scorer", entities);

            var brokenFile = Path.Combine(app.Directory, "broken.onnx");
            File.WriteAllBytes(brokenFile, new byte[] { 1, 2, 3, 4, 5 });
            var broken = module.CreateDocumentNoPrompt<MLMappingDocument>("Broken", save: true);
            var error = importer.ImportFile(brokenFile, broken, null);

            Assert.True(error.HasValue);
            Assert.Equal(ProblemSeverity.Error, error.Value.Item2);
        }
    }
}
