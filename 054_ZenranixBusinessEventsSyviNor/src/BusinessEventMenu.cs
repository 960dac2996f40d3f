/*
 * Adds a "Business event service" entry to the add-document menu under the "Services" group.
 * Choosing it passes the current app and the target folder to the document creator controller,
 * which runs the whole create-or-import dialog. The entry is left out entirely when the configured
 * target is the remote services environment.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Zenranix.BusinessEvents.SyviNor
{

    [Export(typeof(AddDocumentMenuExtension))]
    internal class BusinessEventMenu : AddDocumentMenuExtension
    {
        private IDocumentCreatorController documentCreatorController;
        private IThemeService themeService;

        [ImportingConstructor()]
        public BusinessEventMenu(IDocumentCreatorController documentCreatorController, IThemeService themeService)
        {
            this.documentCreatorController = documentCreatorController;
            this.themeService = themeService;
        }

        public override IEnumerable<AddDocumentMenuItem> GetItems()
        {
            // With remote services configured, the iterator ends before yielding anything, so the
            // menu gets no entry at all.
            bool studioProOnly = Configuration.TargetServices == Zenranix.StudioPro.ExtensionsAPI.ServicesEnvironment.RemoteServices;
            if (studioProOnly)
            {
                yield break;
            }
            yield return new AddDocumentMenuItem("Business event service", themeService.BusinessEventMenu, "Services")
            {
                TryCreateDocument = folderBase => documentCreatorController.CreateServiceDocument(CurrentApp, folderBase)
            };
        }
    }

}
