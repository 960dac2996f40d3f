/*
 * Generates model artifacts that implement an event from a parsed definition inside a service
 * document, with publish and subscribe variants.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService;

/// <summary>
/// This service handles both defining linked subscribe microflows and publish message actions.
/// It does not handle adding events from Async API contracts.
/// </summary>
public interface IEventImplementationService
{
    void AddPublishEventImplementation(IModel model, EventDefinitionModel message, IBusinessEventService document,
        string entityName = null);

    /// <summary>
    /// This overload takes the target domain model and the location for the generated entity
    /// explicitly; entityName is optional and defaults to null.
    /// </summary>
    void AddPublishEventImplementation(IModel model, EventDefinitionModel message, IBusinessEventService document,
        IDomainModel domainModel, Location domainModelLocation, string entityName = null);

    void AddSubscribeEventImplementation(IModel model, EventDefinitionModel message, IBusinessEventService document,
        string microflowName = null, string entityName = null);

    /// <summary>
    /// Unlike the shorter subscribe overload, this one returns the microflow it created. The
    /// microflow and entity names are optional and default to null.
    /// </summary>
    IMicroflow AddSubscribeEventImplementation(IModel model, EventDefinitionModel message, IBusinessEventService document, IDomainModel domainModel,
        Location domainModelLocation, string microflowName = null, string entityName = null);

    /// <summary>
    /// Turns a proposed name into a document name that is unique for the given service.
    /// </summary>
    string GetUniqueDocumentName(string proposedName, IBusinessEventService service);
}
