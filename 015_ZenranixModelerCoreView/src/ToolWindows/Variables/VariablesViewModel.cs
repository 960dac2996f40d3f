/*
 * Variables tool-window view model; it adds nothing beyond the base's title and badge handling.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Variables
{
	public class VariablesViewModel : ToolWindowContentViewModelBase
	{
		public VariablesViewModel(IProjectManager projectManager)
		{
		}
	}
}
