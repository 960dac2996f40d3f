/*
 * A [Service]-marked provider that creates an EnumerationValueSplitOutcomeView for each
 * EnumerationValueSplitOutcome element, letting the workflow editor display and edit such
 * outcomes.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class EnumerationValueSplitOutcomeViewProvider : WorkflowElementViewProvider<EnumerationValueSplitOutcome>
    {
        protected override WorkflowElementView<EnumerationValueSplitOutcome> CreateView(EnumerationValueSplitOutcome element)
        {
            return new EnumerationValueSplitOutcomeView(element);
        }
    }
}
