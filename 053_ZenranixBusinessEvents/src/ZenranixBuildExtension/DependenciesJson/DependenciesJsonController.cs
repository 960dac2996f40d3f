/*
 * Adds service entries to the deployment dependencies.json under the project root. The expected
 * sequence is: read the file with ReadDependenciesJson, pass the JObject to
 * UpdateDependenciesJson, then save it with WriteDependenciesJson. Published entries come from
 * owned service definitions that have a publishable or subscribable message. Consumed entries come
 * from imported documents and list only the events used by the app's operations. Each entry embeds
 * an AsyncAPI contract that the injected IExport generates and serializes. The update appends to
 * the JObject in place and does not check for entries already present.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.DependenciesJson
{
    public class DependenciesJsonController
    {
        /// <summary>
        /// This is the only version; GetDependenciesJsonService maps it to the serviceType string.
        /// </summary>
        public enum ServiceVersion
        {
            BusinessEvents2_0
        }

        private readonly List<DocumentOperations> consumedDocumentOperations;
        private readonly List<IBusinessEventService> serviceDefinitions;
        private readonly IExport export;
        private readonly string dependenciesJsonPath;

        public DependenciesJsonController(List<DocumentOperations> consumedDocumentOperations, List<IBusinessEventService> serviceDefinitions, IExport export, string RootDirectoryPath)
        {
            this.consumedDocumentOperations = consumedDocumentOperations;
            this.serviceDefinitions = serviceDefinitions;
            this.export = export;
            // The path is built with forward slashes, so a root of "C:/app" gives
            // "C:/app/deployment/model/dependencies.json".
            dependenciesJsonPath = RootDirectoryPath + "/deployment/model/dependencies.json";
        }

        public JObject ReadDependenciesJson()
        {
            // File.OpenText throws if the file is missing. The cast below throws
            // InvalidCastException if the top-level JSON value is not an object.
            using var streamReader = File.OpenText(dependenciesJsonPath);
            using var jsonReader = new JsonTextReader(streamReader);

            return (JObject)JToken.ReadFrom(jsonReader);
        }

        public void UpdateDependenciesJson(JObject dependenciesJson)
        {
            // Both arrays are looked up before anything is added, so a document missing either one
            // throws while still unchanged.
            var dependenciesJsonPublishedArray = (JArray?)dependenciesJson.SelectToken("published");
            if (dependenciesJsonPublishedArray == null)
            {
                throw new InvalidOperationException("published array not found in dependencies.json file");
            }

            var dependenciesJsonConsumedArray = (JArray?)dependenciesJson.SelectToken("consumed");
            if (dependenciesJsonConsumedArray == null)
            {
                throw new InvalidOperationException("consumed array not found in dependencies.json file");
            }

            foreach (var businessEventService in serviceDefinitions
                .Where(i => Utils.IsOwnerOfDefinition(i) && i.Definition != null && i.Definition.GetChannels()
                    .SelectMany(k => k.GetMessages()).Any(x => x.CanSubscribe || x.CanPublish)))
            {
                var contractModel = new DefinitionModel(businessEventService);

                // The flag filter is applied again per event: a service passes the outer filter if
                // any message qualifies, but individual events may still have neither flag.
                var dependenciesJsonService = GetDependenciesJsonService(contractModel,
                    contractModel.Events.Where(i => i.CanSubscribe || i.CanPublish).ToList(),
                    ServiceVersion.BusinessEvents2_0);

                dependenciesJsonPublishedArray.Add(dependenciesJsonService);
            }

            foreach (var documentOperations in consumedDocumentOperations)
            {
                var events = GetUsedEvents(documentOperations.ContractFromDocument, documentOperations.PublishOperations, documentOperations.SubscribeOperations).ToList();

                // A document whose operations use none of its events is skipped, so no consumed
                // entry with an empty contract is added.
                if (events.Any())
                {
                    var dependenciesJsonService = GetDependenciesJsonService(documentOperations.ContractFromDocument, events,
                    ServiceVersion.BusinessEvents2_0);

                    dependenciesJsonConsumedArray.Add(dependenciesJsonService);
                }
            }
        }

        public void WriteDependenciesJson(JObject dependenciesJson)
        {
            // File.CreateText replaces any existing content, so the whole updated object is
            // written back.
            using var streamWriter = File.CreateText(dependenciesJsonPath);
            var jsonSerializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            jsonSerializer.Serialize(streamWriter, dependenciesJson);
        }


        /// <summary>
        /// Returns the dependencies json service
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public JObject GetDependenciesJsonService(DefinitionModel serviceContract, List<EventDefinitionModel> events, ServiceVersion serviceVersion)
        {
            // The contract type is the fixed label "AsyncAPI 2". Its value is the generated
            // AsyncAPI model, limited to the given events and serialized to a JSON string, so it
            // is embedded as text rather than as nested JSON.
            var contract = new Contract
            {
                type = "AsyncAPI 2",
                value = export.SerializeAsyncApiModelToJson(export.GenerateAsyncApiModel(serviceContract, events))
            };

            var dependenciesJsonService = new ServiceModelDependenciesJson
            {
                name = serviceContract.ServiceName,
                version = "1.0.0",
                serviceType = serviceVersion switch
                {
                    ServiceVersion.BusinessEvents2_0 => "BusinessEvents 2.0",
                    _ => throw new ArgumentOutOfRangeException(nameof(serviceVersion), serviceVersion, null)
                },
                contracts = new List<Contract> { contract }
            };

            // The lower-case property names of ServiceModelDependenciesJson become the JSON keys:
            // name, version, serviceType and contracts.
            return JObject.FromObject(dependenciesJsonService);
        }

        private static IEnumerable<EventDefinitionModel> GetUsedEvents(DefinitionModel contractModel, List<EventOperation> publish, List<EventOperation> subscribe)
        {
            // Only the event models referenced by the operations are kept, to test membership
            // below.
            var publishEvents = publish.Select(i => i.Model).ToList();
            var subscribeEvents = subscribe.Select(i => i.Model).ToList();

            return contractModel.Events
                .Select(contractEvent =>
                {
                    // Each contract event is rebuilt from the two membership results, and Contains
                    // relies on the equality of EventDefinitionModel. An event kept by neither
                    // flag becomes null and is filtered out, so only events that an operation
                    // refers to remain.
                    var model = new EventDefinitionModel(contractEvent, publishEvents.Contains(contractEvent), subscribeEvents.Contains(contractEvent));
                    return model.CanSubscribe || model.CanPublish ? model : null;
                })
                .Where(i => i != null);
        }
    }
}
