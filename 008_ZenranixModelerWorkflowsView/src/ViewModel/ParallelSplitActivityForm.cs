/*
 * Builds the property form of a parallel split, with a grid that lists its outcomes as "Path N".
 * Here N comes from a per-form dictionary filled in the order the outcomes had when the form
 * opened. A branch keeps its number while it stays in the dictionary, even after it is moved. The
 * grid toolbar adds outcomes through AddOutcome, deletes outcomes, and moves them left or right.
 * Both add and delete send an analytics event marked as a properties edit, and delete also removes
 * the outcome's dictionary entry.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Workflows.View.Analytics;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal class ParallelSplitActivityForm : WorkflowActivityForm<ParallelSplitActivity>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Maps each outcome to a stable zero-based number for its grid label; it lives as long as
        /// the form does.
        /// </summary>
        private readonly Dictionary<ParallelSplitOutcome, int> outcomeToIndex;
        
        public ParallelSplitActivityForm(ParallelSplitActivity element, IAnalyticsEventManager analyticsEventManager) 
            : base(element, true)
        {
            this.analyticsEventManager = analyticsEventManager;
            // Outcomes [A, B, C] give A→0, B→1 and C→2, which the grid shows as Path 1, Path 2 and
            // Path 3.
            outcomeToIndex = element.Outcomes.Select((item, index) => (item, index)).ToDictionary(x => x.item, x => x.index);
        }

        protected override void CollectPathsControls(IGroup grp)
        {
            base.CollectPathsControls(grp);
            
            grp.AddGrid(PATHS_LABEL, () => Element.Outcomes, InitOutcomesGrid);
        }

        private void InitOutcomesGrid(IEtoGridConfig<ParallelSplitOutcome> obj)
        {
            obj.AutoSelectFirstRow = false;
            obj.EnableSort = false;
            obj.ColumnHeadersVisible = false;
            obj.AddToolNewButton(() =>
            {
                var outcome = AddOutcome(Element, EditLocation.Properties, analyticsEventManager);
                // A new outcome gets one more than the highest number in use. After [A→0, C→2] it
                // gets 3 and is shown as Path 4, so numbers are not reused.
                outcomeToIndex[outcome] = outcomeToIndex.Values.Max() + 1;
                return outcome;
            });
            // Delete is enabled only when exactly one row is selected and the split has more than
            // two outcomes. Otherwise the matching message is shown as the reason.
            obj.AddToolDeleteButton(outcome =>
                {
                    Element.Outcomes.Remove(outcome);
                    analyticsEventManager.SendEvent(() => new OutcomeDeletedAnalyticsEvent(outcome, EditLocation.Properties));

                    outcomeToIndex.Remove(outcome);
                }
            ).Enabled(selection => Result.Conditional(selection.Count == 1, "please select a single object")
                .And(Result.Conditional(Element.Outcomes.Count > 2,
                    "Parallel split activity should have at least 2 branches.")
            ));
            obj.AddToolSeparator();
            // The grid's up and down buttons map to the model's left and right outcome moves.
            // Moving changes the row order but not the dictionary numbers.
            obj.AddToolMoveUpButton(Element.MoveOutcomeLeft);
            obj.AddToolMoveDownButton(Element.MoveOutcomeRight);

            // Looks up the map; a branch added outside this form after it opened gets the next number.
            obj.AddTextColumn("Name", 
                    10, o => $"Path {GetOutcomeIndex(o) + 1}")
                .FixedWidth(false);
        }

        private int GetOutcomeIndex(ParallelSplitOutcome outcome)
        {
            if (!outcomeToIndex.TryGetValue(outcome, out var index))
            {
                // An outcome that is not yet in the dictionary gets max + 1, or 0 if the
                // dictionary is empty, and is stored so that later lookups return the same number.
                index = outcomeToIndex.Count == 0 ? 0 : outcomeToIndex.Values.Max() + 1;
                outcomeToIndex[outcome] = index;
            }
            return index;
        }

        /// <summary>
        /// Adds a new <see cref="ParallelSplitOutcome"/> to the given split.
        /// </summary>
        internal static ParallelSplitOutcome AddOutcome(ParallelSplitActivity split, EditLocation location, 
            IAnalyticsEventManager analyticsEventManager)
        {
            // Shared by the grid's new button and the split view's "Add path" menu item. The
            // location argument records which of them made the outcome.
            var result = WorkflowUtils.AddOutcome(split);
            analyticsEventManager.SendEvent(() => new OutcomeCreatedAnalyticsEvent(result, location));
            return result;
        }
    }
}
