/*
 * Provides the editor view for a save button. Its only override makes the properties form a
 * SaveButtonForm built on this view, which adds the close-page and offline sync controls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "reviewed suppression; REASON = Needed for rendering in WebUI")]
    class SaveButtonView : ButtonView<SaveButton>
    {
        public SaveButtonView(IFormsContainerView container, SaveButton widget)
            : base(container, widget)
        {
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            // A fresh form is created on each call, with this view passed in.
            return new SaveButtonForm(this);
        }
    }
}
