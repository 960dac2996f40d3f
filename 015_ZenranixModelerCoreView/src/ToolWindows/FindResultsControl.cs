/*
 * Hosts a search-results tool window made of a breadcrumb row, a toolbar and a grid of results
 * built from the view model. A change of Results reloads the grid's rows, and a change of columns
 * or find-usages visibility rebuilds the whole layout. Grid selection is written back to the view
 * model as the selected result. Next/previous requests from the view model move the grid
 * selection, scroll to it and navigate to the selected result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using System.ComponentModel;
using Zenranix.Modeler.Utility.Collections;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class FindResultsControl : ToolWindowControl
    {
        private readonly FindResultsViewModel viewModel;
        private readonly FindResultsToolbar toolbar;
        private Grid<FindResultViewModel> gridControl;
        private readonly Panel breadcrumbs;

        public FindResultsControl(FindResultsViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.toolbar = new FindResultsToolbar(viewModel);
            this.breadcrumbs = new BreadcrumbsControl(viewModel.Breadcrumbs);

            viewModel.PropertyChanged += ViewModelPropertyChanged;
            viewModel.NextResultRequested += () => MoveSelection(() => gridControl?.SelectNextRow());
            viewModel.PreviousResultRequested += () => MoveSelection(() => gridControl?.SelectPreviousRow());

            BuildContent();
        }

        private void MoveSelection(Action moveAction)
        {
            moveAction();
            // Scrolling and navigation come after the move, and navigation reads
            // viewModel.SelectedResult, so it depends on the new selection already having been
            // written back to the view model.
            gridControl?.ScrollToLastSelectedRow();

            viewModel.SelectedResult?.Navigate();
        }

        private void BuildContent()
        {
            var grid = new FindResultsGrid(viewModel);

            // The old grid's handler is detached before a new grid replaces it, so a discarded
            // grid can no longer write its selection into the view model.
            if (gridControl != null)
            {
                gridControl.SelectionChanged -= GridSelectionChanged;
            }
            
            gridControl = grid.CreateControl(() => viewModel.Results);
            gridControl.SelectionChanged += GridSelectionChanged;

            Content = new TableLayout(
                new TableRow(new Panel {Content = breadcrumbs, Padding = new Padding(3, 0, 0, 0)}),
                toolbar,
                new TableRow(TableLayout.HorizontalScaled(gridControl)) { ScaleHeight = true }
            );
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(FindResultsViewModel.Results):
                    // A change of Results only reloads rows. The other two properties alter the
                    // column set, which is fixed when the grid is configured, so they need a new
                    // grid.
                    gridControl.ReloadObjects();
                    break;
                case nameof(FindResultsViewModel.AdditionalColumns):
                case nameof(FindResultsViewModel.FindUsagesVisible):
                    BuildContent();
                    break;
            }
        }

        private void GridSelectionChanged(object sender, IEnumerable<FindResultViewModel> rows)
        {
            FindResultViewModel row = rows.FirstOrDefault();
            // The handler is detached while SelectedResult is set, so any notification that
            // assignment raises is not handled by this control.
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel.SelectedResult = row;
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            if (row != null)
            {
                // The context menu is refreshed only when a row is selected. An empty selection
                // keeps the previous menu.
                gridControl.UpdateContextMenu(row.ContextMenu.ToList());
            }
        }
    }
}
