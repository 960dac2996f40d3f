/*
 * Generates and saves a web page used as an entity's tooltip. It is built from the edit page
 * template and named after the entity plus "_Tooltip". DataViewGenerator decorates it, and a
 * callback then turns its data view into a read-only display.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration;

public static class TooltipPageGenerator
{
    /// <summary>
    /// The platform is always Web, whatever the caller targets; the Option from CreateAndSavePage
    /// is returned unchanged.
    /// </summary>
    public static Option<Page> Generate(IFolder container, [NotNull] IEntity entity, string languageCode)
    {
        // The page creator is resolved from the service locator on every call.
        var pageCreator = ServiceLocator.ObsoleteResolve<IPageCreator>();

        var result = pageCreator.CreateAndSavePage
        (
            container,
            SupportedPlatform.Web,
            new[] { typeof(EditPageTemplateType) },
            entity.Name + "_Tooltip",
            page => DecoratePage(page, entity, languageCode),
            false
        );

        return result;
    }

    private static void DecoratePage(Page page, IEntity entity, string languageCode)
    {
        // Editing is turned off and the footer is hidden and emptied, so the tooltip shows data
        // with no footer buttons.
        DataViewGenerator.DecoratePage(page, entity, languageCode, false, dataView =>
        {
            dataView.Editable = false;
            dataView.ShowFooter = false;
            dataView.FooterWidgets.Clear();
        });
    }
}
