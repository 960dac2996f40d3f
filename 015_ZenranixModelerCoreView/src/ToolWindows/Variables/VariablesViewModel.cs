using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core.ImportExport;
using Zenranix.Modeler.Core.Variables;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VariablesView.ViewModels;

namespace Zenranix.Modeler.Core.View.ToolWindows.Variables
{
	public class VariablesViewModel : ToolWindowContentViewModelBase
	{
		/// <summary>
		/// The project manager is accepted but not yet used.
		/// </summary>
		public VariablesViewModel(IProjectManager projectManager)
		{
		}
	}
}
