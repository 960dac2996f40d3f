/*
 * Provides the editor view for an enumeration-value condition outcome, whose properties come from
 * EnumerationValueConditionOutcomeForm. A service-registered provider creates one view per outcome
 * element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Outcome view whose only addition is returning the enumeration-value form for its element.
    /// </summary>
    public class EnumerationValueConditionOutcomeView : ConditionOutcomeView<EnumerationValueConditionOutcome>
    {
        public EnumerationValueConditionOutcomeView(EnumerationValueConditionOutcome element) : base(element)
        {
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new EnumerationValueConditionOutcomeForm(base.Element);
        }
    }

    /// <summary>
    /// Registered as a service with no injected dependencies; it creates a plain view for each
    /// element.
    /// </summary>
    [Service]
    public class EnumerationValueConditionOutcomeViewProvider : WorkflowElementViewProvider<EnumerationValueConditionOutcome>
    {
        protected override WorkflowElementView<EnumerationValueConditionOutcome> CreateView(EnumerationValueConditionOutcome element)
        {
            return new EnumerationValueConditionOutcomeView(element);
        }
    }
}
