/*
 * Registers the Toolbox tool window with its menu entry, a right-side default dock and order 2.
 * Init creates a view model bound to the editor manager, then has the factory build the view for
 * it. View and ViewModel stay null until Init runs.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	internal class ToolboxProvider : ToolWindowProvider
	{
		private readonly IToolboxFactory toolboxFactory;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		public const string ID = "Toolbox";
		private IDockableWindowContent view;
		private ToolboxViewModel viewModel;

		public ToolboxProvider(IToolboxFactory toolboxFactory, ITabbedEditorManager tabbedEditorManager, IModelerSettingsManager modelerSettingsManager, ICrossPlatformYesNo crossPlatformYesNo)
		{
			this.toolboxFactory = toolboxFactory;
			this.tabbedEditorManager = tabbedEditorManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.crossPlatformYesNo = crossPlatformYesNo;
		}

		public override string Id => ID;
		public override string Title => ID;
		public override string MenuItemTitle => "&Toolbox";
		public override int MenuItemPosition => 13;
		public override bool DefaultIsVisible => true;
		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;
		public override int Order => 2;
		public override IDockableWindowContent View => view;
		public override IToolWindowContentViewModel ViewModel => viewModel;
		/// <summary>
		/// Enabled on a cross-platform run, or otherwise only when the EnableNewToolbox setting is
		/// on.
		/// </summary>
		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform || modelerSettingsManager.Settings.EnableNewToolbox;

		public override void Init()
		{
			viewModel = new ToolboxViewModel(tabbedEditorManager);
			// The factory receives the view model, so the view can subscribe to its content
			// changes.
			view = toolboxFactory.Create(viewModel);
		}
	}
}
