/*
 * Shows the error list's problems in a grid and keeps the grid and its view model in step. The
 * grid reads the view model's shown problems and refreshes when they change. Selecting rows writes
 * the first one back as the selected problem and rebuilds the context menu. Next and previous
 * requests move the grid's selection, then navigate to the selected problem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// The error list tool window: its toolbar (counts and filters) above a grid of the shown
	/// problems. Activating a row, or stepping to the next or previous problem, goes to the
	/// problem's location.
	/// </summary>
	internal class ErrorListControl : ToolWindowControl
	{
		private readonly ErrorListViewModel viewModel;
		private readonly Grid<ProblemViewModel> gridControl;

		public ErrorListControl(ErrorListViewModel viewModel)
		{
			this.viewModel = viewModel;

			// The rows come through a lambda, so each refresh reads the view model's current
			// ShownProblems.
			gridControl = new Grid<ProblemViewModel>(() => viewModel.ShownProblems, InitGrid);
			gridControl.SelectionChanged += GridSelectionChanged;

			viewModel.PropertyChanged += ViewModelPropertyChanged;
			viewModel.NextProblemRequested += () => MoveSelection(() => gridControl.SelectNextRow());
			viewModel.PreviousProblemRequested += () => MoveSelection(() => gridControl.SelectPreviousRow());
			viewModel.FocusRequested += () => gridControl.Focus();

			Content = new TableLayout(
				new ErrorListToolbar(viewModel),
				new TableRow(TableLayout.HorizontalScaled(gridControl)) { ScaleHeight = true });
		}

		private void InitGrid(IEtoGridConfig<ProblemViewModel> config)
		{
			config.FullRowSelect = true;
			config.ShowToolbar = false;

			// Only the first activated row navigates; an empty activation does nothing.
			config.RowsActivated += rows => rows.FirstOrDefault()?.Navigate();
			config.AddIconColumn(p => p.SeverityIcon);
			config.AddNumberColumn("", 28, p => p.UIIndex).FixedWidth();
			config.AddTextColumn("Code", 70, p => p.ErrorCode).Sortable();
			config.AddTextColumn("Message", 400, p => p.Message).Sortable();
			config.AddTextColumn("Element", 200, p => p.ElementText).Sortable();
			config.AddTextColumn("Document", 200, p => p.DocumentText).Sortable();
			config.AddTextColumn("Module", 150, p => p.ModuleText).Sortable();
		}

		private void MoveSelection(Action moveAction)
		{
			moveAction();
			gridControl.ScrollToLastSelectedRow();

			// Navigates whatever SelectedProblem holds after the move; in this control it is set
			// by GridSelectionChanged.
			viewModel.SelectedProblem?.Navigate();
		}

		private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// Other property changes leave the grid as it is.
			if (args.PropertyName == nameof(ErrorListViewModel.ShownProblems))
				gridControl.Refresh();
		}

		private void GridSelectionChanged(object sender, IEnumerable<ProblemViewModel> rows)
		{
			// With no row selected, SelectedProblem becomes null.
			viewModel.SelectedProblem = rows.FirstOrDefault();
			gridControl.UpdateContextMenu(viewModel.BuildContextMenuForProblem());
		}
	}
}
