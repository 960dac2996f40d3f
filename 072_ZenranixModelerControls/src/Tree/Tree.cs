/*
 * Panel that stacks an optional search-and-collapse toolbar above a tree control, with both driven
 * by one tree view model. The constructor initialises the tree control with the columns,
 * subscribes to commit requests from editable column handlers, and re-raises the control's drag
 * and mouse events with tree-aware event arguments. The toolbar's search text is bound two-way to
 * the view model's filter text, and arrow and Enter keys typed in the search box are routed to the
 * tree. Dispose removes the commit subscriptions and disposes the columns, layout, tree control
 * and toolbar.
 */
using System;
using Eto.Forms;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.ToolBar;

namespace Zenranix.Modeler.Controls.Tree;

/// <summary>
/// Tree consists of a toolbar and a <see cref="TreeControl{TElement,TItemViewModel}"/>.
/// <seealso cref="TreeControl{TElement, TItemViewModel}"/>
/// </summary>
/// <typeparam name="TElement">Type of model element that is represented in the tree items.
/// </typeparam>
/// <typeparam name="TItemViewModel">Type of the view model of the tree items.</typeparam>
public class Tree<TElement, TItemViewModel> : Panel where TElement : class where TItemViewModel : ITreeItemViewModel, new()
{
	#region Properties
	[CanBeNull]
	public CollectionToolBar? ToolBar { get; private set; }

	public TreeViewModel<TElement, TItemViewModel> ViewModel { get; }

	/// <summary>
	/// Gets or sets the height for the tree.
	/// </summary>
	public override int Height
	{
		get => TreeControl.Height;
		set => TreeControl.Height = value;
	}

	protected TreeControl<TElement, TItemViewModel> TreeControl { get; }
	#endregion

	public event EventHandler<TreeMouseEventArgs<TElement, TItemViewModel>>? BeginDragDrop;
	public event EventHandler<TreeDragEventArgs<TElement, TItemViewModel>>? DragOver;
	public event EventHandler<TreeDragEventArgs<TElement, TItemViewModel>>? DragDrop;
	public event EventHandler<TreeMouseEventArgs<TElement, TItemViewModel>>? MouseLeave;
	public event EventHandler<TreeMouseEventArgs<TElement, TItemViewModel>>? MouseMove;

	public Tree(TreeViewModel<TElement, TItemViewModel> viewModel, params ITreeColumn[] columns)
	{
		Validate.ArgumentNotNull(viewModel, nameof(viewModel));
		// An empty column list is rejected, so the tree control always gets at least one column.
		Validate.Argument(columns.Length > 0, nameof(columns), "columns should contain at least one element");

		ViewModel = viewModel;
		TreeControl = new TreeControl<TElement, TItemViewModel> { 
			Height = 0,
        };
        TreeControl.Init(ViewModel, columns);

		// Only columns whose cell handler implements IEditableColumnHandler can ask the tree to
		// commit the current edit; Dispose removes these same subscriptions.
		TreeControl.Columns.ForEach(column =>
		{
			if (column.DataCell.Handler is IEditableColumnHandler editableColumn)
			{
				editableColumn.CommitEditRequested += OnCellCommitEditRequested;
			}
		});


		TreeControl.BeginDragDrop += (s, e) => OnBeginDragDrop(e);
		TreeControl.DragOver += (s, e) => OnDragOver(e);
		TreeControl.DragDrop += (s, e) => OnDragDrop(e);
		TreeControl.MouseLeave += (s, e) => OnMouseLeave(e);
		TreeControl.MouseMove += (s, e) => OnMouseMove(e);

		var layout = new StackLayout { Orientation = Orientation.Vertical };

		// The toolbar is added first so it sits above the tree; the tree item is marked to expand
		// and takes the remaining height.
		AddToolBar(layout);

		layout.Items.Add(new StackLayoutItem(TreeControl, HorizontalAlignment.Stretch, true));
		Content = layout;
	}

	#region Event handlers

	private void OnBeginDragDrop(MouseEventArgs e)
	{
		BeginDragDrop?.Invoke(this, new TreeMouseEventArgs<TElement, TItemViewModel>(e, TreeControl));
	}

