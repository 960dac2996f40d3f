using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Shared canvas behaviour for decision outcomes: delete and adding a neighbour outcome on
    /// either side.
    /// </summary>
    public abstract class ExclusiveSplitOutcomeView<T> : OutcomeView<T>, IDeletableView where T : ExclusiveSplitOutcome
    {
        protected ExclusiveSplitOutcomeView(T element) : base(element) { }

        public bool CanBeDeleted() { return true; }

        public Option<IWorkflowElement> Delete()
        {
            // Deleting down to one outcome merges that outcome's activities back into the parent
            // flow.
            WorkflowUtils.RemoveOutcome(Element.Split, Element);
            return Option.None;
        }

        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var items = new List<MenuItemModel>
            {
                new ActionMenuItemModel("Add outcome left…", AddOutcomeLeft, enabled: CanAddOutcome()),
                new ActionMenuItemModel("Add outcome right…", AddOutcomeRight, enabled: CanAddOutcome()),
                new SeparatorMenuItemModel()
            };
            items.AddRange(base.GetExtraContextMenuItems(editor, locationX, locationY));
            return items;
        }

        protected bool CanAddOutcome()
        {
            return DecisionForm.CanAddOutcome(Element.Split).Successful;
        }

        protected void AddOutcomeLeft()
        {
            // Runs inside an undo transaction, which counts as successful only when an outcome was
            // actually added.
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var idx = Element.Split.Outcomes.IndexOf(Element);
                return DecisionForm.AddOutcome(Element.Split, idx) != null;
            });
        }

        protected void AddOutcomeRight()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var idx = Element.Split.Outcomes.IndexOf(Element);
                // Inserting at idx + 1 places the new outcome directly right of this one; idx
                // alone places it left.
                return DecisionForm.AddOutcome(Element.Split, idx + 1) != null;
            });
        }
    }
}
