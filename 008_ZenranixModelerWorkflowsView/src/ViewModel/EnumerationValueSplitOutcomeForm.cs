/*
 * Builds the property form for an enumeration split outcome: a combo box of the split's
 * enumeration values, shown by name. It reads the outcome's resolved ValueId and writes through
 * WorkflowUtils.SetValue.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class EnumerationValueSplitOutcomeForm : DocumentObjectForm<EnumerationValueSplitOutcome>
    {
        public EnumerationValueSplitOutcomeForm([NotNull] EnumerationValueSplitOutcome element) : base(element) { }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var gen = grp.AddGroupBox("General");

            // The options come from resolving the split's condition type each time the form is
            // built; when that type is not an enumeration, the combo box gets an empty list and
            // offers nothing to choose.
            var values = Element.Split.ConditionType.IsEnumeration ? Element.Split.ConditionType.EnumerationId.Resolve(Element).Values.ToList() : new List<IEnumerationValue>(0);

            gen.AddComboBox("Value", values, v => v.Name)
                .Get(() => Element.ValueId.Resolve(Element))
                .Set(v => WorkflowUtils.SetValue(Element, v));
        }
    }
}
