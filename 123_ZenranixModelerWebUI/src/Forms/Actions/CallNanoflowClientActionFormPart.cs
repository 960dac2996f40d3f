/*
 * Form part for a client action that calls a nanoflow. Its controls come from the
 * nanoflow-settings helper, and entering it asks for a nanoflow when none is chosen yet.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class CallNanoflowClientActionFormPart : ClientActionFormPartBase<CallNanoflowClientAction>
	{
		public CallNanoflowClientActionFormPart(CallNanoflowClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			NanoflowSettingsUtil.CollectControlsForNanoflowSettings(this.Element, grp);
		}

		public override bool OnEnter()
		{
			// This short-circuits, so an action that already names a nanoflow is entered without a
			// prompt.
			return this.Element.NanoflowId != null || NanoflowSettingsUtil.SelectAndSetNanoflow(this.Element, this.Element.NanoflowId.Resolve<Nanoflow>(this.Element));
		}
	}
}
