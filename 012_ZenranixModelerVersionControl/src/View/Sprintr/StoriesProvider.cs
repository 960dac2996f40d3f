/*
 * Registers the Stories tool window as a service, docked at the bottom, visible by default and
 * enabled only when IsCrossPlatform is true. The constructor builds the view model first and then
 * the control, because StoriesControl subscribes to the view model's SprintChanged as it is
 * created. View and ViewModel then return these same two instances.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.View.Sprintr
{
	[Service]
	public class StoriesProvider : ToolWindowProvider
	{
		public const string ID = "Stories";

		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly StoriesControl storiesControl;
		private readonly StoriesViewModel storiesViewModel;

		public override string Id { get { return ID; } }
		public override string Title { get { return ID; } }
		/// <summary>
		/// The ampersand marks the access key of the menu entry, here the final s.
		/// </summary>
		public override string MenuItemTitle { get { return "Storie&s"; } }
		public override int MenuItemPosition { get { return 12; } }
		public override bool DefaultIsVisible { get { return true; } }
		public override DefaultDockPosition DefaultDockPosition { get { return DefaultDockPosition.Bottom; } }
		public override int Order { get { return 0; } }
		public override IDockableWindowContent View { get { return storiesControl; } }
		public override IToolWindowContentViewModel ViewModel { get { return storiesViewModel; } }
		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

		public StoriesProvider(ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, IOnlineServicesManager onlineServicesManager, IGuiThreadExecutor guiThreadExecutor)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			storiesViewModel = new StoriesViewModel(projectManager, onlineServicesManager, guiThreadExecutor);
			storiesControl = new StoriesControl(storiesViewModel);
		}

		/// <summary>
		/// Nothing is done here, since all wiring happens in the constructor.
		/// </summary>
		public override void Init()
		{
		}
	}
}
