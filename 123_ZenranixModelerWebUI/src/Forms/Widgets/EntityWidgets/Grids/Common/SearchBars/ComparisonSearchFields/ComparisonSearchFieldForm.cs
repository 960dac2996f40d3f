/*
 * Supplies the property form for comparison search fields; it adds nothing of its own, so every
 * control it shows comes from the shared single-search-field form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields
{
    [Form(typeof (ComparisonSearchField))]
    internal class ComparisonSearchFieldForm : SingleSearchFieldForm<ComparisonSearchField>
    {
        /// <summary>
        /// Passes the element straight to the base form, which binds its controls to it.
        /// </summary>
        public ComparisonSearchFieldForm(ComparisonSearchField element)
            : base(element)
        {
        }
    }
}
