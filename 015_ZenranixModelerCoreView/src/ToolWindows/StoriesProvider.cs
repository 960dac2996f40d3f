using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Core.View.ToolWindows {
	[Service]
	internal class StoriesProvider : ToolWindowProvider {
		private const string ID = "Stories";

		// When this provider is instantiated and Init() is called, the construction part of the lifetime of this instance has ended and the view model lifetime starts
		private StoriesViewModel storiesViewModel;

		public override string Id => ID;

		public override string DockTitle => ID;

		/// <summary>
		/// Before Init() runs there is no view model, so the tab falls back to the dock title,
		/// which is the same "Stories" text.
		/// </summary>
		public override string TabTitle => storiesViewModel?.TabTitle ?? DockTitle;

		public override string MenuItemTitle => "Storie&s";

		/// <summary>
		/// MenuItemPosition and Order are fixed numbers compared against other tool window
		/// providers when menus and docking are laid out.
		/// </summary>
		public override int MenuItemPosition => 11;

		public override bool DefaultIsVisible => true;

		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;

		public override int Order => 0;

		/// <summary>
		/// Stays null until Init() is called; callers reading it earlier get null.
		/// </summary>
		public override IToolWindowContentViewModel ContentViewModel => storiesViewModel;

		public override void Init() => storiesViewModel = new StoriesViewModel();
	}
}
