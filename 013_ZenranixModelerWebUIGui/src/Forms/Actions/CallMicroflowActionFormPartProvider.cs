/*
 * Form part provider for actions that call a microflow, with weight 20. OnEnter checks that a
 * microflow is chosen. Choosing a microflow, collecting its controls and registering tasks all go
 * through MicroflowSettingsUtil on the action's MicroflowSettings. The form part adds a "Disabled
 * during action" choice only when the container's action config supports it.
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
	public class CallMicroflowActionFormPartProvider : ActionFormPartProvider<CallMicroflowClientAction>
	{
		public override int Weight => 20;

		protected override CallMicroflowClientAction CreateAction(IActionContainer container)
		{
			return new CallMicroflowClientAction(container, null);
		}

		/// <summary>
		/// When a microflow id is already set this returns true without prompting; only when it is
		/// null does the result of SelectAndSetMicroflow decide.
		/// </summary>
		protected override bool OnEnter(CallMicroflowClientAction action)
		{
			return action.MicroflowSettings.MicroflowId != null || WebUI.Forms.MicroflowSettingss.MicroflowSettingsUtil.SelectAndSetMicroflow(action.MicroflowSettings);
		}

		protected override IClientActionFormPart CreateFormPart(CallMicroflowClientAction action)
		{
			return new CallMicroflowClientActionFromPart(action);
		}

		protected override void RegisterTasks(Zenranix.Modeler.Common.Tasks.TaskRegistry registry, CallMicroflowClientAction action, bool omitActionName)
		{
			WebUI.Forms.MicroflowSettingss.MicroflowSettingsUtil.RegisterTasks(action.MicroflowSettings, registry, omitActionName);
		}
	}

	/// <summary>
	/// Keeps the action it edits and binds its controls directly to that action's settings and
	/// properties.
	/// </summary>
	public class CallMicroflowClientActionFromPart : IClientActionFormPart
	{
		private readonly CallMicroflowClientAction action;

		public CallMicroflowClientActionFromPart(CallMicroflowClientAction action)
		{
			this.action = action;
		}

		public void CollectControls(IGroup grp)
		{
			WebUI.Forms.MicroflowSettingss.MicroflowSettingsUtil.CollectControls(action.MicroflowSettings, grp);
			// The container's config for this action decides whether the toggle appears; where it
			// does, its default is Yes (true).
			if (action.Container.GetActionConfig(action).SupportsDisabledDuringAction)
			{
				grp.AddRadioButtonsBool("Disabled during action", "Yes", "No").Get(() => action.DisabledDuringExecution).Set(v => action.DisabledDuringExecution = v).DefaultValue(true);
			}
		}
	}
}
