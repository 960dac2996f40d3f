/*
 * Gives a single parallel split branch its canvas view. The branch has no property form. Its
 * context menu lets the user insert a new branch beside it, on either side, and adds the move
 * items from OutcomeView. It can be deleted from the canvas only while the split has more than two
 * branches. Delete removes the branch through WorkflowUtils, sends an analytics event marked as a
 * canvas edit, and returns a neighbouring branch, or the split itself if none is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class ParallelSplitOutcomeView : OutcomeView<ParallelSplitOutcome>, IDeletableView
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public ParallelSplitOutcomeView(ParallelSplitOutcome element, IAnalyticsEventManager analyticsEventManager) : base(element)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// There is no form for a branch, so GetProperties returns null, as this flag says.
        /// </summary>
        public override bool HasProperties => false;

        public override IDocumentObjectForm GetProperties()
        {
            return null;
        }

        public bool CanBeDeleted()
        {
            // Like the grid, the canvas keeps at least two branches.
            return Element.Split.Outcomes.Count > 2;
        }

        public Option<IWorkflowElement> Delete()
        {
            // The position is recorded before removal, because after removal it is used to pick
            // the neighbour to return.
            var indexBeforeRemoval = Element.Split.Outcomes.IndexOf(Element);
            WorkflowUtils.RemoveOutcome(Element.Split, Element);
            analyticsEventManager.SendEvent(() => new OutcomeDeletedAnalyticsEvent(Element, EditLocation.Canvas));

            // If no branches are left, the split itself is returned as the element.
            if (!Element.Split.Outcomes.Any())
                return Option.From((IWorkflowElement) Element.Split);
            
            // The branch that moves into the removed slot is preferred. Deleting B from [A, B, C]
            // returns C. Deleting C returns null from ElementAtOrDefault(2), so the code falls
            // back to the last branch, B.
            var deselectElement = Element.Split.Outcomes.ElementAtOrDefault(indexBeforeRemoval) ?? Element.Split.Outcomes.Last();
            return Option.From((IWorkflowElement) deselectElement);
        }

        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var list = new List<MenuItemModel>
            {
                new ActionMenuItemModel("Add outcome left…", AddOutcomeLeft),
                new ActionMenuItemModel("Add outcome right…", AddOutcomeRight),
                new SeparatorMenuItemModel()
            };
            // The two insert items and a separator come first, followed by the move items from
            // OutcomeView.
            list.AddRange(base.GetExtraContextMenuItems(editor, locationX, locationY));
            return list;
        }

        private void AddOutcomeLeft()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var split = Element.Split;

                var indexOfThis = split.Outcomes.IndexOf(Element);
                // Inserting at this branch's own index puts the new branch just before it. With
                // this branch at index 1, the new one takes index 1 and this branch moves to index
                // 2.
                split.Outcomes.Insert(indexOfThis, WorkflowUtils.CreateNewOutcome(split));
                return true;
            });
        }

        private void AddOutcomeRight()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var split = Element.Split;

                var indexOfThis = split.Outcomes.IndexOf(Element);
                // Inserting at index + 1 puts the new branch just after this one. If this branch
                // is last, that index equals the count and the new branch is appended.
                split.Outcomes.Insert(indexOfThis + 1, WorkflowUtils.CreateNewOutcome(split));
                return true;
            });
        }
    }
}
