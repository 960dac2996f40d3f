/*
 * Registers the Console tool window as a service. Init creates the view model and then the
 * control, so View and ViewModel are null until Init runs. ConsoleViewModel turns the project
 * manager's ProjectClosed and calls to InitConsoleDock into its own events. ConsoleControl passes
 * those events on to its handler. The window is offered only while the cross-platform flag is set.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Console
{
	[Service]
	public class ConsoleProvider : ToolWindowProvider
	{
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IProjectManager projectManager;

		private ConsoleViewModel consoleViewModel;
		private ConsoleControl consoleControl;

		public override string Id => ID;

		public const string ID = "Console";
		public override string Title => ID;
		/// <summary>
		/// The ampersand marks the menu mnemonic, here the letter o.
		/// </summary>
		public override string MenuItemTitle => "C&onsole";
		public override int MenuItemPosition => 3;
		public override bool DefaultIsVisible => false;

		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;
		public override int Order => 7;

		public ConsoleProvider(ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, Core.Gui.ITabbedEditorManager tabbedEditorManager)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.projectManager = projectManager;
		}

		/// <summary>
		/// Null before Init has run.
		/// </summary>
		public override Core.Gui.IDockableWindowContent View => consoleControl;

		public override IToolWindowContentViewModel ViewModel => consoleViewModel;

		public override void Init()
		{
			consoleViewModel = new ConsoleViewModel(projectManager);
			consoleControl = new ConsoleControl(consoleViewModel);
		}

		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;
	}

	public class ConsoleViewModel : ToolWindowContentViewModelBase
	{
		/// <summary>
		/// The no-op default delegates let both events be raised without a null check, even when
		/// nothing has subscribed.
		/// </summary>
		public event System.Action<IProject> ProjectClosed = _ => { };
		public event System.Action<IRuntimeControlContext, IRuntimeController> InitConsole = (_, _1) => { };

		public ConsoleViewModel(IProjectManager projectManager)
		{
			// Only the project is passed on; the second argument of the project manager's event is
			// dropped.
			projectManager.ProjectClosed += (project, _) => { ProjectClosed(project); };
		}

		/// <summary>
		/// Raises InitConsole with the given context and controller, and ConsoleControl's handler
		/// receives them.
		/// </summary>
		public void InitConsoleDock(IRuntimeControlContext runtimeControlContext, IRuntimeController runtimeController)
		{
			InitConsole(runtimeControlContext, runtimeController);
		}
	}
}
