/*
 * Property form for an outcome that matches an enumeration value. It adds a combo box listing the
 * values of the enumeration used by the parent activity's condition, plus an empty choice. A
 * change in the combo box goes through WorkflowUtils.SetValue.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class EnumerationValueConditionOutcomeForm : BaseWorkflowForm<EnumerationValueConditionOutcome>
    {
        public EnumerationValueConditionOutcomeForm([NotNull] EnumerationValueConditionOutcome element) : base(element)
        {
        }

        protected override void CollectGeneralControls(Zenranix.Modeler.UIFramework.IGroup grp)
        {
            base.CollectGeneralControls(grp);

            // When the condition type is an enumeration, its values are resolved and each is
            // wrapped as Some, followed by one None. For values A and B this gives [Some(A),
            // Some(B), None]. Any other condition type gives an empty list.
            List<Option<Zenranix.Modeler.Enumerations.IEnumerationValue>> items = (base.Element.ConditionActivity.ConditionType.IsEnumeration ? (from x in base.Element.ConditionActivity.ConditionType.EnumerationId.Resolve(base.Element).Values
                                                                                                                                               select Option.Some(x)).Append(Option.None).ToList() : new List<Option<Zenranix.Modeler.Enumerations.IEnumerationValue>>());
            // None is displayed as "(empty)". The current item is None when ValueId is null and
            // otherwise the resolved value. Choosing None passes the default value to SetValue.
            grp.AddComboBox("Value", items, (Option<Zenranix.Modeler.Enumerations.IEnumerationValue> v) => v.Select((Zenranix.Modeler.Enumerations.IEnumerationValue enumValue) => enumValue.Name).ValueOrElse(() => "(empty)")).Get(() => Option.From(base.Element.ValueId).Select((Zenranix.Modeler.Enumerations.EnumerationValueIdentifier x) => x.Resolve(base.Element))).Set(delegate (Option<Zenranix.Modeler.Enumerations.IEnumerationValue> v)
            {
                WorkflowUtils.SetValue(base.Element, v.ValueOrDefault());
            });
        }
    }
}
