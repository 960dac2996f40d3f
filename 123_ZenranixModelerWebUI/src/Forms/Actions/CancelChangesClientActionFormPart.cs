/*
 * Form part for a cancel-changes client action, with one yes/no choice bound to the action's
 * ClosePage flag that defaults to closing the page.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class CancelChangesClientActionFormPart : ClientActionFormPartBase<CancelChangesClientAction>
	{
		public CancelChangesClientActionFormPart(CancelChangesClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Close page")
				.Get(() => this.Element.ClosePage)
				.Set(v => this.Element.ClosePage = v)
				.DefaultValue(true);
		}
	}
}
