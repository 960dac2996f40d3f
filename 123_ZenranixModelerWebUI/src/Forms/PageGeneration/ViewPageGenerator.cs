/*
 * Generates and saves a page that shows one object of an entity on the given platform. It uses the
 * page document's default template types and is named after the entity plus "_View".
 * DataViewGenerator decorates it with no further callback.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration;

public static class ViewPageGenerator
{
    /// <summary>
    /// The Option from CreateAndSavePage is returned unchanged.
    /// </summary>
    public static Option<Page> Generate(IFolder container, [NotNull] IEntity entity, SupportedPlatform targetPlatform, string languageCode)
    {
        var pageCreator = ServiceLocator.ObsoleteResolve<IPageCreator>();

        var result = pageCreator.CreateAndSavePage
        (
            container,
            targetPlatform,
            PageDocumentType.DefaultTemplateTypes,
            entity.Name + "_View",
            page => DecoratePage(page, entity, languageCode),
            false
        );

        return result;
    }

    private static void DecoratePage(Page page, IEntity entity, string languageCode)
    {
        // Unlike the tooltip page, no callback follows, so the data view keeps whatever settings
        // DataViewGenerator gives it.
        DataViewGenerator.DecoratePage(page, entity, languageCode, false);
    }
}
