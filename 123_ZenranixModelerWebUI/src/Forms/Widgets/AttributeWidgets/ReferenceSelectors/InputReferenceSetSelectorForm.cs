/*
 * Property form for the input reference set selector. It adds select-page controls to the general
 * group, and it fills the selectable-objects group with the XPath constraint and constrained-by
 * controls of the widget's database source.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal class InputReferenceSetSelectorForm : SelectorBaseForm<InputReferenceSetSelector>
    {
        public InputReferenceSetSelectorForm(InputReferenceSetSelectorView view)
            : base(view)
        {
        }

        protected override void CollectGeneralControls(IGroup grp)
        {
            base.CollectGeneralControls(grp);

            CollectSelectPageControls(grp);
        }

        protected override void CollectSelectableObjectsControls(IGroup grp)
        {
            // This assumes the source is a SelectorDatabaseSource. If it is any other type, the
            // cast throws InvalidCastException.
            var source = ((SelectorDatabaseSource)Element.SelectorSource);

            // The getter and setter lambdas capture the source instance that was read here.
            CommonFormHelper.CollectXPathConstraintControlsHelper(grp, Element, () => source.XPathConstraint, v => source.XPathConstraint = v);

            WidgetFormHelper.CollectConstrainedByControls(Element, grp);
        }
    }
}
