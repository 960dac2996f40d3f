/*
 * Properties dialog for a link button. It adds a link type choice and the address editor before
 * the base button controls, and commits the address editor only after the base form accepts OK.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons
{
    public class LinkButtonForm : ButtonForm<LinkButton>
    {
        /// <summary>
        /// Bound to the Address object the button had when this form was created.
        /// </summary>
        private readonly StaticOrDynamicStringForm captionForm;

        public LinkButtonForm(LinkButtonView linkButtonView) : base(linkButtonView)
        {
            captionForm = new StaticOrDynamicStringForm(linkButtonView.Element.Address);
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            group.AddRadioButtonsEnum<LinkType>("Link type")
                .Get(() => Element.LinkType)
                .Set(v => Element.LinkType = v)
                .DefaultValue(LinkButton.DEFAULT_LINK_TYPE);
            captionForm.CollectControls((LinkButtonView)View, group, "Address");
            base.CollectGeneralControls(group);
        }

        public override bool OnOKPressed()
        {
            if (!base.OnOKPressed())
            {
                // When the base form rejects OK, the address editor's BeforeCommit is skipped.
                return false;
            }
            captionForm.BeforeCommit();
            return true;
        }
    }
}
