/*
 * Form part for a delete client action, with a close-page choice that defaults to true.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class DeleteClientActionFormPart : ClientActionFormPartBase<DeleteClientAction>
	{
		public DeleteClientActionFormPart(DeleteClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Close page")
				.Get(() => this.Element.ClosePage)
				.Set(v => this.Element.ClosePage = v)
				.DefaultValue(true);
		}

		public override bool OnEnter()
		{
			// Inside any list widget, entering the form resets ClosePage to false even if it was
			// set before. Entry always proceeds.
			if (Element.FindContaining<IListWidget>() != null)
			{
				this.Element.ClosePage = false;
			}
			return true;
		}
	}
}
