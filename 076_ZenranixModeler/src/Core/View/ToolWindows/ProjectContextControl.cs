/*
 * Builds the project-context tool-window content: it sets the view model as data context and puts
 * a ProjectContentGrid inside a panel that fills an expanding stack layout.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.View.ToolWindows;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ProjectContextControl : ToolWindowControl
	{
		public ProjectContextControl(ProjectContentViewModel viewModel)
		{
			this.DataContext = viewModel;
			var grid = new ProjectContentGrid(viewModel);
			var panel = new Panel
			{
				Content = grid
			};

			var layout = new StackLayout(
				new StackLayoutItem(panel, expand: true))
			{
				Style = "TabErrorsToolWindowStyleStackLayout"
			};

			this.Content = layout;
		}
	}
}
