/*
 * Builds the property form for drop-down search fields, adding multi-select, an XPath constraint
 * and a sort order to the shared single-search-field controls, each bound to the edited element
 * through getter and setter lambdas.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields
{
    [Form(typeof (DropDownSearchField))]
    internal class DropDownSearchFieldForm : SingleSearchFieldForm<DropDownSearchField>
    {
        public DropDownSearchFieldForm(DropDownSearchField element)
            : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup grp)
        {
            // The base controls are added first, so the shared fields come before the drop-down
            // specific ones in the group.
            base.CollectGeneralControls(grp);

            grp.AddRadioButtonsBool("Allow multi-select", "Yes", "No", false, null, 0)
                .Get(() => Element.AllowMultipleSelect)
                .Set(v => Element.AllowMultipleSelect = v)
                .DefaultValue(false);

            CommonFormHelper.CollectXPathConstraintControlsHelper(grp, Element, () => Element.XPathConstraint,
                v => Element.XPathConstraint = v);

            // The text box has only a getter and shows the sort bar's string form, so the sort
            // order changes only through the Edit... button.
            grp.AddTextBoxAndButton("Sort order", "Edit...", () => Common.SortBars.GridSortBarView.EditSortOrder(Element.SortBar), true, false)
                .Get(() => Element.SortBar.ToString());
        }
    }
}
