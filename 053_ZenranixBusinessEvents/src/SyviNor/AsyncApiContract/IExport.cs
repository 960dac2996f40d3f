/*
 * Declares how to turn a service contract and its events into an AsyncAPI model, and how to write
 * that model out as YAML or JSON text.
 */
using System.Collections.Generic;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

public enum OperationType
{
    Subscribe,
    Publish
}

public interface IExport
{
    string SerializeAsyncApiModelToYaml(AsyncApiModel asyncApiModel);

    string SerializeAsyncApiModelToJson(AsyncApiModel asyncApiModel);

    PayloadModel EventToPayload(EventDefinitionModel evt);

    /// <summary>
    /// Takes an explicit event list next to the service contract model.
    /// </summary>
    AsyncApiModel GenerateAsyncApiModel(DefinitionModel serviceContractModel, List<EventDefinitionModel> events);

    AsyncApiModel GenerateAsyncApiModel(DefinitionModel serviceContractModel);
}
