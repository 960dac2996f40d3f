// The canvas view of a navigation list (see NavigationList): an outlined box the full width available, named inside.
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Elements;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.NavigationLists
{
	/// <summary>
	/// Lays out at a fixed height and whatever width it is offered, then paints the outline and a
	/// one-line label naming the list.
	/// </summary>
	internal class NavigationListView : OutlinedWidgetView<NavigationList>
	{
		/// <summary>
		/// Scaled for the screen DPI once, when the class is first used.
		/// </summary>
		private static readonly int HEIGHT = DpiUtil.DpiAware(40);
		private static readonly Font FONT = StyleSheet.SmallFont;

		public NavigationListView(IFormsContainerView container, NavigationList widget)
			: base(container, widget)
		{
		}

		/// <summary>
		/// The content is ignored; the view always takes the full width offered.
		/// </summary>
		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			return new Size(maxWidth, HEIGHT);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			// The label is centred vertically and, when it is too long for InnerRectangle, cut off
			// with an ellipsis.
			using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			{
				graphics.DrawString($"Navigation list '{Element.Name}'", FONT, Brushes.DimGray, InnerRectangle, format);
			}
		}
	}
}
