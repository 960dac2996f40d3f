using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Pages;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Overview pages of entities and the web navigation for extensions: the explorer's overview
    /// pages generator, and the navigation generation service's menu items in the responsive web
    /// profile.
    /// </summary>
    [Service]
    public class PageGenerationService : IPageGenerationService, INavigationManagerService
    {
        private readonly Projects.ProjectExplorers.IOverviewPagesGenerator overviewPagesGenerator;
        private readonly INavigationGenerationService navigationGenerationService;

        public PageGenerationService(Projects.ProjectExplorers.IOverviewPagesGenerator overviewPagesGenerator, INavigationGenerationService navigationGenerationService)
        {
            this.overviewPagesGenerator = overviewPagesGenerator;
            this.navigationGenerationService = navigationGenerationService;
        }

        /// <summary>
        /// The overview pages the generator adds to the module: the pages it adds that take no parameter (the
        /// edit page it also makes takes the object it edits). The IDE's generator makes no index snippet.
        /// </summary>
        public IEnumerable<IPage> GenerateOverviewPages(IModule module, IEnumerable<IEntity> entities, bool generateIndexSnippet = false)
        {
            var ideModule = (Core.IModule)ExtensionModel.OriginalOf(module);
            var before = new HashSet<object>(module.GetDocuments().Select(ExtensionModel.OriginalOf));
            foreach (var entity in entities)
            {
                overviewPagesGenerator.GenerateOverviewPages(ideModule, (DomainModels.IEntity)ExtensionModel.OriginalOf(entity));
            }

            return module.GetDocuments().OfType<IPage>()
                .Where(page => !before.Contains(ExtensionModel.OriginalOf(page)) && !((WebUI.Forms.Documents.Pages.Page)ExtensionModel.OriginalOf(page)).Parameters.Any())
                .ToList();
        }

        public void PopulateWebNavigationWith(IModel model, params (string MenuCaption, IPage Page)[] pages) =>
            navigationGenerationService.AddPagesToNavigationProfile(((ExtensionModel)model).Project,
                pages.Select(page => (page.MenuCaption, (WebUI.Forms.Documents.Pages.Page)ExtensionModel.OriginalOf(page.Page))).ToArray());
    }
}
