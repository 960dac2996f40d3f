/*
 * Looks up a service document together with its parsed definition by integration API or by
 * qualified document name; the nullable tuple lets a lookup report no match.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

public interface IEventsCache
{
    (IBusinessEventService, DefinitionModel)? FindService(IApi api);
    (IBusinessEventService, DefinitionModel)? FindService(string qualifiedServiceDocumentName);
}
