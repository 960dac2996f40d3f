/*
 * Shows search results in a dockable tool window: a breadcrumbs strip on top, then a toolbar, then
 * a grid of results filling the rest. FindResultsControl builds its grid through FindResultsGrid
 * and rebuilds it when the view model's column layout changes. It writes the grid selection back
 * into the shared FindResultsViewModel. FindResultsToolBarFactory binds toolbar buttons and labels
 * to that view model through one static property monitor. Two providers define the window
 * instances: one that can be locked and one that is always available.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Breadcrumbs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Owns the grid instance and swaps it on rebuild; breadcrumbs and toolbar are created once and
    /// reused across rebuilds.
    /// </summary>
    internal class FindResultsControl : ToolWindowControl
    {
        private readonly FindResultsViewModel viewModel;
        private readonly ToolBar toolbar;
        private Grid<FindResultViewModel> gridControl;
        private readonly Panel breadcrumbs;

        public FindResultsControl(FindResultsViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.toolbar = FindResultsToolBarFactory.Create(viewModel);
            this.breadcrumbs = new BreadcrumbsControl(viewModel.Breadcrumbs);
            viewModel.PropertyChanged += ViewModelPropertyChanged;
            // The lambdas read this.gridControl when they run, so after a rebuild they act on the
            // current grid; before the first build the null check turns the move into a no-op.
            viewModel.NextResultRequested += () => MoveSelection(() => this.gridControl?.SelectNextRow());
            viewModel.PreviousResultRequested += () => MoveSelection(() => this.gridControl?.SelectPreviousRow());
            BuildContent();
        }
        
        /// <summary>
        /// Runs the selection move first so that scrolling and navigation act on the new row.
        /// Navigation reads SelectedResult, which GridSelectionChanged keeps in step with the
        /// grid's selection.
        /// </summary>
        private void MoveSelection(Action moveAction)
        {
            moveAction();
            gridControl?.ScrollToLastSelectedRow();
            viewModel.SelectedResult?.Navigate();
        }

        private void BuildContent()
        {
            // Columns are fixed when the grid is created, so a layout change needs a new grid,
            // while the row source lambda re-reads viewModel.Results each time it is called.
            var newGridControl = new FindResultsGrid(viewModel).CreateControl(() => viewModel.Results);

            if (gridControl != null)
            {
                // Detaches the discarded grid so it no longer writes its selection into the view
                // model.
                gridControl.SelectionChanged -= GridSelectionChanged;
            }
            
            gridControl = newGridControl;
            gridControl.SelectionChanged += GridSelectionChanged;

            this.Content = new TableLayout(
                new TableRow(new Panel {Content = breadcrumbs, Style = "BreadcrumbsPanel"}),
                toolbar,
                new TableRow(TableLayout.HorizontalScaled(gridControl)) { ScaleHeight = true }
            );
        }

        /// <summary>
        /// A change to Results only needs a refresh, because the grid pulls rows through its
        /// lambda. Column-affecting properties need BuildContent, because Init runs once per grid.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(viewModel.Results):
                    gridControl.Refresh();
                    break;
                case nameof(viewModel.AdditionalColumns):
                case nameof(viewModel.FindUsagesVisible):
                    BuildContent();
                    break;
            }
        }

        private void GridSelectionChanged(object sender, IEnumerable<FindResultViewModel> rows)
        {
            // Multi-select is enabled, but only the first selected row becomes SelectedResult and
            // supplies the context menu; an empty selection gives null.
            var selectedRow = rows.FirstOrDefault();

            // The handler is detached during the assignment so that notifications raised by
            // setting SelectedResult cannot refresh or rebuild the grid that is reporting the
            // change.
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel.SelectedResult = selectedRow;
            viewModel.PropertyChanged += ViewModelPropertyChanged;
            
            // A cleared selection still sets SelectedResult to null, but leaves the previous
            // context menu in place.
            if (selectedRow == null)
            {
                return;
            }
            
            gridControl.UpdateContextMenu(selectedRow.ContextMenu.ToList());
        }
    }

    /// <summary>
    /// Describes the grid layout: selection flags, fixed columns, then one column per additional
    /// column in the view model, and an optional find-usages icon column.
    /// </summary>
    internal class FindResultsGrid
    {
        private readonly FindResultsViewModel viewModel;
        private readonly Image findUsagesIcon = EtoIcons.Search;

        public FindResultsGrid(FindResultsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public Grid<FindResultViewModel> CreateControl(Func<IEnumerable<FindResultViewModel>> getObjects)
        {
            return new Grid<FindResultViewModel>(getObjects, Init);
        }
        
        private void Init(IEtoGridConfig<FindResultViewModel> config)
        {
            config.MultiSelect = true;
            config.FullRowSelect = true;
            config.ShowToolbar = false;

            // Activating several rows navigates only to the first of them.
            config.RowsActivated += rows => rows.FirstOrDefault()?.Navigate();
            config.AddIconColumn(r => r.Icon);
            // Untitled narrow column showing each row's Index.
            config.AddNumberColumn("", 40,       r => r.Index);
            config.AddTextColumn("Module", 200,   r => r.ModuleName);
            config.AddTextColumn("Document", 200, r => r.DocumentName);

            // Each lambda captures its own copy of columnIndex; a variable declared in the for
            // header is shared by all iterations and would leave every column reading the final
            // count.
            for (var columnIndex = 0; columnIndex < viewModel.AdditionalColumns.Count; columnIndex++)
            {
                var additionalColumn = viewModel.AdditionalColumns[columnIndex];
                var currentColumnIndex = columnIndex;
                // Columns typed as int or long parse the row's string value into a long so that
                // the column holds numbers; every other type is shown as the raw string.
                if (additionalColumn.type == typeof(int) || additionalColumn.type == typeof(long))
                {
                    config.AddNumberColumn(additionalColumn.header, 200, r => long.Parse(r.ColumnValue(currentColumnIndex)));
                }
                else
                {
                    config.AddTextColumn(additionalColumn.header, 200, r => r.ColumnValue(currentColumnIndex));
                }
            }

            if (viewModel.FindUsagesVisible)
            {
                // Every row shows the same search icon, and SearchRecursively is supplied per row
                // alongside it. The tooltip text comes from each row's RecursiveSearchText.
                config.AddIconColumn(r => findUsagesIcon,           r => r.SearchRecursively)
                    .ToolTip(r => r.RecursiveSearchText);
            }
        }
    }

    /// <summary>
    /// The first results window can be locked and is offered only while its view model is not
    /// locked.
    /// </summary>
    [Service]
    public class FindResults1ToolWindowProvider : FindResultsToolWindowProvider
    {
        public const string ID = "FindResults1";

        public FindResults1ToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry,
            IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager, IToolWindowManager toolWindowManager, IGridCsvExporter gridCsvExporter, IDialogs dialogs)
            : base(documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager, toolWindowManager,
                gridCsvExporter, dialogs)
        { }
        
        public override string Id => ID;
        public override LocalizableString Title => "Find Results 1";
        public override LocalizableString MenuItemTitle => "&Find Results 1";
        public override int MenuItemPosition => 8;
        public override int Order => 7;
        /// <summary>
        /// FindResultsViewModel here is the inherited instance property, which Init fills, so this
        /// reflects the current lock state of this window's results.
        /// </summary>
        public override bool Available => !FindResultsViewModel.Locked;
        public override bool CanBeLocked => true;
    }

    /// <summary>
    /// The second results window is hidden by default, is always available, and has no lock button.
    /// </summary>
    [Service]
    public class FindResults2ToolWindowProvider : FindResultsToolWindowProvider
    {
        public const string ID = "FindResults2";

        public FindResults2ToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry,
            IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager, IToolWindowManager toolWindowManager, IGridCsvExporter gridCsvExporter, IDialogs dialogs)
            : base(documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager, toolWindowManager,
                gridCsvExporter, dialogs)
        { }

        public override string Id => ID;
        public override LocalizableString Title => "Find Results 2";
        public override LocalizableString MenuItemTitle => "Find Res&ults 2";
        /// <summary>
        /// Placed right after window 1, both in the menu position and in the ordering.
        /// </summary>
        public override int MenuItemPosition => 9;
        public override bool DefaultIsVisible => false;
        public override int Order => 8;
        public override bool Available => true;
        public override bool CanBeLocked => false;
    }

    /// <summary>
    /// Wiring is set up once per toolbar. Label bindings run from view model to control, and toggle
    /// bindings run from control to view model.
    /// </summary>
    internal static class FindResultsToolBarFactory
    {
        public static ToolBar Create(FindResultsViewModel viewModel)
        {
            var toolBar = new ToolBar();

            // Sets the caption once from the current FoundResults, then recomputes it on every
            // FoundResults change.
            var (found, resultCount, resultsText, displayCount) = viewModel.FoundResults;
            var caption = toolBar.AddLabel(GetCaption((found, resultCount, (string)resultsText, displayCount)), ToolBarItemAlignment.Right);
            propertyChangeMonitor.AddPropertyEvent(viewModel, nameof(viewModel.FoundResults), () =>
            {
                var (found, resultCount, resultsText, displayCount) = viewModel.FoundResults;
                caption.Text = GetCaption((found, resultCount, (string)resultsText, displayCount));
            });
            
            // The toggle starts from the view model's LimitToCurrentTab value, and each later
            // check change is written back to it.
            var limitButton = toolBar.AddToggleButton(EtoIcons.Filter, "Limit to current tab", null, viewModel.LimitToCurrentTab, ToggleButtonHighlightType.Color);
            propertyChangeMonitor.AddPropertyEvent(limitButton, nameof(limitButton.Checked), () =>
            {
                viewModel.LimitToCurrentTab = limitButton.Checked;
            });
            
            toolBar.AddSeparatorIfNecessary();
            
            toolBar.AddButton(EtoIcons.Refresh, viewModel.Search, "Refresh");

            // The lock toggle exists only when the view model allows locking, and it always starts
            // unchecked.
            if (viewModel.CanBeLocked)
            {
                var lockResultsButton = toolBar.AddToggleButton(EtoIcons.Lock, "Lock results", null, false, ToggleButtonHighlightType.Color);
                propertyChangeMonitor.AddPropertyEvent(lockResultsButton, nameof(lockResultsButton.Checked), () =>
                {
                    viewModel.Locked = lockResultsButton.Checked;
                });
            }
            
            toolBar.AddSeparatorIfNecessary();
            toolBar.AddButton(EtoIcons.ExportCSV, viewModel.ExportCsvCommand, "Export", "Export the content of Find Result pane as a CSV file");
            
            toolBar.AddSeparatorIfNecessary();
            // Menu items are copied once into a list, and only the label is kept in sync
            // afterwards.
            var typeMenu = toolBar.AddMenu(viewModel.TypeMenuItems.ToList(), null, viewModel.TypeMenuLabel);
            propertyChangeMonitor.AddPropertyEvent(viewModel, nameof(viewModel.TypeMenuLabel),
                () => { typeMenu.Label = viewModel.TypeMenuLabel; });
            
            return toolBar;
        }
        
        /// <summary>
        /// One monitor instance is shared by every toolbar this factory creates.
        /// </summary>
        private static readonly PropertyChangeMonitor propertyChangeMonitor = new PropertyChangeMonitor();

        /// <summary>
        /// Returns an empty caption when nothing was found. Otherwise it returns "Found N text"
        /// when all results are displayed, or adds the shown count when fewer are displayed; for
        /// example, resultCount 500 and displayCount 200 gives "Found 500 … (200 shown)".
        /// </summary>
        private static LocalizableString GetCaption((bool found, int resultCount, string resultsText, int displayCount) value)
        {
            if (!value.found)
            {
                return LocalizableString.Empty;
            }

            return value.displayCount >= value.resultCount
                ? Localizations.I18n("Found {0} {1}", value.resultCount, value.resultsText)
                : Localizations.I18n("Found {0} {1} ({2} shown)", value.resultCount, value.resultsText, value.displayCount);
        }
    }
}
