/*
 * Form part provider for actions that call a nanoflow, with weight 30. OnEnter accepts at once
 * when a nanoflow id is set and otherwise defers to NanoflowSettingsUtil.SelectAndSetNanoflow.
 * Controls and tasks come from NanoflowSettingsUtil working on the action itself. The form part
 * adds a "Disabled during action" choice, defaulting to Yes, only when the container's action
 * config supports it.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using IActionContainer = Zenranix.Modeler.WebUI.Forms.Actions.IActionContainer;

#endregion

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	[Service]
	public class CallNanoflowActionFormPartProvider : ActionFormPartProvider<CallNanoflowClientAction>
	{
		public override int Weight => 30;

		protected override CallNanoflowClientAction CreateAction(IActionContainer container)
		{
			return new CallNanoflowClientAction(container);
		}

		protected override bool OnEnter(CallNanoflowClientAction action)
		{
			// Because of the short-circuit, the Resolve call and the selection run only when
			// NanoflowId is null.
			return action.NanoflowId != null || NanoflowSettingsUtil.SelectAndSetNanoflow(action, Zenranix.Modeler.Common.IdentifierUtil.Resolve<Zenranix.Modeler.Microflows.Nanoflow>(action.NanoflowId, action));
		}

		protected override IClientActionFormPart CreateFormPart(CallNanoflowClientAction action)
		{
			return new CallNanoflowClientActionFromPart(action);
		}

		protected override void RegisterTasks(Zenranix.Modeler.Common.Tasks.TaskRegistry registry, CallNanoflowClientAction action, bool omitActionName)
		{
			NanoflowSettingsUtil.RegisterNanoflowTasks(action, registry, omitActionName);
		}
	}

	public class CallNanoflowClientActionFromPart : IClientActionFormPart
	{
		private readonly CallNanoflowClientAction action;

		public CallNanoflowClientActionFromPart(CallNanoflowClientAction action)
		{
			this.action = action;
		}

		public void CollectControls(IGroup grp)
		{
			NanoflowSettingsUtil.CollectControlsForNanoflowSettings(action, grp);
			// The toggle appears only where the container's config for this action supports
			// disabling during execution.
			if (action.Container.GetActionConfig(action).SupportsDisabledDuringAction)
			{
				grp.AddRadioButtonsBool("Disabled during action", "Yes", "No").Get(() => action.DisabledDuringExecution).Set(v => action.DisabledDuringExecution = v).DefaultValue(true);
			}
		}
	}
}
