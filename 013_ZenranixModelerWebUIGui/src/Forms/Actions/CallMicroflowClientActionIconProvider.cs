/*
 * Picks the icons for a call-microflow action from its microflow reference. When the microflow id
 * does not resolve to an IMicroflow, the error icon is shown; otherwise the microflow icon is
 * shown. Both the Eto and the legacy System.Drawing versions resolve the id again on each call.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using ClientAction = Zenranix.Modeler.WebUI.Forms.Actions.ClientAction;

#endregion

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	[Service]
	public class CallMicroflowClientActionIconProvider : ObjectIconProvider<CallMicroflowClientAction>
	{
		public override Eto.Drawing.Image GetIcon(CallMicroflowClientAction obj)
		{
			if (IdentifierUtil.Resolve<IMicroflow>(obj.MicroflowSettings.MicroflowId, obj) == null)
				return EtoIcons.Error;
			return EtoIcons.Microflow;
		}

		public override System.Drawing.Image GetLegacyIcon(CallMicroflowClientAction obj)
		{
			if (IdentifierUtil.Resolve<IMicroflow>(obj.MicroflowSettings.MicroflowId, obj) == null)
				return Icons.Error;
			return Icons.Microflow;
		}
	}

}
