/*
 * Presents a workflow in the editor. It exposes the workflow as the identifiable element, returns
 * a WorkflowForm for its properties, and contributes five context menu items. The two go-to items
 * are enabled only when their target exists. The select and generate items reuse WorkflowForm's
 * static helpers and apply their results through UndoManager.PropDo.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Eto.Drawing;
using Image = System.Drawing.Image;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class WorkflowView : WorkflowElementView<Workflow>, IContextMenu, IIdentifiableView
    {
        private readonly IIconManager iconManager;
        private readonly IPageDocumentType pageDocumentType;

        public WorkflowView(Workflow element, IIconManager iconManager, IPageDocumentType pageDocumentType)
            : base(element)
        {
            this.iconManager = iconManager;
            this.pageDocumentType = pageDocumentType;
        }

        public IIdentifiable GetIdentifiable()
        {
            return Element;
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new WorkflowForm(Element, pageDocumentType);
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var contextEntityLabel = "Go to context entity";

            // This value is read once when the menu is built, and the label, enabled state and
            // select action all use that snapshot.
            var contextEntity = Element.ParameterEntity.ValueOrDefault();
            if (contextEntity != null)
                contextEntityLabel += $" ({contextEntity.FullName})";

            var overviewPageLabel = "Go to admin page";

            // The label shows the page name whenever an id is set, while the go-to item's enabled
            // state comes from AdminPage.HasValue.
            if (Element.AdminPageId != null)
                overviewPageLabel += $" ({Element.AdminPageId.FullName})";

            // The go-to entity action dereferences contextEntity and depends on that item being
            // disabled when the entity is null.
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel(contextEntityLabel,
                    () => contextEntity.Container.Edit(new FocusInfo(contextEntity, true)),
                    iconManager.GetIcon(typeof(Entity)), null, Keys.None, contextEntity != null),
                new ActionMenuItemModel("Select context entity…", () =>
                {
                    var result = WorkflowForm.SelectContextEntity(Element, contextEntity);
                    // A cancelled selection has no value and leaves the workflow unchanged.
                    if (result.HasValue)
                        UndoManager.PropDo(Element, "context entity", () => Element.Parameter.EntityId = result.Value.Identifier);
                }, null, null, Keys.None, true),
                new ActionMenuItemModel(overviewPageLabel, () => Element.AdminPage.Value.Edit(),
                    iconManager.GetIcon(typeof(Page)), null, Keys.None, Element.AdminPage.HasValue),
                new ActionMenuItemModel("Select admin page…", () =>
                {
                    var result = WorkflowForm.SelectPage(Element, Element.AdminPage.ValueOrDefault(), pageDocumentType);
                    if (result.HasValue)
                        UndoManager.PropDo(Element, "admin page", () => Element.AdminPage = result.Value);
                }, null, null, Keys.None, true),
                new ActionMenuItemModel("Generate admin page…", () =>
                {
                    var createdPage = WorkflowForm.CreateNewPage(Element.GetFolderBase(), Element, pageDocumentType);
                    // A null result means no page was created, so the admin page keeps its current
                    // value.
                    if (createdPage != null)
                        UndoManager.PropDo(Element, "Admin page", () => Element.AdminPage = createdPage);
                }, null, null, Keys.None, true)
            };
        }
    }
}
