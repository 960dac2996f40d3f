/*
 * Registers an icon with the image registry for each registered document type. Only types that
 * also provide a view supply an icon and an Eto icon; all others are skipped.
 */
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Model
{
    [Service]
    internal class DocumentTypeRegistryGuiPlugin : GuiPluginBase
    {
        private readonly IDocumentTypeRegistry documentTypeRegistry;

        public DocumentTypeRegistryGuiPlugin(IDocumentTypeRegistry documentTypeRegistry)
        {
            this.documentTypeRegistry = documentTypeRegistry;
        }

        public override void Init()
        {
            // Runs once at plugin initialization, so types added to the registry afterwards get no
            // icon from here.
            foreach (var viewInfo in documentTypeRegistry.AllDocumentTypes)
            {
                var docView = viewInfo as IDocumentTypeView;
                if (docView != null)
                {
                    ImageRegistry.Register(viewInfo.Type, docView.Icon, docView.EtoIcon);
                }
            }
        }
    }
}
