/*
 * Generic status grid for a subtype TObj of DocumentStatusItem, exposed through
 * IDocumentStatusGrid. The interface works on the base item type, so values passed in must be
 * checked back down to TObj. Values going out are returned as the base type. As in the non-generic
 * grid, the object sequence is captured in a lambda and enumerated again on each reload.
 */
using Zenranix.Modeler.VersionControl.Status.States;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Theming;
using System.Collections.Generic;
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
	class DocumentStatusGrid<TObj> : Grid<TObj>, IDocumentStatusGrid where TObj : DocumentStatusItem
	{
		public DocumentStatusGrid(IEnumerable<TObj> objects, IStorageUnit unit, Action<IEtoGridConfig<TObj>> initGrid) : base(() => objects, initGrid)
		{
			this.Unit = unit;
		}

		public IStorageUnit Unit { get; }

		#region IDocumentStatusGrid

		public Eto.Forms.Panel Panel { get { return this; } }

		/// <summary>
		/// Each call adds a handler, and the activated TObj is passed on as a DocumentStatusItem.
		/// </summary>
		public void SubscribeForActivateRow(Action<DocumentStatusItem> subscription)
		{
			this.ActivateRow += (sender, item) => subscription(item);
		}

		public void SubscribeForSelectionChanged(Action<IEnumerable<DocumentStatusItem>> subscription)
		{
			this.SelectionChanged += (sender, items) => subscription(items);
		}

		DocumentStatusItem IDocumentStatusGrid.GetSelectedItem()
		{
			return GetSelectedItem();
		}

		IEnumerable<DocumentStatusItem> IDocumentStatusGrid.GetSelectedItems()
		{
			return GetSelectedItems();
		}

		void IDocumentStatusGrid.SetFilter(Func<DocumentStatusItem, bool> filter)
		{
			this.SetFilter(filter);
		}

		/// <summary>
		/// A null item becomes default(TObj), which is null for this reference type, and
		/// selectFirstWhenNull is passed on unchanged. An item of some other subtype of
		/// DocumentStatusItem throws InvalidOperationException. Any other item is cast and
		/// selected.
		/// </summary>
		void IDocumentStatusGrid.SelectItem(DocumentStatusItem item, bool selectFirstWhenNull)
		{
			if (item == null)
			{
				this.SelectItem(default(TObj), selectFirstWhenNull);
				return;
			}
			if ((item as TObj )== null)
				throw new InvalidOperationException();
			this.SelectItem((TObj)item, selectFirstWhenNull);
		}

		void IDocumentStatusGrid.ReloadObjects()
		{
			this.ReloadObjects();
		}

		bool IDocumentStatusGrid.HasItems => this.HasItems;

		void IDocumentStatusGrid.UpdateContextMenu(IReadOnlyCollection<MenuItemModel> menuItemModels)
		{
			this.UpdateContextMenu(menuItemModels);
		}

		#endregion
	}
}
