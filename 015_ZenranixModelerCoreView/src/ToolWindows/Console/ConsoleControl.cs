/*
 * Passes console events to a platform-specific handler. The constructor hooks the handler's
 * NotifyProjectClosed and InitConsole to the matching view model events, so the handler does the
 * actual console work.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Console
{
	[Eto.Handler(typeof(IConsoleControlHandler))]
	public class ConsoleControl : ToolWindowControl
	{
		/// <summary>
		/// The handler comes from the [Eto.Handler] registration, so the platform must register an
		/// IConsoleControlHandler or this cast has nothing to use.
		/// </summary>
		private IConsoleControlHandler Handler => (IConsoleControlHandler) base.Handler;

		public ConsoleControl(ConsoleViewModel consoleViewModel)
		{
			consoleViewModel.ProjectClosed += Handler.NotifyProjectClosed;
			consoleViewModel.InitConsole += Handler.InitConsole;
		}

		public interface IConsoleControlHandler : Panel.IHandler, IContextMenuHost
		{
			void NotifyProjectClosed(IProject project);
			void InitConsole(IRuntimeControlContext runtimeControlContext, IRuntimeController runtimeController);
		}
	}
}
