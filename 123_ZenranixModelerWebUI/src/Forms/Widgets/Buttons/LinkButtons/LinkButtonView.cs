using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons
{
    public class LinkButtonView : ButtonView<LinkButton>
    {
        public LinkButtonView(IFormsContainerView container, LinkButton widget) : base(container, widget)
        {}

        /// <summary>
        /// The properties dialog for this view uses the link button form.
        /// </summary>
        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new LinkButtonForm(this);
        }
    }
}
