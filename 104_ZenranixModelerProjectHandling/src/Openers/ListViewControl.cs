/*
 * Scrollable list control that builds one row per item with a caller-supplied builder, wraps each
 * row in a styled panel and tracks one selected item. Any change to the Items collection rebuilds
 * all rows on the UI thread and drops the selection. It then shows either the rows or an
 * empty-state layout. ShowLoading swaps in a spinner until HideLoading recomputes the content.
 * Rows switch between the normal, hover and selected style strings, and a click on the selected
 * row deselects it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    // the theming bitmaps, not the namespace Zenranix.Modeler.Images of the enclosing namespace
    using Images = Zenranix.Modeler.Theming.Images;

	public sealed class ListViewControl<T> : Scrollable
	{
		static readonly object SelectedItemChangedKey = new object();

		private const int ITEM_SPACING = 8;

		public string ItemStyle { get; set; } = string.Empty;

		public string ItemHoverStyle { get; set; } = string.Empty;

		public string ItemSelectedStyle { get; set; } = string.Empty;

		private ExtendedObservableCollection<T> _items = new ExtendedObservableCollection<T>();

		private T selectedItem;

		private Panel selectedItemControl;

		private readonly Func<T, Control> itemBuilder;

		private readonly StackLayout layout;

		/// <summary>
		/// Built once in the constructor and reused by every ShowLoading call.
		/// </summary>
		private readonly Control loadingLayout;

		private Control emptyLayout;

		private Func<Control> emptyLayoutBuilder = BuildDefaultEmptyLayout;

		public ListViewControl(Func<T, Control> itemBuilder)
		{
			this.itemBuilder = itemBuilder;

			this.loadingLayout = BuildLoadingLayout();
			// Built eagerly from the current builder. Assigning EmptyLayoutBuilder builds a new
			// one.
			this.emptyLayout = EmptyLayoutBuilder();

			layout = new StackLayout()
			{
				Orientation = Orientation.Vertical,
				Padding = new Padding(0, 0, 2, 0),
				Spacing = ITEM_SPACING
			};

			// The collection starts empty, so this first shows the empty layout.
			SetContent();

			_items.CollectionChanged += ItemsChanged;
		}

		public T SelectedItem
		{
			get { return this.selectedItem; }
			private set
			{
				// Raises only on a real change, compared with the old item's Equals. With A
				// selected, setting A does nothing, while setting B or null raises. Null to null
				// does nothing.
				var selectedItemChanged =
					(this.selectedItem != null && !this.selectedItem.Equals(value)) || 
					(this.selectedItem == null && value != null);

				if (selectedItemChanged)
				{
					this.selectedItem = value;
					// The sender is the panel held in selectedItemControl, which callers update
					// before assigning this property.
					OnSelectedItemChanged(this.selectedItemControl, new SelectedItemEventArgs<T>(this.selectedItem));
				}
			}
		}

		[UsedImplicitly]
		public ExtendedObservableCollection<T> Items
		{
			get { return _items; }
			set
			{
				// The old collection is unhooked so its changes stop rebuilding this list, and the
				// Reset call rebuilds rows for the new one at once. Assigning null leaves the
				// current rows on screen.
				if (_items != null)
					_items.CollectionChanged -= ItemsChanged;
				_items = value;

				if (_items != null)
				{
					_items.CollectionChanged += ItemsChanged;
					ItemsChanged(_items, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
				}
			}
		}

		[UsedImplicitly]
		public event EventHandler<EventArgs> SelectedItemChanged
		{
			// Handlers live in Eto's per-control Properties store under a private key rather than
			// in a delegate field.
			add { Properties.AddEvent(SelectedItemChangedKey, value); }
			remove { Properties.RemoveEvent(SelectedItemChangedKey, value); }
		}

		private void OnSelectedItemChanged(object sender, EventArgs e)
		{
			Properties.TriggerEvent(SelectedItemChangedKey, sender, e);
		}

		public event EventHandler<MouseEventArgs> ItemDoubleClick;

		public Func<Control> EmptyLayoutBuilder
		{
			get { return emptyLayoutBuilder; }
			set
			{
				emptyLayoutBuilder = value;
				// Content is not swapped here; the new empty layout appears at the next
				// SetContent.
				emptyLayout = emptyLayoutBuilder();
			}
		}

		private static Control BuildLoadingLayout()
		{
			// The spinner is vertically centered because the two empty panels around it expand to
			// share the remaining height.
			return new StackLayout
			{
				Orientation = Orientation.Vertical,
				HorizontalContentAlignment = HorizontalAlignment.Stretch,
				Spacing = ITEM_SPACING,
				Items =
				{
					new StackLayoutItem(new Panel(), true),
					new StackLayoutItem(
						new Panel()
						{
							Content = new Spinner()
						},
						HorizontalAlignment.Center),
					new StackLayoutItem(new Panel(), true)
				}
			};
		}

		private static Control BuildDefaultEmptyLayout()
		{
			return new StackLayout
			{
				Orientation = Orientation.Vertical,
				HorizontalContentAlignment = HorizontalAlignment.Stretch,
				Items =
				{
					new StackLayoutItem(new Panel(), true),
					new StackLayoutItem(
						new Panel()
						{
							Content = new ImageView()
							{
								Image = Images.NoResults
							}
						},
						HorizontalAlignment.Center),
					new StackLayoutItem(new Panel(), true)
				}
			};
		}

		private StackLayoutItem CreateListItem(T dataItem, Control item)
		{
			// DataContext keeps the data item, so a click can recover it from the panel directly.
			var itemPanel = new Panel
			{
				Style = ItemStyle,
				Content = item,
				DataContext = dataItem,
			};

			RegisterItemMouseEvents(itemPanel);

			return new StackLayoutItem(itemPanel, HorizontalAlignment.Stretch);
		}

		private void OnListItemMouseEnter(object sender, MouseEventArgs args)
		{
			args.Handled = true;

			// The selected row keeps its selected style while hovered and after the pointer
			// leaves.
			if (sender is Panel item && item != selectedItemControl)
				item.Style = ItemHoverStyle;
		}

		private void OnListItemMouseLeave(object sender, MouseEventArgs args)
		{
			args.Handled = true;

			if (sender is Panel item && item != selectedItemControl)
				item.Style = ItemStyle;
		}

		private void DeregisterItemMouseEvents(StackLayoutItem listItem)
		{
			if (listItem.Control is IMouseInputSource panel)
			{
				panel.MouseEnter -= OnListItemMouseEnter;
				panel.MouseLeave -= OnListItemMouseLeave;
				panel.MouseUp -= OnListItemMouseUp;
				panel.MouseDoubleClick -= ItemDoubleClick;
			}
		}

		private void RegisterItemMouseEvents(IMouseInputSource panel)
		{
			panel.MouseEnter += OnListItemMouseEnter;
			panel.MouseLeave += OnListItemMouseLeave;
			panel.MouseUp += OnListItemMouseUp;
			// This adds the ItemDoubleClick handlers present when the row is built. Handlers
			// subscribed later reach rows only after the next rebuild.
			panel.MouseDoubleClick += ItemDoubleClick;
		}

		private void ClearSelectedItem()
		{
			// The panel is cleared before the item, so the event raised for a non-null previous
			// selection has no sender panel.
			this.selectedItemControl = null;
			this.SelectedItem = default(T);
		}

		private void OnListItemMouseUp(object sender, MouseEventArgs args)
		{
			args.Handled = true;

			// A row whose data item is null fails the "is T" test and cannot be selected.
			if (sender is Panel item && item.DataContext is T dataContext)
			{
				// The previous selection loses its highlight first, so a click on that same row
				// leaves it unstyled and clears the selection.
				if (this.selectedItemControl != null)
					this.selectedItemControl.Style = ItemStyle;

				if (item == this.selectedItemControl)
				{
					ClearSelectedItem();
					return;
				}

				item.Style = ItemSelectedStyle;

				this.selectedItemControl = item;
				this.SelectedItem = dataContext;
			}
		}

		public void ShowLoading()
		{
			// Application.Instance.Invoke runs the change on the UI thread, so these methods may
			// be called from background work.
			Application.Instance.Invoke(() => Content = loadingLayout);
		}

		public void HideLoading()
		{
			Application.Instance.Invoke(SetContent);
		}

		private void SetContent()
		{
			// Null or empty Items shows the empty layout, since a null count compared with 0 is
			// false.
			Content = Items?.Count > 0 ? layout : emptyLayout;
		}

		private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			// Every change type, not just Reset, tears down and rebuilds all rows, with layout
			// suspended so the stack is laid out once.
			Application.Instance.Invoke(() =>
			{
				layout.SuspendLayout();

				RemoveFromLayout();
				AddToLayout();
				SetContent();

				layout.ResumeLayout();
			});
		}

		private void AddToLayout()
		{
			var items = Items
				.Select(i => CreateListItem(i, itemBuilder(i)))
				.ToList();

			layout.Items.AddRange(items);
		}

		private StackLayoutItem Create(T i)
		{
			return CreateListItem(i, itemBuilder(i));
		}

		private void RemoveFromLayout()
		{
			// Row handlers are removed before the rows are dropped. Clearing the selection here
			// means any collection change raises SelectedItemChanged if something was selected.
			foreach (var item in layout.Items)
				DeregisterItemMouseEvents(item);

			ClearSelectedItem();
			layout.Items.Clear();
		}
	}

	public class SelectedItemEventArgs<T> : EventArgs
	{
		public SelectedItemEventArgs(T item)
		{
			this.SelectedItem = item;
		}

		private T SelectedItem { get; }
	}
}
