using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;

/// <summary>
/// Allows to visualize an api source in Integration View's API Toolbox
/// </summary>
public abstract class ApiVisualizerExtension : UIExtensionBase
{
    /// <summary>
    /// Gets the unique id of an api that will be stored in the model
    /// </summary>
    public abstract string Id { get; }

    /// <summary>
    /// Gets the api created from the app documents and static images of the api.
    /// </summary>
    public abstract (IEnumerable<ViewSpec.IApi> Apis, IDictionary<string, StudioProImage> Images) UsedInApp();

    /// <summary>
    /// Gets the images used in the api.
    /// <para/>
    /// Given image name will need to be set in GetImageName() method of the ApiElementGroup/Parameter/NamedParameter.
    /// </summary>
    public abstract IDictionary<string, StudioProImage> StaticImages { get; }

    /// <summary>
    /// Gets the type of api source that this visualizer can handle (e.g 'apiSource.myDataSource'). If the value is null, the visualizer will not appear as an option in the integration view's new api form.
    /// <para/>
    /// If this value is not null, then <see cref="VisualizeSearchResult"/> and <see cref="VisualizeLoadApiResult"/> must be overriden
    /// </summary>
    public virtual string? HandlesType => null;

    /// <summary>
    /// Gets the context menu item extensions for specific api.
    /// <para/>
    /// If no context menu items are needed, just return `[]`.
    /// </summary>
    /// <param name="context">The unique context of the api of the document the request is invoked from. Allows to handle context menu visibility specific to a certain document.</param>
    public abstract IEnumerable<MenuViewModelBase> GetContextMenu(string context);

    /// <summary>
    /// Gets the drag source for an api service
    /// <para/>
    /// To return an implementation, use the function <see cref="StudioPro.UI.IntegrationOverview.SearchResults.DragData.New(string, object)"/>
    /// </summary>
    /// <param name="dragData">The drag string of the api service item.</param>
    /// <param name="apiSource">The api source.</param>
    public abstract IDraggable CreateDragObject(string dragData, IApiSource apiSource);

    /// <summary>
    /// Creates a cache object that will be passed to <see cref="VisualizeSearchResult"/>, <see cref="VisualizeLoadApiResult"/> and <see cref="VisualizeSearchResult"/>.
    /// </summary>
    /// <returns>Optionally create a cache object. Can be null.</returns>
    public virtual object? CreateCache() => null;

    /// <summary>
    /// Gets the visual representation for a service.
    /// </summary>
    /// <param name="api">Api details extracted from the api document and the <see cref="apiSource" /></param>
    /// <param name="searchResultDetails">Additional details of the search result.</param>
    /// <param name="httpClient">Http client provided by the host.</param>
    /// <param name="cache">The cache object created in <see cref="CreateCache" />.</param>
    /// <exception cref="NotImplementedException">This method must be implemented when <see cref="HandlesType"/> is not null.</exception>
    public virtual Task<(ViewSpec.IApi Api, IDictionary<string, StudioProImage> ApiSourceImages)> VisualizeSearchResult(SearchResults.IApi api, IApiSearchResultDetails searchResultDetails,
        HttpClient httpClient, object? cache) =>
        throw new NotImplementedException("This method must be implemented when HandlesType is not null");

    /// <summary>
    /// Gets a collection of operations that have been loaded into the given api.
    /// </summary>
    /// <param name="loadApiResult">The load api result</param>
    /// <exception cref="NotImplementedException">This method must be implemented when <see cref="HandlesType"/> is not null.</exception>
    public virtual IEnumerable<IApiElementGroup> VisualizeLoadApiResult(ILoadApiResult loadApiResult) => throw new NotImplementedException("This method must be implemented when HandlesType is not null");
}
