using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Pages;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Overview pages of entities and the web navigation for extensions: the IDE does not make
    /// these for extensions yet, so the calls refuse.
    /// </summary>
    [Service]
    public class PageGenerationService : IPageGenerationService, INavigationManagerService
    {
        public IEnumerable<IPage> GenerateOverviewPages(IModule module, IEnumerable<IEntity> entities, bool generateIndexSnippet = false) =>
            throw ExtensionServices.NoAppModel();

        public void PopulateWebNavigationWith(IModel model, params (string MenuCaption, IPage Page)[] pages) => throw ExtensionServices.NoAppModel();
    }
}
