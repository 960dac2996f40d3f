/*
 * Hooks business events into the build in two phases. Before the build it collects the operations
 * of every business events document and every service document, calls
 * ReplaceAllDummyPublishJavaActions, adds startup and shutdown handling when needed, and removes
 * the business events documents from the model. After generation it uses the collected state to
 * read, update and write the dependencies JSON in the project directory.
 */
using System.ComponentModel.Composition;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.BusinessEvents.ZenranixBuildExtension.DependenciesJson;
using Zenranix.StudioPro.ExtensionsAPI.Build;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    [Export(typeof(BuildExtension))]
    public class BusinessEventsBuildProvider : BuildExtension
    {
        private readonly IModelGenerator modelGenerator;
        private readonly IExport export;

        private readonly IOperationImplementations operationImplementations;

        [ImportingConstructor]
        public BusinessEventsBuildProvider(IModelGenerator modelGenerator, IExport export, IOperationImplementations operationImplementations)
        {
            this.modelGenerator = modelGenerator;
            this.export = export;
            this.operationImplementations = operationImplementations;
        }

        /// <summary>
        /// Carries what was read before the build to PostProcessGenerationResult, because the
        /// business events documents are gone from the model by then.
        /// </summary>
        public class BuildState
        {
            public List<DocumentOperations> DocumentOperations { get; set; }
            public List<IBusinessEventService> AllServiceDefinitions { get; set; }
        }


        public override object ProcessModelBeforeBuild(IModel model)
        {
            var documents = modelGenerator.GetAllBusinessEventsDocuments(model);
            var documentOperations = documents.Select(operationImplementations.GetDocumentOperations).ToList();
            var buildState = new BuildState
            {
                DocumentOperations = documentOperations,
                AllServiceDefinitions = modelGenerator.GetAllServiceDocuments(model.Root).ToList()
            };
            if (documentOperations.Any())
            {
                modelGenerator.ReplaceAllDummyPublishJavaActions(
                    model, documentOperations, out var replaced);

                // Startup and shutdown setup is added when a publish action was replaced or any
                // document has subscribe operations; with neither, nothing is added.
                if (replaced || documentOperations.Any(i => i.SubscribeOperations.Any()))
                {
                    modelGenerator.SetupApplicationStartupAndShutdown(
                        model, documentOperations);
                }
            }



            // Removal comes last because every step above reads these documents.
            if (documents.Any())
            {
                modelGenerator.RemoveDocumentsFromModel(model, documents, "Remove business events documents");
            }
            return buildState;
        }

        public override void PostProcessGenerationResult(IModel model, object buildState)
        {
            // The cast needs the object returned by ProcessModelBeforeBuild; any other value
            // throws InvalidCastException.
            var buildStateValue = (BuildState)buildState;

            var documentOperations = buildStateValue.DocumentOperations;
            var all = buildStateValue.AllServiceDefinitions;

            if (documentOperations.Any() || all.Any()) 
            {
                var jsonController = new DependenciesJsonController(documentOperations, all, export, model.Root.DirectoryPath);
                // Read, update and write work on the same object in this order, so the file is
                // written only after the update.
                var jobj = jsonController.ReadDependenciesJson();
                jsonController.UpdateDependenciesJson(jobj);
                jsonController.WriteDependenciesJson(jobj);
            }
        }
    }
}
