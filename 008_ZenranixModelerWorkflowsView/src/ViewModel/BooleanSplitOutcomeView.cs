/*
 * Diagram view for a boolean split outcome; it inherits deletion and add-outcome behaviour from
 * ExclusiveSplitOutcomeView and supplies BooleanSplitOutcomeForm as its property form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class BooleanSplitOutcomeView : ExclusiveSplitOutcomeView<BooleanSplitOutcome>
    {
        public BooleanSplitOutcomeView(BooleanSplitOutcome element) : base(element) { }

        public override IDocumentObjectForm GetProperties() { return new BooleanSplitOutcomeForm(Element); }
    }
}
