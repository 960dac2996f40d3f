/*
 * Creates a business event service document in the given folder of the model and returns the new
 * service, so the caller can keep working with it.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor;

interface IDocumentCreatorController
{
    IBusinessEventService CreateServiceDocument(IModel model, IFolderBase folderBase);
}
