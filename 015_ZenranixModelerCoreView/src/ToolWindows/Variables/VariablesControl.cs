/*
 * Panel for the Variables tool window; Handler casts Eto's handler to IVariablesControlHandler.
 */
using Eto.Forms;
using Zenranix.Modeler.DockControls;

namespace Zenranix.Modeler.Core.View.ToolWindows.Variables
{
	[Eto.Handler(typeof(IVariablesControlHandler))]
	public partial class VariablesControl : ToolWindowControl
	{
		private IVariablesControlHandler Handler => (IVariablesControlHandler) base.Handler;

		public VariablesControl(VariablesViewModel variablesViewModel)
		{
		}
	}
}
