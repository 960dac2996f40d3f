/*
 * View of a boolean condition outcome that supplies a BooleanConditionOutcomeForm as its
 * properties form.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class BooleanConditionOutcomeView : ConditionOutcomeView<BooleanConditionOutcome>
    {
        public BooleanConditionOutcomeView(BooleanConditionOutcome element) : base(element)
        { }

        public override IDocumentObjectForm GetProperties()
        {
            // A new form is built on every call.
            return new BooleanConditionOutcomeForm(Element);
        }
    }
}
