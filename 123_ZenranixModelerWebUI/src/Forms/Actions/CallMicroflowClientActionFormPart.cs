/*
 * Form part for a client action that calls a microflow. Its controls come from the shared
 * microflow-settings helper, and entering it asks for a microflow only when none is set.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class CallMicroflowClientActionFormPart : ClientActionFormPartBase<CallMicroflowClientAction>
	{
		public CallMicroflowClientActionFormPart(CallMicroflowClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			MicroflowSettingsUtil.CollectControls(this.Element.MicroflowSettings, grp);
		}

		public override bool OnEnter()
		{
			MicroflowSettings microflowSettings = this.Element.MicroflowSettings;
			if (microflowSettings.MicroflowId != null)
			{
				return true;
			}

			// Entry proceeds only if the selection helper reports true.
			return MicroflowSettingsUtil.SelectAndSetMicroflow(microflowSettings);
		}
	}
}
