using System.IO;
using System.Linq;
using Google.Protobuf;
using Onnx;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ObleVio.MLKit;
using Zenranix.Modeler.ObleVio.MLKit.Import;

namespace Zenranix.Modeler.Tests
{
    public class AssistTests
    {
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

        [Fact(Skip = "The mapper saves the mapping and the domain model through StorageUI, whose progress dialog (an Eto Dialog) " +
                     "can't be made under Mono: Eto's Platform.RegisterAssembly reads Zenranix.Modeler's assembly attributes, " +
                     "and its generated WPF ones (PresentationCore) do not load")]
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
