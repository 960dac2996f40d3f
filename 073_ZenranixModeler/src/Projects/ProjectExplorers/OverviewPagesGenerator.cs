using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    /// <summary>
    /// The explorer's overview pages of an entity, made with the page generators of the web UI
    /// and without asking anything: an edit page (entity name plus "_NewEdit", the name the go-to
    /// page generator also gives it, with a parameter of the entity) in the first web pop-up layout, and an overview page (entity
    /// name plus "_Overview") in the first responsive web layout, holding a data grid of the
    /// entity whose New and Edit buttons open the edit page. Both are added to the module and
    /// saved. An edit page of that name that the module already has is used as it is. Entities
    /// that are not persistable have no objects in the database to list and get no pages.
    /// </summary>
    [Service]
    internal class OverviewPagesGenerator : IOverviewPagesGenerator
    {
        private readonly IPageInstantiator pageInstantiator;
        private readonly IDialogs dialogs;

        public OverviewPagesGenerator(IPageInstantiator pageInstantiator, IDialogs dialogs)
        {
            this.pageInstantiator = pageInstantiator;
            this.dialogs = dialogs;
        }

        public void GenerateOverviewPages(IModule module, IEntity entity)
        {
            if (!entity.Persistable)
                return;

            var project = module.GetProject();
            var languageCode = project.Settings.LanguageSettings.DefaultLanguageCode;
            var layouts = project.GetDocuments<Layout>()
                .Where(layout => layout.GetPlatform() == SupportedPlatform.Web)
                .OrderBy(layout => layout.Name)
                .ToList();
            var contentLayout = layouts.FirstOrDefault(layout => layout.LayoutType == LayoutType.Responsive);
            if (contentLayout == null)
            {
                dialogs.Warning($"No overview pages were generated for {entity.Name}: the app has no responsive web layout.");
                return;
            }
            var popupLayout = layouts.FirstOrDefault(layout => layout.IsPopup) ?? contentLayout;

            var pageNames = module.GetDocuments(true, true).Select(document => document.Name).ToList();
            var editPageName = entity.Name + "_NewEdit";
            var editPage = module.GetDocuments(true, true).OfType<Page>().FirstOrDefault(page => page.Name == editPageName);
            if (editPage == null)
            {
                editPage = pageInstantiator.InstantiatePage(module, editPageName, popupLayout, FindTemplate(project, typeof(EditPageTemplateType)), languageCode,
                    page => DecorateEditPage(page, entity, languageCode));
                module.AddDocument(editPage, true, true);
                pageNames.Add(editPageName);
            }

            var overviewPageName = NameProviderUtil.UniqueName(entity.Name + "_Overview", pageNames);
            var overviewPage = pageInstantiator.InstantiatePage(module, overviewPageName, contentLayout, new Option<PageTemplateItem>(), languageCode,
                page => DecorateOverviewPage(page, entity, editPage, languageCode));
            module.AddDocument(overviewPage, true, true);
        }

        /// <summary>
        /// The edit page's data view (the template's, else a new one) gets an input per attribute
        /// and save and cancel buttons.
        /// </summary>
        private static void DecorateEditPage(Page page, IEntity entity, string languageCode)
        {
            if (!page.GetAllStorageObjects<DataView>().Any())
                page.MainWidget = new DataView(page);
            EditPageGenerator.DecoratePage(page, entity, languageCode, true);
            // The page takes the object it edits: a parameter of the entity, the source of its data view.
            var parameter = (PageParameter)page.AddParameterFor(entity.Identifier);
            foreach (var source in page.GetAllStorageObjects<DataViewSource>().Where(source => source.EntityPath is RootEntityPath))
                source.SetPageParameter(parameter);
            PageGeneratorUtil.FixElementNames(page);
        }

        private static void DecorateOverviewPage(Page page, IEntity entity, Page editPage, string languageCode)
        {
            var entityCaption = StringUtil.TitleCase(StringUtil.DeCamelCase(entity.Name, false), System.Array.Empty<string>());
            page.TitleText.Set(languageCode, entityCaption + " Overview");

            var dataGrid = new DataGrid(page);
            page.MainWidget = dataGrid;
            dataGrid.DataSource = new GridXPathSource(dataGrid, new RootEntityPath(entity));
            GridGenerator.GenerateContents(dataGrid, entity, languageCode);

            // The generated New button and the open-page (Edit or View) button open the edit page.
            foreach (var newButton in dataGrid.ControlBar.Items.OfType<GridNewButton>())
                newButton.Entity = entity;
            GridNewButton.SetTargetPageForButtonsIn(editPage, dataGrid.ControlBar);
            foreach (var openPageAction in dataGrid.ControlBar.Items.OfType<GridActionButton>().Select(button => button.Action).OfType<OpenPageClientAction>())
                openPageAction.PageSettings.PageId = editPage.Identifier;
            PageGeneratorUtil.FixElementNames(page);
        }

        /// <summary>
        /// The first web page template of the given type in the project, as the page creator picks
        /// one; none when the project has no such template.
        /// </summary>
        private static Option<PageTemplateItem> FindTemplate(IProject project, System.Type templateType)
        {
            var template = project.GetDocuments<PageTemplate>()
                .Where(t => t.TemplateType != null && t.TemplateType.GetType() == templateType && t.GetPlatform() == SupportedPlatform.Web)
                .OrderBy(t => t.Name)
                .FirstOrDefault();
            return template == null ? new Option<PageTemplateItem>() : Option.From(new PageTemplateItem(template));
        }
    }
}
