/*
 * Properties form for a boolean condition outcome, whose General box has a single combo box that
 * edits the outcome's value.
 */
using Zenranix.Common;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class BooleanConditionOutcomeForm : BaseWorkflowForm<BooleanConditionOutcome>
    {
        public BooleanConditionOutcomeForm([NotNull] BooleanConditionOutcome element)
            : base(element)
        { }

        protected override void CollectGeneralControls(IGroup grp)
        {
            base.CollectGeneralControls(grp);

            // The combo box works on strings, so the bool is mapped to "true" or "false". Any
            // selection other than "true" stores false.
            grp.AddComboBoxString("Value", new[] { "true", "false" }, false)
               .Get(() => Element.Value ? "true" : "false")
               .Set(v => WorkflowUtils.SetValue(Element, v == "true"));
        }
    }
}
