/*
 * Gives a user-task outcome its canvas behaviour: a properties form, deletion with a follow-up
 * selection, and context-menu entries that insert a new outcome beside it. Deleting or adding
 * changes the owning task's outcome list and reports an analytics event. The static AddOutcome
 * does the dialog-then-insert work for both menu entries, and the provider builds one view per
 * outcome, handing each the analytics manager it was given.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class UserTaskOutcomeView : OutcomeView<UserTaskOutcome>, IIdentifiableView, IDeletableView
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public UserTaskOutcomeView(UserTaskOutcome element, IAnalyticsEventManager analyticsEventManager)
            : base(element)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// The outcome model itself serves as the identifiable object.
        /// </summary>
        public IIdentifiable GetIdentifiable()
        {
            return Element;
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new UserTaskOutcomeForm(Element);
        }

        public bool CanBeDeleted()
        {
            // Cannot delete when UserTask would have less than two outcomes.
            return Element.Task.Outcomes.Count > 1;
        }

        public Option<IWorkflowElement> Delete()
        {
            // The position is taken before removal so it can pick the next selection afterwards.
            // Example: deleting C at index 2 from A, B, C leaves A, B; index 2 is now empty, so B,
            // the last, is returned; deleting A at index 0 returns B, which moved into that slot.
            int i = Element.Task.Outcomes.IndexOf(Element);
            WorkflowUtils.RemoveOutcome(Element.Task, Element);
            analyticsEventManager.SendEvent(() => new OutcomeDeletedAnalyticsEvent(Element, EditLocation.Canvas));
            if (Element.Task.Outcomes.Count <= 1)
            {
                // Reselect the UserTask
                return Element.Task;
            }
            else
            {
                // Select the following Outcome, or the preceding one when was the last.
                return Element.Task.Outcomes.ElementAtOrDefault(i)
                    ?? Element.Task.Outcomes.Last();
            }
        }

        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // The insert entries and a separator come first; the base class's entries are appended
            // after them.
            var items = new List<MenuItemModel>
            {
                new ActionMenuItemModel("Add outcome left…", AddOutcomeLeft),
                new ActionMenuItemModel("Add outcome right…", AddOutcomeRight),
                new SeparatorMenuItemModel()
            };
            items.AddRange(base.GetExtraContextMenuItems(editor, locationX, locationY));
            return items;
        }

        /// <summary>
        /// Inserting at the clicked outcome's own index pushes it one place right. Example:
        /// clicking B in A, B, C inserts the new outcome at 1, giving A, new, B, C; the right-hand
        /// entry below inserts at 2, giving A, B, new, C.
        /// </summary>
        private void AddOutcomeLeft()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
                {
                    int i = Element.Task.Outcomes.IndexOf(Element);
                    // The lambda reports whether an outcome was added, which is false when the
                    // dialog was cancelled.
                    return AddOutcome(Element.Task, EditLocation.ContextMenu, analyticsEventManager, i) != null;
                }
            );
        }

        private void AddOutcomeRight()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
                {
                    int i = Element.Task.Outcomes.IndexOf(Element);
                    return AddOutcome(Element.Task, EditLocation.ContextMenu, analyticsEventManager, i + 1) != null;
                }
            );
        }

        /// <summary>
        /// The outcome is inserted only after its dialog is confirmed; a cancelled dialog leaves the
        /// outcome list unchanged and returns null. Without an index the outcome goes at the end.
        /// </summary>
        internal static UserTaskOutcome AddOutcome(UserTaskActivity task, EditLocation location, IAnalyticsEventManager analyticsEventManager, int? index = null)
        {
            var outcome = WorkflowUtils.CreateNewOutcome(task);
            if (!Zenranix.Modeler.UIFramework.FormSpecUtil.ShowEtoDialogInTransaction(new UserTaskOutcomeForm(outcome), outcome, "edit workflow outcome"))
                return null;

            task.Outcomes.Insert(index ?? task.Outcomes.Count, outcome);
            analyticsEventManager.SendEvent(() => new OutcomeCreatedAnalyticsEvent(outcome, location));
            return outcome;
        }
    }

    /// <summary>
    /// Registered as a service; every view it creates shares the one analytics manager it was
    /// constructed with.
    /// </summary>
    [Service]
    public class UserTaskOutcomeViewProvider : WorkflowElementViewProvider<UserTaskOutcome>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public UserTaskOutcomeViewProvider(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<UserTaskOutcome> CreateView(UserTaskOutcome element) => new UserTaskOutcomeView(element, analyticsEventManager);
    }
}
