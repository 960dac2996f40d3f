/*
 * Registers the Properties tool window with its menu title, menu position, right-side default dock
 * and order. Init builds the view model and then the control. View and ViewModel stay null until
 * Init runs. The window is enabled only when crossPlatformYesNo reports a cross-platform run.
 */
using System.Diagnostics.CodeAnalysis;
using Eto.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	public class PropertiesProvider : ToolWindowProvider
	{
		private PropertiesViewModel propertiesViewModel;
		private PropertiesControl propertiesControl;
		/// <summary>
		/// Serves as both the window Id and its Title.
		/// </summary>
		public const string ID = "Properties";
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IProjectManager projectManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		public override string Id => ID;
		public override string Title => ID;
		public override string MenuItemTitle => "&Properties";
		public override int MenuItemPosition => 11;
		public override bool DefaultIsVisible => true;
		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;
		public override int Order => 1;
		public override IDockableWindowContent View => propertiesControl;
		public override IToolWindowContentViewModel ViewModel => propertiesViewModel;
		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

		public PropertiesProvider(ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, ITabbedEditorManager tabbedEditorManager)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.projectManager = projectManager;
			this.tabbedEditorManager = tabbedEditorManager;
		}

		public override void Init()
		{
			// The view model must exist first, because the control's constructor subscribes to its
			// events.
			propertiesViewModel = new PropertiesViewModel(tabbedEditorManager, projectManager);
			propertiesControl = new PropertiesControl(propertiesViewModel);
		}
	}
}
