using Eto.Forms;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows {
	/// <summary>
	/// View model for the Stories tool window; it creates its own Stories control once and exposes
	/// it as the dockable content.
	/// </summary>
	internal class StoriesViewModel : ToolWindowContentViewModelBase {
		private readonly Stories stories;

		public StoriesViewModel() {
			stories = new Stories();
		}

		public override IDockableWindowContent Content => stories;

		/// <summary>
		/// Forwards the control's title so the provider and the control never disagree on the tab
		/// text.
		/// </summary>
		public string TabTitle => stories.TabTitle;

		/// <summary>
		/// An Eto control that forms the contents of a to-be-implemented 'Stories' tool-window.
		/// </summary>
		private class Stories : ToolWindowControl {
			public Stories() {
				Content = new Label { Text = TabTitle };
				BackgroundColor = Eto.Drawing.Colors.White;
			}

			public string TabTitle => "Stories";
		}
	}
}
