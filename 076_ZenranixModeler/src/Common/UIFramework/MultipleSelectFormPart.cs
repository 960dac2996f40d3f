/*
 * Two-list picker in which items move between an available grid and a selected grid, and the
 * selected list can be reordered. Each side keeps its list plus the single row highlighted in its
 * grid. Grid events update that highlight or move items, then raise RebuildContents so the host
 * can call CollectControls again. That rebuild recomputes which of the four buttons are enabled
 * from the current highlights. Selection exposes the live selected list in its current order.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Network;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Zenranix.Modeler.Common.UIFramework
{
	/// <summary>
	/// This class provides a standard configuration sequence for selecting multiple
	/// elements from a given collection.  This consist of two lists
	/// (available vs selected).
	/// </summary>
	public class MultipleSelectFormPart<T> where T : class
	{
		/// <summary>
		/// selectedAttribute is null unless exactly one row is highlighted in that grid.
		/// </summary>
		private (List<T> list, T selectedAttribute) available;
		private (List<T> list, T selectedAttribute) selected;
		private readonly Func<T, string> show;

		public string AvailableCaption { get; init; } = "Available";
		public string SelectedCaption { get; init; } = "Selected";

		/// <param name="show">
		/// Callback to show the text that should be used for each of the entries
		/// </param>
		public MultipleSelectFormPart
		(
			IEnumerable<T> available,
			IEnumerable<T> selected,
			Func<T, string> show
		)
		{
			// Both inputs are copied into new lists, so moving items changes neither source
			// sequence.
			this.available = (available.ToList(), default);
			this.selected = (selected.ToList(), default);
			this.show = show;
		}

		public event Action RebuildContents;

		public IEnumerable<T> Selection => selected.list;

		/// <summary>
		/// Add the UI to the given form panel.
		/// </summary>
		public void CollectControls(IGroup grp)
		{
			var form = grp.AddTable();

			// LEFT SIDE OF TABLE
			var left = form.AddColumn(ColumnWidth.AutoExpand);
			left.AddLabel(AvailableCaption);
			// The grid identifier is derived from the caption, so changing a caption also changes
			// the grid's name.
			left.AddGrid(AvailableCaption.ToPascalCase(CultureInfo.InvariantCulture), () => available.list, InitAvailableGrid, 200);

			// BUTTONS CENTER OF TABLE
			form.AddSpacing();
			var center = form.AddColumn(ColumnWidth.SizeToContent);
			// Enabled states are evaluated only while CollectControls runs, which is why the grid
			// handlers raise RebuildContents after changing a highlight.
			center.AddButton("▶", OnAddButtonClick, 22).Width(30).Enabled(available.selectedAttribute != null);
			center.AddButton("◀", OnRemoveButtonClick).Width(30).Enabled(selected.selectedAttribute != null);

			// RIGHT SIDE OF TABLE
			form.AddSpacing();
			var right = form.AddColumn(ColumnWidth.AutoExpand);
			right.AddLabel(SelectedCaption);
			right.AddGrid(SelectedCaption.ToPascalCase(CultureInfo.InvariantCulture), () => selected.list, InitSelectedGrid, 200);

			// BUTTONS ON RIGHT SIDE OF TABLE
			form.AddSpacing();
			var last = form.AddColumn(ColumnWidth.SizeToContent);
			last.AddButton("▲", OnMoveUpButtonClick, 22).Width(30).Enabled(EnableMoveUpButtons());
			last.AddButton("▼", OnMoveDownButtonClick).Width(30).Enabled(EnableMoveDownButtons());
		}

		/// <summary>
		/// Swaps the highlighted item with the next one. For example, in a list of three with the
		/// highlight at index 1, the item is removed and reinserted at index 2. Nothing moves when
		/// the item is already last.
		/// </summary>
		private void OnMoveDownButtonClick()
		{
			if (selected.selectedAttribute == null)
			{
				return;
			}

			var index = selected.list.FindIndex(a => a == selected.selectedAttribute);
			if (selected.list.Count - 1 > index)
			{
				selected.list.Remove(selected.selectedAttribute);
				selected.list.Insert(index + 1, selected.selectedAttribute);
			}
		}

		/// <summary>
		/// Mirror of moving down: the item is removed and reinserted one position earlier, and an
		/// item at index 0 stays put.
		/// </summary>
		private void OnMoveUpButtonClick()
		{
			if (selected.selectedAttribute == null)
			{
				return;
			}
			var index = selected.list.FindIndex(a => a == selected.selectedAttribute);
			if (0 < index)
			{
				selected.list.Remove(selected.selectedAttribute);
				selected.list.Insert(index - 1, selected.selectedAttribute);
			}
		}

		private void OnRemoveButtonClick()
		{
			if (selected.selectedAttribute == null)
			{
				return;
			}

			RemoveFromSelection(selected.selectedAttribute);
		}

		private void RemoveFromSelection(T item)
		{
			selected.list.Remove(item);
			available.list.Add(item);
			// The highlight is cleared because the item has left this list; the other list
			// receives it at its end.
			selected.selectedAttribute = null;
		}

		private void OnAddButtonClick()
		{
			if (available.selectedAttribute == null)
			{
				return;
			}

			AddToSelection(available.selectedAttribute);
		}

		private void AddToSelection(T item)
		{
			available.list.Remove(item);
			selected.list.Add(item);
			available.selectedAttribute = null;
		}

		// Grid initialization & configuration
		private void InitAvailableGrid(IEtoGridConfig<T> config)
		{
			config.ColumnHeadersVisible = false;
			config.SelectionChanged += OnAvailableSelectionChanged;
			config.RowsActivated += OnAvailableRowsActivated;
			config.AddTextColumn("Value", 56, show);
		}

		private void OnAvailableSelectionChanged(List<T> attr)
		{
			// An empty or multi-row selection clears the highlight, which disables the add button
			// on the next rebuild.
			available.selectedAttribute = attr.Count == 1 ? attr[0] : default;
			RebuildContents?.Invoke();
		}

		private void OnAvailableRowsActivated(List<T> items)
		{
			// When several rows are activated, only the first is moved.
			AddToSelection(items.First());
			RebuildContents?.Invoke();
		}

		private void InitSelectedGrid(IEtoGridConfig<T> config)
		{
			config.ColumnHeadersVisible = false;
			config.SelectionChanged += OnSelectedSelectionChanged;
			config.RowsActivated += OnSelectedRowsActivated;
			config.AddTextColumn("Value", 56, show);
		}

		private void OnSelectedSelectionChanged(List<T> attr)
		{
			selected.selectedAttribute = attr.Count == 1 ? attr[0] : default;
			RebuildContents?.Invoke();
		}

		private void OnSelectedRowsActivated(List<T> items)
		{
			RemoveFromSelection(items.First());
			RebuildContents?.Invoke();
		}

		private bool EnableMoveUpButtons()
		{
			var itemIndex = selected.list.FindIndex(a => a == selected.selectedAttribute);
			return selected.selectedAttribute != null && selected.list.Count > 1 && itemIndex > 0;
		}

		private bool EnableMoveDownButtons()
		{
			var itemIndex = selected.list.FindIndex(a => a == selected.selectedAttribute);
			// With no highlight, FindIndex returns -1, which passes the index test here, so the
			// null check is what disables the button. A single-item list disables both move
			// buttons.
			return selected.selectedAttribute != null && selected.list.Count > 1 && itemIndex < selected.list.Count - 1;
		}
	}
}
