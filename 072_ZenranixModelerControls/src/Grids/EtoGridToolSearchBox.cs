/*
 * Adds a search box to a grid's toolbar and drives filtering from what the user types. Each change
 * of the box text makes the grid filter, sort and refresh its toolbar, then either select the
 * first row or scroll back to the last selected one. Arrow keys in the focused box move the row
 * selection and Enter activates the selected row, so the list can be worked without leaving the
 * box. The initial search text is applied only once the grid raises LoadComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids;

public class EtoGridToolSearchBox<TObj> : IEtoGridToolBarItem<TObj> where TObj : class
{
    private readonly ThrottlingTimeout throttlingTimeout;
    private readonly string initialSearchText;
    private string? automationId;
    private Func<IList<TObj>, Result>? getEnabled;
    private Func<IList<TObj>, bool>? getVisible;

    [CanBeNull]
    internal SearchBoxViewModel? SearchBoxViewModel { get; private set; }

    private readonly PropertyChangeMonitor propertyChangeMonitor = new();

    internal EtoGridToolSearchBox(ThrottlingTimeout throttlingTimeout, string initialSearchText)
    {
        this.throttlingTimeout = throttlingTimeout;
        this.initialSearchText = initialSearchText;
    }

    public LocalizableString Caption { get; }

    public bool IsDefaultButton { get; }

    public string SearchText => SearchBoxViewModel?.Text ?? string.Empty;

    public Keys ShortcutKey { get; }

    public string ShortcutKeyText { get; }

    public ToolBarItemViewModel? ToolBarItemViewModel { get; private set; }

    [PublicAPI]
    public EtoGridToolSearchBox<TObj> Enabled(Func<IList<TObj>, Result>? _getEnabled)
    {
        getEnabled = _getEnabled;
        return this;
    }

    [PublicAPI]
    public EtoGridToolSearchBox<TObj> Visible(Func<IList<TObj>, bool>? _getVisible)
    {
        getVisible = _getVisible;
        return this;
    }

    public EtoGridToolSearchBox<TObj> WithAutomationId([NotNull] string _automationId)
    {
        automationId = _automationId;
        return this;
    }

    void IEtoGridToolBarItem<TObj>.AddToolBarItem(Grid<TObj> grid)
    {
        // With no toolbar nothing is hooked up, so SearchBoxViewModel and ToolBarItemViewModel
        // stay null and SearchText is empty.
        if (grid.ToolBar == null)
        {
            return;
        }
        SearchBoxViewModel = grid.ToolBar?.AddSearchBox("Search…", ToolBarItemAlignment.Left, throttlingTimeout)
            .WithAutomationId(automationId);
        grid.ToolBar.SearchBoxKeyDown += (sender, args) => OnSearchKeyDown(sender, args, grid);

        grid.LoadComplete += (_, _) =>
        {
            if (SearchBoxViewModel != null)
            {
                SearchBoxViewModel.InitialSearchText = initialSearchText;
            }
        };

        propertyChangeMonitor.AddPropertyEvent(SearchBoxViewModel, nameof(SearchBoxViewModel.Text), () =>
        {
            grid.Filter();
            grid.Sort();
            grid.RefreshToolBar();
            // With text, the first row after filtering and sorting becomes the selection; an empty
            // box leaves the selection alone and only brings the last selected row back into view.
            if (SearchBoxViewModel!.HasText)
            {
                grid.SelectIndex(0);
            }
            else
            {
                grid.ScrollToLastSelectedRow();
            }
        });

        // This plain view model only gives the item a ToolBarItemViewModel; the search box itself
        // is tracked through SearchBoxViewModel.
        ToolBarItemViewModel = new ToolBarItemViewModel();
    }

    private static void OnSearchKeyDown(object sender, KeyEventArgs e, Grid<TObj> grid)
    {
        // Key presses are ignored unless they come from the search box while it has focus.
        if (sender is not SearchBox { HasFocus: true })
        {
            return;
        }

        switch (e.Key)
        {
            case Keys.Up:
                grid.SelectPreviousRow();
                grid.ScrollToLastSelectedRow();
                e.Handled = true;
                break;
            case Keys.Down:
                grid.SelectNextRow();
                grid.ScrollToLastSelectedRow();
                e.Handled = true;
                break;
            // Enter is consumed only when rows are selected; otherwise it passes on unhandled.
            case Keys.Enter:
                if (grid.GetSelectedItems().Any())
                {
                    grid.RaiseActivateRow();
                    e.Handled = true;
                }

                break;
        }
    }

    /// <summary>
    /// Both checks default to enabled and visible when no function was set.
    /// </summary>
    Zenranix.Modeler.Utility.Result IEtoGridToolBarItem<TObj>.IsEnabled(IList<TObj> selectedObjects) => getEnabled?.Invoke(selectedObjects) ?? Result.Success();

    bool IEtoGridToolBarItem<TObj>.IsVisible(IList<TObj> selectedObjects) => getVisible == null || getVisible(selectedObjects);
}
