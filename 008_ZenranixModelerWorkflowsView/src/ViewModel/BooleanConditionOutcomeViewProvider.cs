/*
 * A service that wraps each boolean condition outcome element it receives in a new
 * BooleanConditionOutcomeView.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class BooleanConditionOutcomeViewProvider : WorkflowElementViewProvider<BooleanConditionOutcome>
    {
        protected override WorkflowElementView<BooleanConditionOutcome> CreateView(BooleanConditionOutcome element)
        {
            return new BooleanConditionOutcomeView(element);
        }
    }
}
