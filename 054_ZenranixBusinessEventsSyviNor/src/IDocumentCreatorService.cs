using System.Diagnostics.CodeAnalysis;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;

namespace Zenranix.BusinessEvents.SyviNor;

/// <summary>
/// Creates business event service documents from a template, a file or a discovered API.
/// </summary>
interface IDocumentCreatorService
{
    /// <summary>
    ///     Create a service from an empty template
    /// </summary>
    IBusinessEventService CreateService(IModel model, IFolderBase folderBase, string name);

    /// <summary>
    ///     Create a service from an existing Async API service document
    /// </summary>
    IBusinessEventService ImportService(IModel model, IFolderBase folderBase, string name, string filePath);

    /// <summary>
    ///     Create a service from a discovered API
    /// </summary>
    (IBusinessEventService service, DefinitionModel definitionModel) CreateServiceFromApiAndContract(IModel model,
        IFolderBase folderBase, IApi api, string contract);

    /// <summary>
    /// The parameter named module is typed IFolderBase, so any folder can be passed.
    /// </summary>
    bool IsDocumentNameAvailable(string documentName, IFolderBase module);
}
