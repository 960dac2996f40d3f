/*
 * Describes the project-context tool window. It gives the window its id and titles, puts it in the
 * support-tools menu at position 1, hides it by default, and docks it at the top with order 12.
 * Init creates the ProjectContentViewModel and ProjectContextControl pair.
 */
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.View.ToolWindows.VersionControl
{
	using Zenranix.Modeler.Internationalization;
	using Zenranix.Modeler.Theming;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Core.Gui;
	using Zenranix.Modeler.Core.View.MainWindow;
	using Zenranix.Modeler.Core.View.VersionControl;

	[Service]
	internal class ProjectContextInfoProvider : ToolWindowProvider
	{
		private readonly IRootContext rootContext;
		/// <summary>
		/// View and ViewModel return null until Init has run, and each call to Init creates a new
		/// pair.
		/// </summary>
		private ProjectContentViewModel viewModel;
		private ProjectContextControl view;

		public ProjectContextInfoProvider(IRootContext rootContext)
		{
			this.rootContext = rootContext;
		}

		public override string Id
		{
			get { return "ProjectContext"; }
		}

		public override LocalizableString Title
		{
			get { return VersionControlConstants.ProjectContextToolName; }
		}

		public override LocalizableString MenuItemTitle
		{
			get { return VersionControlConstants.ProjectContextMenuItemName; }
		}

		public override ToolWindowMenu Menu
		{
			get { return ToolWindowMenu.SupportTools; }
		}

		public override int MenuItemPosition
		{
			get { return 1; }
		}

		public override bool DefaultIsVisible
		{
			get { return false; }
		}

		/// <summary>
		/// Top is the only default position that ToolWindowViewModel treats as horizontal.
		/// </summary>
		public override DockPosition DefaultDockPosition
		{
			get { return DockPosition.Top; }
		}

		public override int Order
		{
			get { return 12; }
		}

		public override IDockableWindowContent View
		{
			get { return this.view; }
		}

		public override IToolWindowContentViewModel ViewModel
		{
			get { return this.viewModel; }
		}

		public override void Init()
		{
			this.viewModel = new ProjectContentViewModel(this.rootContext);
			this.view = new ProjectContextControl(this.viewModel);
		}
	}
}
