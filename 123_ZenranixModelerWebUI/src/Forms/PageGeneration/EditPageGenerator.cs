/*
 * Builds an edit page for an entity. Generate asks the resolved page creator to create and save a
 * page from the edit page template, named after the entity plus "_NewEdit", and decorates it in a
 * callback. DecoratePage sets the localized title first, then hands the data view content to
 * DataViewGenerator.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.ModelSDK.Client;
using Page = Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration {
    public static class EditPageGenerator {
        public static Option<Page> Generate(IFolder container, [NotNull] IEntity entity, SupportedPlatform targetPlatform, string languageCode) {
            IPageCreator pageCreator = ServiceLocator.ObsoleteResolve<IPageCreator>();
            // The callback always passes generateFooter as false, and the creator's Option result
            // is returned unchanged.
            Option<Page> page = pageCreator.CreateAndSavePage(container, targetPlatform, new[] {typeof (EditPageTemplateType)}, entity.Name + "_NewEdit",
                page =>
                {
                    DecoratePage(page, entity, languageCode, false);
                }, false
            );
            return page;
        }

        public static void DecoratePage(Page page, IEntity entity, string languageCode, bool generateFooter){
            UpdatePageTitle(page, entity, languageCode);
            DataViewGenerator.DecoratePage(page, entity, languageCode, generateFooter, null);

        }

        private static void UpdatePageTitle(Page page, IEntity entity, string languageCode) {
            // Only the title for the given language code is set.
            page.TitleText.Set(languageCode, "Edit " + StringUtil.TitleCase(StringUtil.DeCamelCase(entity.Name, false), Array.Empty<string>()));
        }
    }
}
