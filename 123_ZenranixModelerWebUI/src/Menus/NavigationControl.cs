using System;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Menus
{
	/// <summary>
	/// The menu items of a menu (a menu document or a navigation profile) as a tree, with buttons
	/// to add, remove and move items. The selected item is reported through SelectionChanged (null
	/// when none), so the editor's properties show it; every change is one undo step, after which
	/// the container rebuilds the contents.
	/// </summary>
	public class NavigationControl : UserControl
	{
		private readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
		private readonly TreeViewAdv tree = new TreeViewAdv { Dock = DockStyle.Fill, FullRowSelect = true, HideSelection = false, BorderStyle = BorderStyle.None };
		private readonly ToolStripButton btnAdd, btnAddSub, btnRemove, btnUp, btnDown;
		private INavigationControlContainer container;
		private MenuItemCollection collection;
		private NavigationTreeModel model;

		public event Action<MenuItem> SelectionChanged;

		public NavigationControl()
		{
			btnAdd = AddButton("New item", Icons.Add, () => AddItem(collection));
			btnAddSub = AddButton("New sub item", Icons.AddSmall, () => AddItem(SelectedItem));
			btnRemove = AddButton("Delete", Icons.Remove, RemoveItem);
			btnUp = AddButton("Move up", Icons.MoveUp, () => MoveItem(-1));
			btnDown = AddButton("Move down", Icons.MoveDown, () => MoveItem(1));
			tree.NodeControls.Add(new NodeTextBox { DataPropertyName = nameof(MenuItemView.Caption) });
			tree.SelectionChanged += (sender, args) => OnSelectionChanged();
			Controls.Add(tree);
			Controls.Add(toolStrip);
			Height = 300;
		}

		/// <summary>
		/// Shows the items of the collection. The drag-drop helper is not needed for the tree's own
		/// buttons; callers without one pass nothing.
		/// </summary>
		public void Init(INavigationControlContainer container, MenuItemCollection collection, IDragDropHelper dragDropHelper = null)
		{
			this.container = container;
			this.collection = collection;
			model = new NavigationTreeModel(collection);
			tree.Model = model;
			UpdateButtons();
		}

		private ToolStripButton AddButton(string text, System.Drawing.Image image, Action action)
		{
			var button = new ToolStripButton(text, image, (sender, args) => action());
			toolStrip.Items.Add(button);
			return button;
		}

		private MenuItem SelectedItem => (tree.SelectedNode?.Tag as MenuItemView)?.Item;

		public void RebuildContents()
		{
			var selected = SelectedItem;
			model?.RaiseStructureChanged();
			tree.Root.ExpandAll();
			FocusElement(selected);
		}

		/// <summary>
		/// Selects the node of the given menu item; anything else clears the selection.
		/// </summary>
		public void FocusElement(object element)
		{
			tree.Root.ExpandAll();
			tree.SelectedNode = tree.AllNodes.FirstOrDefault(node => (node.Tag as MenuItemView)?.Item == element && element != null);
			UpdateButtons();
		}

		private void OnSelectionChanged()
		{
			UpdateButtons();
			SelectionChanged?.Invoke(SelectedItem);
		}

		private void UpdateButtons()
		{
			var item = SelectedItem;
			btnAdd.Enabled = collection != null;
			btnAddSub.Enabled = btnRemove.Enabled = item != null;
			btnUp.Enabled = item != null && item.Container.Items.IndexOf(item) > 0;
			btnDown.Enabled = item != null && item.Container.Items.IndexOf(item) < item.Container.Items.Count - 1;
		}

		private void AddItem(IMenuItemContainer parent)
		{
			MenuItem item = null;
			UndoManager.Do(collection, "add menu item", () => parent.AddItem(item = new MenuItem(parent, "New item")));
			Changed(item);
		}

		private void RemoveItem()
		{
			var item = SelectedItem;
			UndoManager.Do(collection, "delete menu item", () => item.Container.DeleteItem(item));
			Changed(null);
		}

		private void MoveItem(int offset)
		{
			var item = SelectedItem;
			var parent = item.Container;
			var index = parent.Items.IndexOf(item) + offset;
			UndoManager.Do(collection, "move menu item", () =>
			{
				parent.DeleteItem(item);
				parent.AddItem(item, index);
			});
			Changed(item);
		}

		private void Changed(MenuItem selected)
		{
			container.RebuildContents();
			FocusElement(selected);
			OnSelectionChanged();
		}
	}
}
