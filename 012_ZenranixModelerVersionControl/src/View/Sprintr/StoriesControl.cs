/*
 * Tool window panel for sprint stories whose drawing is left to a platform handler implementing
 * IStoriesControlHandler. The constructor forwards every SprintChanged from the view model to that
 * handler and sets its background from the color scheme.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.View.Sprintr
{
	[Eto.Handler(typeof(IStoriesControlHandler))]
	public class StoriesControl : ToolWindowControl
	{

		public StoriesControl(StoriesViewModel storiesViewModel)
		{
			storiesViewModel.SprintChanged += Handler.NotifySprintChanged;
			Handler.BackgroundColor = ColorScheme.Background.ToolWindow;
		}

		private new IStoriesControlHandler Handler => (IStoriesControlHandler)base.Handler;

		public interface IStoriesControlHandler : Panel.IHandler, IContextMenuHost
		{
			void NotifySprintChanged(Sprint sprint, bool isSprintrProject);
		}
	}
}
