/*
 * Encodes an event as a drag data string. The source is either a parsed event definition with an
 * API identifier, or an integration-pane API with a business event, and each path carries the
 * qualified service name. The helper then turns such a string back into a draggable object for the
 * model.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using IApi = Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults.IApi;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

interface IDragDataHelper
{
    string CreateDragDataString(EventDefinitionModel eventDefinitionModel, IQualifiedName<IBusinessEventService> serviceName, string apiIdentifier);

    string CreateDragDataString(IApi api, BusinessEvent businessEvent, IQualifiedName<IBusinessEventService> serviceName);

    /// <summary>
    /// The events cache is passed as a function rather than an instance, so the helper obtains it
    /// through the call only when it invokes that function.
    /// </summary>
    IDraggable CreateDragObject(IModel model, Func<IEventsCache> getCache, string dragData, IApiSource apiSource);
}
