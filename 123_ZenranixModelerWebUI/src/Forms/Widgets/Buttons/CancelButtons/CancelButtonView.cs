/*
 * Provides the editor view for a cancel button. Its only override supplies a CancelButtonForm
 * built on this view as the properties form.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "reviewed suppression; REASON = Needed for rendering in WebUI")]
    class CancelButtonView : ButtonView<CancelButton>
    {
        public CancelButtonView(IFormsContainerView container, CancelButton widget)
            : base(container, widget)
        {
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            // A fresh form is created on each call, with this view passed in.
            return new CancelButtonForm(this);
        }
    }
}
