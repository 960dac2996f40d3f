/*
 * Holds the state of one docked tool window: identity, default and current dock position, order,
 * size, location, floating state, badge, and the content view model it hosts. IsVisible,
 * IsFloating, Size and the three badge properties raise change notifications through SetField; the
 * other properties are plain auto-properties. Init binds the content control's Visible one way to
 * IsVisible, so visibility flows from this model to the control and never back.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Eto.Drawing;
using Eto.Forms;
using static Eto.Forms.BindableExtensions;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolWindowViewModel : DockableWindowViewModel, IToolWindowViewModel
	{
		private bool isVisible;
		/// <summary>
		/// Starts with the default badge background, so a badge shown before any severity is set
		/// uses the normal color.
		/// </summary>
		private Color badgeColor = ColorScheme.DockControl.ToolWindowBadgeBackgroundDefault;
		private bool isFloating;
		private Size size;
		private int badgeValue;
		private bool showBadge;

		public string Id { get; set; }
		
		/// <summary>
		/// Only a Top default dock counts as horizontal; every other default position counts as
		/// vertical.
		/// </summary>
		public bool IsHorizontal => DefaultDockPosition == DockPosition.Top;
		public bool IsVertical => !IsHorizontal;
		
		public bool DefaultIsVisible { get; set; }
		
		public DockPosition DefaultDockPosition { get; set; }
		public DockPosition DockPosition { get; set; }
		public int DefaultSize { get; set; }
		public int DefaultOrder { get; set; }
		public int Order { get; set; }
		
		public IToolWindowContentViewModel ContentViewModel { get; set; }

		public bool IsVisible
		{
			get { return this.isVisible; }
			set { SetField(ref this.isVisible, value); }
		}

		public bool IsFloating
		{
			get { return this.isFloating; }
			set
			{
				SetField(ref this.isFloating, value);
			}
		}

		public Size Size
		{
			get { return this.size; }
			set { SetField(ref this.size, value); }
		}
		
		public Point Location { get; set; }

		public void Init()
		{
			this.Content.Bind(content => content.Visible, this, vm => vm.IsVisible, DualBindingMode.OneWay);
		}

		public int BadgeValue
		{
			get => this.badgeValue;
			set => this.SetField(ref this.badgeValue, value);
		}

		public Color BadgeColor
		{
			get => this.badgeColor;
			set => this.SetField(ref this.badgeColor, value);
		}
		
		public bool ShowBadge
		{
			get => this.showBadge;
			set => this.SetField(ref this.showBadge, value);
		}
	}
}
