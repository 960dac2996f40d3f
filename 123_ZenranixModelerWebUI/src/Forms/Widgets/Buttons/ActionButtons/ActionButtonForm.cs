/*
 * Builds the property form for an action button. The events group shows the action editor's
 * controls before the base button controls. The accessibility group adds a role-type combo box
 * only when the button renders as a link.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons
{
	[Form(typeof(ActionButton))]
	internal class ActionButtonForm : ButtonForm<ActionButton>
	{
		private readonly ActionFormPart actionFormPart;

		public ActionButtonForm(ActionButton element) : base(element)
		{
			// The action is wrapped as a getter and setter over Element.Action rather than a
			// copied value, so the action part reads the button's current action and can replace
			// it.
			actionFormPart = new ActionFormPart(PointerUtil.New<ClientAction>(() => Element.Action, v => Element.Action = v), null);
		}

		protected override void CollectEventsControls(IGroup grp)
		{
			actionFormPart.CollectControls(grp, true);
			base.CollectEventsControls(grp);
		}

		protected override void CollectAccessibilityControls(IGroup grp)
		{
			// Buttons with other render types get only the base accessibility controls; for links
			// the role defaults to Button.
			if (Element.RenderType == RenderType.Link)
			{
				grp.AddComboBoxEnum<ButtonAriaRoleType>("Role type")
					.Get(() => Element.AriaRole)
					.Set(v => Element.AriaRole = v)
					.DefaultValue(ButtonAriaRoleType.Button);
			}

			base.CollectAccessibilityControls(grp);
		}
	}
}
