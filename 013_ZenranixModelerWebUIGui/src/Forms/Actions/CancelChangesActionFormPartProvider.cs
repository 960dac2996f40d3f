/*
 * Form part provider for cancel-changes actions, with weight 70. It creates the action for a
 * container. Its form part shows a single "Close page" Yes/No choice bound to the action's
 * ClosePage property, and that choice defaults to Yes. Other steps keep the base defaults: OnEnter
 * accepts and no tasks are registered.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using IActionContainer = Zenranix.Modeler.WebUI.Forms.Actions.IActionContainer;

#endregion

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	[Service]
	public class CancelChangesActionFormPartProvider : ActionFormPartProvider<CancelChangesClientAction>
	{
		public override int Weight => 70;

		protected override CancelChangesClientAction CreateAction(IActionContainer container)
		{
			return new CancelChangesClientAction(container);
		}
		protected override IClientActionFormPart CreateFormPart(CancelChangesClientAction action)
		{
			return new CancelChangesClientActionFormPart(action);
		}
	}

	public class CancelChangesClientActionFormPart : IClientActionFormPart
	{
		private readonly CancelChangesClientAction action;

		public CancelChangesClientActionFormPart(CancelChangesClientAction action)
		{
			this.action = action;
		}

		/// <summary>
		/// Get and Set read and write action.ClosePage directly, so a change takes effect on the
		/// action at once.
		/// </summary>
		public void CollectControls(UIFramework.IGroup grp)
		{
			grp.AddRadioButtonsBool("Close page", "Yes", "No").Get(() => action.ClosePage).Set(v => { action.ClosePage = v; }).DefaultValue(true);
		}
	}
}
