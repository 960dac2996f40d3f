/*
 * Form part for a save-changes client action with two yes/no choices: close the page, which
 * defaults to yes, and auto-synchronize, which defaults to no. An indented note explains that the
 * second applies inside the offline profile.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class SaveChangesClientActionFormPart : ClientActionFormPartBase<SaveChangesClientAction>
	{
		public SaveChangesClientActionFormPart(SaveChangesClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Close page")
				.Get(() => this.Element.ClosePage)
				.Set(v => this.Element.ClosePage = v)
				.DefaultValue(true);

			grp.AddRadioButtonsBool("Auto-synchronize")
				.Get(() => this.Element.SyncAutomatically)
				.Set(v => this.Element.SyncAutomatically = v)
				.DefaultValue(false);

			grp.AddLabel("When inside the offline profile, automatically synchronize objects after save.")
				.IndentControlMargin();
		}
	}
}
