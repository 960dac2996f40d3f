/*
 * Gives a user task its canvas behaviour: a properties form built with the page document type and
 * analytics manager, and context-menu entries to open, pick or generate the task's page and to add
 * an outcome. Page changes go through undoable property edits and run only when the selector or
 * generator produced a page. The provider passes its injected services on to every view it
 * creates.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal class UserTaskView : WorkflowActivityView<UserTask>, IContextMenu
    {
        private readonly IIconManager iconManager;
        private readonly IPageDocumentType pageDocumentType;

        public UserTaskView(UserTask element, IIconManager iconManager, IPageDocumentType pageDocumentType, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
            this.iconManager = iconManager;
            this.pageDocumentType = pageDocumentType;
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new UserTaskForm(Element, pageDocumentType, analyticsEventManager);
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // The label always names the action; the page's full name is added only when PageId is
            // set, while whether the item appears at all depends on Page.
            string editPageLabel = $"Go to page";
            if (Element.PageId != null)
                editPageLabel += $" ({Element.PageId.FullName})";
            // Entries that do not apply are written as null and dropped by the Where filter at the
            // end, so the returned list holds no null items.
            return new List<MenuItemModel>
            {
                Element.Page == null ? null : new ActionMenuItemModel(editPageLabel,
                    () =>
                    {
                        // The menu item is left out when Page is null, so this handler only runs
                        // with a page to open.
                        DocumentUtil.Edit(Element.Page, default(FocusInfo));
                    }, iconManager.GetIcon(typeof(Page))),
                new ActionMenuItemModel("Select page…",
                    () =>
                    {
                        // The selector starts from the current page; a result without a value
                        // means nothing was chosen and the page is left as it is.
                        SelectorResult<Page> result = UserTaskForm.SelectPage(Element, Element.Page, pageDocumentType);
                        if (result.HasValue)
                        {
                            UndoManager.PropDo(Element, "page", () =>
                            {
                                Element.Page = result.Value;
                            });
                        }
                    }),
                new ActionMenuItemModel("Generate page…",
                    () =>
                    {
                        // The new page is placed under the task's folder base; a null result
                        // leaves the task's page untouched and PropDo is not called.
                        Page result = UserTaskForm.CreateNewPage(Element.GetFolderBase(), Element, pageDocumentType);
                        if (result != null)
                        {
                            UndoManager.PropDo(Element, "page", () =>
                            {
                                Element.Page = result;
                            });
                        }
                    }),
                new SeparatorMenuItemModel(),
                new ActionMenuItemModel("Add outcome",
                    () =>
                    {
                        // The call runs inside UndoManager.Do under the label shown, with the
                        // context-menu location passed along for the analytics event.
                        UndoManager.Do(Element, "add outcome…", () =>
                        {
                            UserTaskForm.AddOutcome(Element, EditLocation.ContextMenu, analyticsEventManager);
                        });
                    })
            }.Where(item => item != null).ToList();
        }
    }

    [Service]
    public class UserTaskViewProvider : WorkflowElementViewProvider<UserTask>
    {
        private readonly IIconManager iconManager;
        private readonly IPageDocumentType pageDocumentType;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public UserTaskViewProvider(IIconManager iconManager, IPageDocumentType pageDocumentType, IAnalyticsEventManager analyticsEventManager)
        {
            this.iconManager = iconManager;
            this.pageDocumentType = pageDocumentType;
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<UserTask> CreateView(UserTask element) => new UserTaskView(element, iconManager, pageDocumentType, analyticsEventManager);
    }
}
