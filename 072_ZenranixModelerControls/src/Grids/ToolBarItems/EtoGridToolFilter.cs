/*
 * Replaces the plain toolbar button with a filter toggle that opens a context menu holding one
 * check item per GridFilter. Choosing an item flips that filter's Enabled flag, runs its callback,
 * hands the grid the combined predicate again and updates the toggle's checked state. The
 * predicate is also applied when the grid is first shown.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids.ToolBarItems;

public class EtoGridToolFilter<TObj> : EtoGridToolButton<TObj> where TObj : class
{
    private readonly List<GridFilter<TObj>> gridFilters;
    private string toolTip = "Filter";
    private string? automationId;
    private ToggleButtonViewModel? filterButtonViewModel;

    internal EtoGridToolFilter(params GridFilter<TObj>[] filters) : base(LocalizableString.Empty, null)
    {
        gridFilters = new(filters);
    }

    [UsedImplicitly]
    public new string ShortcutKeyText => string.Empty;

    public override void AddToolBarItem(Grid<TObj> grid)
    {
        var filterContextMenu = new ContextMenu();
        foreach (var gridFilter in gridFilters)
        {
            filterContextMenu.Items.Add(new CheckMenuItem(new CheckCommand
                {
                    Checked = gridFilter.Checked,
                    DelegatedCommand = new RelayCommand(() =>
                    {
                        gridFilter.Enabled = !gridFilter.Enabled;
                        gridFilter.OnCheckedCallback.Invoke();

                        grid.SetFilter(Filter);

                        // The menu is only shown by the toggle's command, which is set only once
                        // the view model exists, so it is not null here.
                        filterButtonViewModel!.Checked = AnyFilterActive();
                    })
                }
            )
            {
                Text = gridFilter.FilterName
            });
        }

        filterButtonViewModel = grid.ToolBar?.AddToggleButton(EtoIcons.Filter, "", toolTip).WithAutomationId(automationId);

        if (filterButtonViewModel != null)
        {
            filterButtonViewModel.Command = new Command((s, e) =>
            {
                filterContextMenu.Show(grid.ParentWindow!);
            });
            filterButtonViewModel.Checked = AnyFilterActive();
        }

        grid.Shown += (_, _) => grid.SetFilter(Filter);
    }

    [PublicAPI]
    public EtoGridToolFilter<TObj> ToolTip(string _toolTip)
    {
        toolTip = _toolTip;

        return this;
    }

    [PublicAPI]
    public EtoGridToolFilter<TObj> WithAutomationId([NotNull] string _automationId)
    {
        automationId = _automationId;

        return this;
    }
    
    /// <summary>
    /// A row passes when every enabled filter accepts it; with no filter enabled, All over an empty
    /// sequence is true and every row passes.
    /// </summary>
    private bool Filter(TObj obj) => gridFilters.Where(info => info.Enabled).All(gridFilterInfo => gridFilterInfo.FilterCallback(obj));

    /// <summary>
    /// True when at least one filter has Enabled false.
    /// </summary>
    private bool AnyFilterActive() => gridFilters.Any(gridFilterInfo => !gridFilterInfo.Enabled);
}
