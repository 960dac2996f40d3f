/*
 * Provides the editor view for a close page button. Its only override makes the properties form a
 * BackButtonForm built on this view.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "reviewed suppression; REASON = Needed for rendering in WebUI")]
    class BackButtonView : ButtonView<BackButton>
    {
        public BackButtonView(IFormsContainerView container, BackButton widget)
            : base(container, widget)
        {
        }

        /// <summary>
        /// A new form is created on each call, with this view passed in.
        /// </summary>
        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new BackButtonForm(this);
        }
    }
}
