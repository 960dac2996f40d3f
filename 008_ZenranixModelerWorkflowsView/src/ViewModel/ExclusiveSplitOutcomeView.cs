/*
 * Shared diagram behaviour for outcomes of an exclusive split. Deletion is always allowed and goes
 * through WorkflowUtils.RemoveOutcome on the owning split. New sibling outcomes are created by
 * DecisionForm inside an undo transaction, placed to the left or right of this outcome.
 */
using Eto.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Widgets.DrawShapes;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public abstract class ExclusiveSplitOutcomeView<T> : OutcomeView<T> where T : ExclusiveSplitOutcome
    {
        protected ExclusiveSplitOutcomeView(T element) : base(element) { }

        public override bool CanBeDeleted() { return true; }

        public override void Delete()
        {
            WorkflowUtils.RemoveOutcome(Element.Split, Element);
        }

        protected override bool CanAddOutcome()
        {
            // Adding is allowed only when DecisionForm reports success for the split as a whole,
            // so the same answer applies to every outcome of that split.
            return DecisionForm.CanAddOutcome(Element.Split).Successful;
        }

        protected override void AddOutcomeLeft()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var idx = Element.Split.Outcomes.IndexOf(Element);
                // Inserting at this outcome's own index puts the new outcome to its left; the
                // lambda returns whether DecisionForm actually created one.
                return DecisionForm.AddOutcome(Element.Split, idx) != null;
            });
        }

        protected override void AddOutcomeRight()
        {
            UndoManager.TransactionDo(Element, "add outcome", () =>
            {
                var idx = Element.Split.Outcomes.IndexOf(Element);
                // idx + 1 puts the new outcome directly to the right of this one, e.g. the outcome
                // at index 0 gets its new neighbour at index 1.
                return DecisionForm.AddOutcome(Element.Split, idx + 1) != null;
            });
        }
    }
}
