/*
 * Draws a drop-down search field inside a search bar view, reusing the single-search-field layout
 * and drawing a drop-down in place of its input box.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields
{
    internal class DropDownSearchFieldView : SingleSearchFieldView<DropDownSearchField>
    {
        public DropDownSearchFieldView(SearchBarView container, DropDownSearchField element)
            : base(container, element)
        {
        }

        public override IMoveableView GetCopy()
        {
            // The copy wraps a replicated element but keeps the same container view as the
            // original.
            return new DropDownSearchFieldView(ContainerView, Replicator.MakeCopy(Element, null, typeof (SearchBar)));
        }

        protected override void DrawTextBox(Graphics graphics, Rectangle inputRect)
        {
            // The input area shows the field's attribute path as a drop-down, drawn according to
            // EditableMode.
            FormsDraw.DrawDropDown(graphics, inputRect, null, Element.AttributePath, EditableMode);
        }
    }
}
