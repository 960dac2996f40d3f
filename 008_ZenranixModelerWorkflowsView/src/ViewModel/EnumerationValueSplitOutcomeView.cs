/*
 * Diagram view for an enumeration-valued split outcome; it reuses the shared exclusive-split
 * behaviour and opens EnumerationValueSplitOutcomeForm for editing its value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class EnumerationValueSplitOutcomeView : ExclusiveSplitOutcomeView<EnumerationValueSplitOutcome>
    {
        public EnumerationValueSplitOutcomeView(EnumerationValueSplitOutcome element) : base(element) { }

        public override IDocumentObjectForm GetProperties() { return new EnumerationValueSplitOutcomeForm(Element); }
    }
}
