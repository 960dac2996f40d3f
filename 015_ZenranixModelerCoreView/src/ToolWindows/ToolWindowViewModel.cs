/*
 * Holds layout and badge state for one tool window. Init derives the starting Size from
 * DefaultPosition and DefaultSize and binds the content's Visible to IsVisible. Both properties
 * must therefore be set before Init.
 */
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.MainWindow;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolWindowViewModel : DockableWindowViewModel, IToolWindowViewModel
	{
		public string Id { get; set; }
		public IMenuItemViewModel MenuItemViewModel { get; set; }

		/// <summary>
		/// Only Bottom counts as horizontal; every other position is treated as vertical.
		/// </summary>
		public bool IsHorizontal => DefaultPosition == DefaultDockPosition.Bottom;
		public bool IsVertical => !IsHorizontal;
		public bool DefaultIsVisible { get; set; }
		public DefaultDockPosition DefaultPosition { get; set; }
		public int DefaultSize { get; set; }
		public int MinSize { get; set; }
		public int Order { get; set; }

		public IToolWindowContentViewModel ContentViewModel { get; set; }

		private bool isVisible;

		public bool IsVisible
		{
			get => isVisible;
			set => SetField(ref isVisible, value);
		}

		private Size size;

		public Size Size
		{
			get => size;
			set => SetField(ref size, value);
		}

		public void Init()
		{
			// Only the dock axis gets a size. For example, Bottom with DefaultSize 280 gives
			// Size(0, 280), and any other position gives Size(280, 0).
			Size = IsHorizontal ? new Size(0, DefaultSize) : new Size(DefaultSize, 0);
			Content.Bind(c => c.Visible, this, vm => vm.IsVisible);
		}

		private int badgeValue;

		public int BadgeValue
		{
			get => badgeValue;
			set => SetField(ref badgeValue, value);
		}

		/// <summary>
		/// Starts with the same color that UpdateBadge uses for Normal severity.
		/// </summary>
		private Color badgeColor = (Color)ColorScheme.Background.ToolWindowBadge;

		public Color BadgeColor
		{
			get => badgeColor;
			set => SetField(ref badgeColor, value);
		}

		private bool showBadge;

		public bool ShowBadge
		{
			get => showBadge;
			set => SetField(ref showBadge, value);
		}
	}
}
