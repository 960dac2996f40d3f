using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// Base of the views of the menu widgets; each menu widget draws its own kind of menu: the
	/// captions of the top-level items of its menu source, side by side or one under the other,
	/// or the widget's own caption while the source gives no items.
	/// </summary>
	public abstract class MenuWidgetView<TMenuWidget> : ConditionallyVisibleWidgetView<TMenuWidget>
		where TMenuWidget : MenuWidget
	{
		private const int ITEM_PADDING = 6;

		protected MenuWidgetView(IFormsContainerView container, TMenuWidget widget)
			: base(container, widget)
		{
		}

		/// <summary>
		/// Whether the items are drawn one under the other.
		/// </summary>
		protected abstract bool IsVertical { get; }

		/// <summary>
		/// Drawn while the menu source gives no items, e.g. "Menu bar".
		/// </summary>
		protected abstract string EmptyCaption { get; }

		private IList<string> GetCaptions()
		{
			var items = Element.MenuSource?.GetMenuItemCollection()?.Items;
			if (items == null || items.Count == 0)
				return new[] { EmptyCaption };
			return items.Select(item => item.Caption).ToList();
		}

		private int GetItemHeight()
		{
			return FormsDraw.ButtonFont.Height + 2 * ITEM_PADDING;
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			var itemCount = IsVertical ? GetCaptions().Count : 1;
			return new Size(maxWidth, itemCount * GetItemHeight());
		}

		public override void Paint(Graphics graphics)
		{
			var area = InnerRectangle;
			var itemHeight = GetItemHeight();
			var x = area.X;
			var y = area.Y;
			foreach (var caption in GetCaptions())
			{
				var width = IsVertical ? area.Width : (int)graphics.MeasureString(caption, FormsDraw.ButtonFont).Width + 2 * ITEM_PADDING;
				// Horizontal items that do not fit in the widget's width are left out.
				if (!IsVertical && x + width > area.Right)
					break;
				var itemRectangle = new Rectangle(x, y, width, itemHeight);
				graphics.DrawString(caption, FormsDraw.ButtonFont, Brushes.Black, new RectangleF(x + ITEM_PADDING, y + ITEM_PADDING, width - 2 * ITEM_PADDING, itemHeight - 2 * ITEM_PADDING));
				graphics.DrawRectangle(FormsDraw.LinePen, itemRectangle);
				if (IsVertical)
					y += itemHeight;
				else
					x += width;
			}
			base.Paint(graphics);
		}
	}
}
