/*
 * Registers the Variables tool window as a service. Init creates the view model and then the
 * control, so View and ViewModel are null until Init runs. The window is listed among the debug
 * windows, hidden by default and docked at the bottom. It is offered only while the cross-platform
 * flag is set.
 */
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Variables
{
	[Service]
	public class VariablesProvider : ToolWindowProvider
	{
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IProjectManager projectManager;
		private readonly Core.Gui.ITabbedEditorManager tabbedEditorManager;

		private VariablesViewModel variablesViewModel;
		private VariablesControl variablesControl;

		public override string Id => ID;

		public const string ID = "Variables";
		public override string Title => ID;
		public override string MenuItemTitle => "&Variables";
		/// <summary>
		/// Places the menu entry with the dynamically added debug-window items instead of the
		/// default None.
		/// </summary>
		public override DynamicallyAddedMenuKind DynamicallyAddedMenu => DynamicallyAddedMenuKind.DebugWindows;
		public override int MenuItemPosition => 3;
		public override bool DefaultIsVisible => false;

		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;
		public override int Order => 9;

		public VariablesProvider(ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, Core.Gui.ITabbedEditorManager tabbedEditorManager)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.projectManager = projectManager;
			this.tabbedEditorManager = tabbedEditorManager;
		}

		public override Core.Gui.IDockableWindowContent View => variablesControl;
		public override IToolWindowContentViewModel ViewModel => variablesViewModel;

		/// <summary>
		/// Must run before View or ViewModel is read, since both return these fields.
		/// </summary>
		public override void Init()
		{
			variablesViewModel = new VariablesViewModel(projectManager);
			variablesControl = new VariablesControl(variablesViewModel);
		}

		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;
	}
}