	private void OnDragOver(DragEventArgs e)
	{
		DragOver?.Invoke(this, new TreeDragEventArgs<TElement, TItemViewModel>(e, TreeControl));
	}

	private void OnDragDrop(DragEventArgs e)
	{
		this.DragDrop?.Invoke(this, new TreeDragEventArgs<TElement, TItemViewModel>(e, TreeControl));
	}

	private void OnMouseLeave(MouseEventArgs e)
	{
		MouseLeave?.Invoke(this, new TreeMouseEventArgs<TElement, TItemViewModel>(e, TreeControl));
	}

	private void OnMouseMove(MouseEventArgs e)
	{
		MouseMove?.Invoke(this, new TreeMouseEventArgs<TElement, TItemViewModel>(e, TreeControl));
	}

	public override void Focus()
	{
		// Focus goes to the search box when a toolbar exists and accepts focus, and to the tree
		// control otherwise.
		if (ToolBar == null || !ToolBar.FocusSearchBox())
		{
			FocusSelection();
		}
	}

	public void FocusSelection()
	{
		TreeControl.Focus();
	}

	public void CommitEdit()
	{
		TreeControl.CommitEdit();
	}

	private void OnSearchKeyDown(object? sender, KeyEventArgs e)
	{
		// Keys are handled only while the search box itself has focus.
		if (sender is SearchBox { HasFocus: true })
		{
			switch (e.Key)
			{
				case Keys.Up:
				case Keys.Down:
				// Left and Right reach the tree only when the filter text is empty, so while text
				// is typed they still move the caret; Up and Down always navigate the tree.
				case Keys.Left when string.IsNullOrEmpty(ViewModel.FilterText):
				case Keys.Right when string.IsNullOrEmpty(ViewModel.FilterText):
				{
					TreeControl.HandleArrowKeys(sender, e);
					break;
				}
				// Enter activates the selected element and is marked handled; with nothing
				// selected, it is left to the search box.
				case Keys.Enter when ViewModel.SelectedElement != null:
				{
					TreeControl.RaiseActivated();
					e.Handled = true;
					break;
				}
			}
		}
	}

	#endregion

	private void OnCellCommitEditRequested(object? sender, System.EventArgs e)
	{
		CommitEdit();
	}

	private void AddToolBar(StackLayout stackLayout)
	{
		if (ViewModel.ShowToolBar)
		{
			ToolBar = new CollectionToolBar(
				ViewModel.ShowFilter,
				ViewModel.ShowCollapseAll ? new RelayCommand(() => ViewModel.CollapseAll()) : null,
				ViewModel.ShowExpandAll ? new RelayCommand(() => ViewModel.ExpandAll()) : null
			);
			// The tree view model keeps a reference to the toolbar's view model, and the collapse
			// and expand buttons exist only when the view model asks for them.
			ViewModel.ToolBarViewModel = ToolBar.ViewModel;
			ToolBar.Bind(tb => tb.ViewModel.SearchText, ViewModel, vm => vm.FilterText, DualBindingMode.TwoWay);
			ToolBar.SearchBoxKeyDown += OnSearchKeyDown;
			stackLayout.Items.Add(new StackLayoutItem(ToolBar, HorizontalAlignment.Stretch));
		}

	}

	#region Cleanup tree

	/// <summary>
	/// Clears the items of the context menus of the tree and of its tree control.
	/// </summary>
	public void Cleanup()
	{
		ContextMenu?.Items.Clear();
        TreeControl.ContextMenu?.Items.Clear();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Each cell is disposed before its column, and the layout's items are cleared before
			// the layout is disposed.
			TreeControl.Columns.ForEach(column =>
			{
				if (column.DataCell.Handler is IEditableColumnHandler editableColumn)
				{
					editableColumn.CommitEditRequested -= OnCellCommitEditRequested;
				}

				column.DataCell.Dispose();
				column.Dispose();
			});

			if (Content is StackLayout layout)
			{
				layout.Items.Clear();
				layout.Dispose();
			}
			TreeControl.Dispose();
			ToolBar?.Dispose();
		}

		base.Dispose(disposing);
	}
	#endregion
}
