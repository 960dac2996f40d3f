/*
 * Turns mouse events on a tree control's items and empty space into selection changes, context
 * menus, activation and the start of a drag. A primary press records where it happened, and a
 * release clears that record. Moving past a threshold, or leaving the item with the button held,
 * starts one drag and also clears it. Ctrl (the platform's common modifier) toggles a row and
 * Shift selects a range from the current selected row. Either one applies only when multiple
 * selection is allowed and the item is multi-selectable.
 */
using System;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
	public class TreeControlMouseHandler<TElement> : ITreeControlMouseHandler
		where TElement : class
	{
		private const float DRAG_DISTANCE_THRESHOLD = 10f;
		private readonly TreeControl<TElement> treeControl;
		private readonly ITreeViewModel viewModel;
		private PointF? mouseDownLocation;

		public TreeControlMouseHandler(TreeControl<TElement> treeControl, ITreeViewModel viewModel)
		{
			this.treeControl = treeControl;
			this.viewModel = viewModel;
			treeControl.Handler.WhitespaceMouseDown += (s, e) => OnWhitespaceMouseDown();
			treeControl.Handler.WhitespaceMouseUp += (s, e) => OnWhitespaceMouseUp(e);
		}

		public void OnTreeItemMouseDoubleClick(MouseEventArgs e)
		{
			if (NoModifier(e))
				treeControl.RaiseActivated();
		}

		public void OnTreeItemMouseMove(Eto.Forms.MouseEventArgs e)
		{
			if (e.Buttons != MouseButtons.Primary)
			{
				e.Handled = true;
				return;
			}
			if (mouseDownLocation == null)
			{
				e.Handled = true;
				return;
			}

			// Moves shorter than 10 units of straight-line distance are treated as jitter within a
			// click and do not start a drag.
			if (PointF.Distance(mouseDownLocation.Value, e.Location) < DRAG_DISTANCE_THRESHOLD)
			{
				e.Handled = true;
				return;
			}

			// Clearing the press point means one press starts at most one drag.
			mouseDownLocation = null;

			treeControl.RaiseBeginDragDrop(e);
			e.Handled = true;
		}

		public void OnTreeItemMouseLeave(Eto.Forms.MouseEventArgs e)
		{
			if (e.Buttons != MouseButtons.Primary)
			{
				e.Handled = true;
				return;
			}

			if (mouseDownLocation == null)
			{
				e.Handled = true;
				return;
			}

			mouseDownLocation = null;

			treeControl.RaiseBeginDragDrop(e);
			e.Handled = true;
		}

		public void OnTreeItemMouseDown(Eto.Forms.MouseEventArgs e)
		{
			var itemUnderMouse = ItemUnderMouse(e);

			if (e.Buttons == MouseButtons.Alternate)
			{
				// && binds tighter than ||, so the single item is selected when multiple selection
				// is off, or when there is no modifier and the item is unselected. Right-clicking
				// an already selected item with no modifier keeps the whole selection for the
				// context menu.
				if (!viewModel.AllowMultipleSelection ||
				    NoModifier(e) && !treeControl.SelectedItems.Contains(itemUnderMouse))
					treeControl.SelectedItem = itemUnderMouse;
				else
					TryApplyMultiSelection(e, itemUnderMouse);
			}
			else if (e.Buttons == MouseButtons.Primary)
			{
				mouseDownLocation = e.Location;

				// A plain press on an already selected item leaves the selection alone so the
				// whole selection can be dragged; a later plain release narrows it to that item.
				if (NoModifier(e))
				{
					if (!treeControl.SelectedItems.Contains(itemUnderMouse))
						treeControl.SelectedItem = itemUnderMouse;
				}
			}
		}

		public void OnTreeItemMouseUp(Eto.Forms.MouseEventArgs e)
		{
			mouseDownLocation = null;
			var itemUnderMouse = ItemUnderMouse(e);
			if (e.Buttons == MouseButtons.Alternate)
				// Show context menu when the right mouse button is pressed
				treeControl.ContextMenu?.Show(treeControl);
			else if (e.Buttons == MouseButtons.Primary)
			{
				// when the multi select key is pressed do multi selection
				// If shift and no MultiSelection ability --> select item, else multiSelect
				if (NoModifier(e) || !viewModel.AllowMultipleSelection)
					treeControl.SelectedItem = itemUnderMouse;
				else
					TryApplyMultiSelection(e, itemUnderMouse);
			}
		}

		internal void OnWhitespaceMouseDown()
		{
			treeControl.ClearSelection();
		}

		internal void OnWhitespaceMouseUp(Eto.Forms.MouseEventArgs e)
		{
			if (e.Buttons == MouseButtons.Alternate)
				// Show context menu when the right mouse button is pressed
				treeControl.ContextMenu?.Show(treeControl);
		}

		private void TryApplyMultiSelection(Eto.Forms.MouseEventArgs e, ITreeItemViewModel itemUnderMouse)
		{
			if (!viewModel.IsMultiSelectable(itemUnderMouse))
				return;

			if (CtrlModifier(e))
			{
				// Add or remove item from selection
				ToggleMultiSelection(itemUnderMouse);
			}
			else if (ShiftModifier(e))
			{
				// Expand selection till the item selected (Explorer pattern in Windows OS)
				ExpandSelectionRange(itemUnderMouse);
			}
		}

		private void ToggleMultiSelection(ITreeItemViewModel item)
		{
			var selectedRows = treeControl.SelectedRows.ToList();
			var row = treeControl.GetRowIndexes(new[] {item}).FirstOrDefault();
			if (selectedRows.Contains(row))
				selectedRows.Remove(row);
			else
				selectedRows.Add(row);
			treeControl.SelectedRows = selectedRows;
		}

		private void ExpandSelectionRange(ITreeItemViewModel itemUnderMouse)
		{
			var itemIndex = treeControl.GetRowIndexes(new[] {itemUnderMouse}).FirstOrDefault();
			var selectedIndex = treeControl.SelectedRow;
			// Selects every row from the current selected row to the clicked row, inclusive.
			// Selected 2 and clicked 5 give 2, 3, 4, 5; clicked 1 and selected 4 give 1 to 4; with
			// no selected row (-1) only the clicked row is selected.
			treeControl.SelectedRows = selectedIndex != -1 ? itemIndex < selectedIndex ? Enumerable.Range(itemIndex, selectedIndex - itemIndex + 1) : Enumerable.Range(selectedIndex, itemIndex - selectedIndex + 1) : new[] {itemIndex};
		}

		public PointF TransformEventLocation(object sender, Eto.Forms.MouseEventArgs e)
		{
			// Goes through screen coordinates so that a location relative to any sender control
			// becomes relative to the tree control.
			var relativeLocationToScreen = ((Control) sender).PointToScreen(e.Location);
			return treeControl.PointFromScreen(relativeLocationToScreen);
		}

		private static bool CtrlModifier(Eto.Forms.MouseEventArgs e)
		{
			var modifier = Application.Instance.CommonModifier;
			return e.Modifiers == modifier;
		}

		private static bool ShiftModifier(Eto.Forms.MouseEventArgs e)
		{
			return e.Modifiers == Keys.Shift;
		}

		private static bool NoModifier(MouseEventArgs e)
		{
			return !CtrlModifier(e) && !ShiftModifier(e);
		}

		private ITreeItemViewModel ItemUnderMouse(MouseEventArgs e)
		{
			// Yields null when the cell's item is not an ITreeItemViewModel.
			return treeControl.GetCellAt(e.Location).Item as ITreeItemViewModel;
		}
	}
}
