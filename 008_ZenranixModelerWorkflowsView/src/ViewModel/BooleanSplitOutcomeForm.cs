/*
 * Builds the property form for a boolean split outcome: a "General" group with one combo box
 * showing the outcome's Value as the text "true" or "false".
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class BooleanSplitOutcomeForm : DocumentObjectForm<BooleanSplitOutcome>
	{
        public BooleanSplitOutcomeForm([NotNull] BooleanSplitOutcome element) : base(element) { }

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var gen = grp.AddGroupBox("General");

			var items = new [] { "true", "false" };
			// The getter maps the bool to text and the setter maps it back, comparing with "true";
			// the setter writes through WorkflowUtils.SetValue so that a sibling outcome with the
			// same value swaps to the old one.
			gen.AddComboBoxString("Value", items)
				.Get(() => Element.Value ? "true" : "false")
				.Set(v => WorkflowUtils.SetValue(Element, v == "true"));
		}
    }
}
