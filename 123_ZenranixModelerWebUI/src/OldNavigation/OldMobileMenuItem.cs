using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Menus;

namespace Zenranix.Modeler.WebUI.OldNavigation
{
    [ModelClass("Navigation", "MobileMenuItem")]
    public class OldMobileMenuItem : DocumentObject<IDocumentObject>
    {
        protected OldMobileMenuItem(IDocumentObject container) : base(container)
        {
        }

        #region Project properties

        [ModelProperty("Caption", RetentionType.Form)]
        public Text CaptionText { get; set; }

        [ModelProperty("Image", RetentionType.Form)]
        public ImageIdentifier ImageId { get; set; }

        [ModelProperty("Form", RetentionType.Form)]
        protected PageIdentifier DbPageId { get; set; }

        [ModelProperty("Microflow", RetentionType.Form)]
        protected MicroflowIdentifier DbMicroflowId { get; set; }

        [ModelProperty("Documentation", RetentionType.StorageUnit)]
        public string Documentation { get; set; }

        #endregion

        /// <summary>
        /// Builds a new MenuItem in the given container from this old item. The caption and old image
        /// carry over (a menu item holds no documentation). A page takes precedence over a microflow when both are
        /// set; with neither set, the new item gets no action.
        /// </summary>
        public MenuItem ToMenuItem(IMenuItemContainer container)
        {
            MenuItem newMenuItem = new MenuItem(container, "");
            newMenuItem.CaptionText.MakeEqualTo(CaptionText);
            newMenuItem.OldImageId = ImageId;
            // Only one action is kept, so a microflow id is dropped whenever a page id exists.
            if (DbPageId != null)
            {
                newMenuItem.Action = new OpenPageClientAction(newMenuItem, DbPageId);
            }
            else if (DbMicroflowId != null)
            {
                newMenuItem.Action = new CallMicroflowClientAction(newMenuItem, DbMicroflowId);
            }
            return newMenuItem;
        }
    }
}
