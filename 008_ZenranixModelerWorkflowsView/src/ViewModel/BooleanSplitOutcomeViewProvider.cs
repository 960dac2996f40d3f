/*
 * A [Service]-marked provider that turns each BooleanSplitOutcome model element into a new
 * BooleanSplitOutcomeView, so the workflow editor can display and edit it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class BooleanSplitOutcomeViewProvider : WorkflowElementViewProvider<BooleanSplitOutcome>
    {
        protected override WorkflowElementView<BooleanSplitOutcome> CreateView(BooleanSplitOutcome element)
        {
            return new BooleanSplitOutcomeView(element);
        }
    }
}
