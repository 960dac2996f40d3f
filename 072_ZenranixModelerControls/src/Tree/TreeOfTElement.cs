/*
 * Builds a panel that stacks an optional filter box, an optional Expand All and Collapse All
 * toolbar, and a tree control that fills the rest, all driven by one TreeViewModel. The tree
 * control's drag start, drag over and drop events are raised again with arguments that wrap the
 * Eto arguments together with the tree control. Arrow keys and Enter pressed in the filter box are
 * forwarded to the tree, so the selection can be moved and activated without leaving the box.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Theming;
using Keys = Eto.Forms.Keys;

namespace Zenranix.Modeler.Controls.Tree
{
	public class Tree<TElement> : Eto.Forms.Panel
		where TElement : class
	{
		[CanBeNull]
		private SearchBox searchBox;

		public Tree(TreeViewModel<TElement> viewModel)
		{
			ViewModel = viewModel;
			TreeControl = new TreeControl<TElement>();
			// GetColumns is virtual and called from this constructor. A subclass override
			// therefore runs before the subclass's own constructor body and cannot rely on fields
			// that body sets.
			TreeControl.Init(ViewModel, GetColumns());

			TreeControl.BeginDragDrop += (s, e) => OnBeginDragDrop(e);
			TreeControl.DragOver += (s, e) => OnDragOver(e);
			TreeControl.DragDrop += (s, e) => OnDragDrop(e);

			var content = new Eto.Forms.StackLayout { Orientation = Eto.Forms.Orientation.Vertical };
			AddSearchBox(content);
			AddToolBar(content);
			content.Items.Add(new Eto.Forms.StackLayoutItem(TreeControl, Eto.Forms.HorizontalAlignment.Stretch, true));

			Content = content;
		}

		public event EventHandler<TreeMouseEventArgs<TElement>> BeginDragDrop;
		public event EventHandler<TreeDragEventArgs<TElement>> DragOver;
		public event EventHandler<TreeDragEventArgs<TElement>> DragDrop;

		[CanBeNull]
		public IToolBar ToolBar { get; private set; }

		public TreeViewModel<TElement> ViewModel { get; }
		protected TreeControl<TElement> TreeControl { get; }

		/// <summary>Provides the columns the Tree should be constructed with.</summary>
		/// <remarks>New implementations of the Tree should override this method to provide their columns</remarks>
		protected virtual IEnumerable<ITreeColumn> GetColumns()
		{
			yield return new DefaultTreeColumn();
		}

		private void OnBeginDragDrop(Eto.Forms.MouseEventArgs e)
		{
			BeginDragDrop?.Invoke(this, new TreeMouseEventArgs<TElement>(e, TreeControl));
		}

		private void OnDragOver(Eto.Forms.DragEventArgs e)
		{
			DragOver?.Invoke(this, new TreeDragEventArgs<TElement>(e, TreeControl));
		}

		private void OnDragDrop(Eto.Forms.DragEventArgs e)
		{
			DragDrop?.Invoke(this, new TreeDragEventArgs<TElement>(e, TreeControl));
		}

		/// <summary>This method will focus the tree filter when needed and possible, else it will set the focus on the Tree.</summary>
		public override void Focus()
		{
			// searchBox is set only when ShowFilter is true, so otherwise focus goes straight to
			// the tree control.
			if (searchBox != null)
				searchBox.Focus();
			else
				FocusSelection();
		}

		/// <summary>This method will focus the TreeControl.<para/>
		/// To be used when you want to focus the Tree without setting a filter in case the filter is visible. </summary>
		public void FocusSelection()
		{
			TreeControl.Focus();
		}

		private void AddSearchBox(Eto.Forms.StackLayout stackLayout)
		{
			if (!ViewModel.ShowFilter)
				return;

			searchBox = new SearchBox
			{
				Style = "TreeFilterContainerStyle"
			};
			searchBox.TextBinding.Bind(ViewModel, viewModel => viewModel.FilterText, Eto.Forms.DualBindingMode.OneWay);
			searchBox.PlaceholderTextBinding.Bind(ViewModel, viewModel => viewModel.FilterPlaceholderText, Eto.Forms.DualBindingMode.OneWay);
			searchBox.KeyDown += OnSearchKeyDown;
			stackLayout.Items.Add(new Eto.Forms.StackLayoutItem(searchBox, Eto.Forms.HorizontalAlignment.Stretch, false));
		}

		private void OnSearchKeyDown(object sender, Eto.Forms.KeyEventArgs e)
		{
			if (sender is SearchBox searchBox && searchBox.HasFocus)
			{
				switch (e.Key)
				{
					case Keys.Left:
					case Keys.Right:
					{
						// Left and Right go to the tree only while the box is empty; once text is
						// typed they are left to the box itself.
						if (string.IsNullOrEmpty(searchBox.Text))
							TreeControl.HandleArrowKeys(sender, e);

						break;
					}

					case Keys.Up:
					case Keys.Down:
						// Up and Down always go to the tree's keyboard handling, which also
						// receives the Shift state.
						TreeControl.HandleArrowKeys(sender, e);
						break;

					case Keys.Enter:
					{
						// Enter activates the selected element and is marked handled; with nothing
						// selected it is left to the box.
						if (ViewModel.SelectedElement != null)
						{
							TreeControl.RaiseActivated();
							e.Handled = true;
						}

						break;
					}
				}
			}
		}

		private void AddToolBar(Eto.Forms.StackLayout stackLayout)
		{
			if (!ViewModel.ShowToolbar)
				return;

			ToolBar = new ToolBar.ToolBar();
			// Labels are empty unless ShowToolbarLabels is set, while the tooltips are always
			// given.
			ToolBar.AddButton(EtoIcons.ExpandAll, () => ViewModel.ExpandAll(), ViewModel.ShowToolbarLabels ? "Expand All" : string.Empty, "Expand All");
			ToolBar.AddButton(EtoIcons.CollapseAll, () => ViewModel.CollapseAll(), ViewModel.ShowToolbarLabels ? "Collapse All" : string.Empty, "Collapse All");
			stackLayout.Items.Add(new Eto.Forms.StackLayoutItem(ToolBar as Eto.Forms.Control, Eto.Forms.HorizontalAlignment.Stretch, false));
		}
	}
}
