using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ButtonBars
{
	/// <summary>
	/// Canvas view of a control bar (of a data view or a grid): its items stand left to right, and
	/// items of the kinds the bar allows can be dropped on it.
	/// </summary>
	public abstract class ButtonBarView<TBar> : FormsElementView<TBar>, IControlBarView
		where TBar : class, IControlBar
	{
		private const int ITEM_SPACING = 4;

		private readonly List<IControlBarItemView> itemViews = new List<IControlBarItemView>();

		protected ButtonBarView(IFormsContainerView container, TBar element)
			: base(container, element)
		{
			foreach (var item in element.Items)
			{
				var itemView = CreateItemView(item);
				if (itemView != null)
				{
					itemViews.Add(itemView);
				}
			}
		}

		public IControlBar ControlBar => Element;

		public virtual string ItemName => "button";

		/// <summary>
		/// The item kinds this bar can show; by default the ones it allows.
		/// </summary>
		public virtual IEnumerable<ItemType> GetAllItemTypes()
		{
			return GetAllowedItemTypes();
		}

		public abstract IEnumerable<ItemType> GetAllowedItemTypes();

		/// <summary>
		/// Null for an item of a kind the bar does not know.
		/// </summary>
		public IControlBarItemView CreateItemView(ControlBarItem item)
		{
			var itemType = GetAllItemTypes().FirstOrDefault(t => t.IsTypeOf(item));
			return itemType?.CreateView(this, item);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return itemViews;
		}

		public IView DeleteChild(IMoveableView childView)
		{
			var itemView = (IControlBarItemView)childView;
			Element.RemoveChild(itemView.ControlBarItem);
			itemViews.Remove(itemView);
			return this;
		}

		public bool CanInsertElement(IMoveableView view)
		{
			var itemView = view as IControlBarItemView;
			return itemView != null && GetAllowedItemTypes().Any(t => t.IsTypeOf(itemView.ControlBarItem));
		}

		/// <summary>
		/// The item goes at the end of the bar.
		/// </summary>
		public void InsertElement(IMoveableView view)
		{
			var itemView = (IControlBarItemView)view;
			if (Element.InsertItem(Element.Items.Count(), itemView.ControlBarItem))
			{
				itemViews.Add(itemView);
			}
		}

		/// <summary>
		/// Places the items left to right, each sized against the bar's width; the bar is as high
		/// as its highest item.
		/// </summary>
		public override void SetLocation(Graphics graphics, Point location)
		{
			base.SetLocation(graphics, location);
			int x = location.X + ITEM_SPACING;
			int height = 0;
			foreach (var itemView in itemViews)
			{
				itemView.CalculateSize(graphics, Width - 2 * ITEM_SPACING);
				itemView.SetLocation(graphics, new Point(x, location.Y + ITEM_SPACING));
				x += itemView.Width + ITEM_SPACING;
				height = System.Math.Max(height, itemView.Height);
			}
			Height = height + 2 * ITEM_SPACING;
		}
	}
}
