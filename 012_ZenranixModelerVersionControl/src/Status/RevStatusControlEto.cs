/*
 * Shows the version-control status of the open project in a tool window and lets the user drill
 * down from a project-wide grid into one document's changes, then into one object's changed
 * properties. The currentLevel field drives everything: None when no versioned project is shown,
 * ProjectLevel when only the project grid is visible, and ZoomedInLevel when a document grid and
 * an object pane share a splitter; most handlers first check the level and return if it doesn't
 * fit. Each level change builds a new toolbar through the factory, and toolBar always points at
 * the one on screen. Opening a project subscribes to status-cache and merging-document events, and
 * closing it removes those handlers. Conflict resolution also runs at the document level: a
 * summary toolbar starts it, and accepting, cancelling or losing the merging document leads back
 * to an ordinary document or project view.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.VersionControl.Status.States;
using Zenranix.Modeler.VersionControl.View.Status.Grid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Tool window content whose layout, toolbar and commands are all rebuilt from currentLevel as
    /// the user navigates.
    /// </summary>
    internal class RevStatusControlEto : ToolWindowControl
    {
        /// <summary>
        /// Collaborators are assigned once in the constructor and never replaced.
        /// </summary>
        private readonly RevStatusToolWindowViewModel viewModel;
        private readonly IProjectManager projectManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IProjectStatusRetriever projectStatusRetriever;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IStatusPanelNavigator statusPanelNavigator;
        private readonly IStatusPanelToolBarFactory toolBarFactory;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;
        private readonly IDocumentLevelStateSelector documentLevelStateSelector;
        private readonly Zenranix.Modeler.VersionControl.Status.IConflictResolverUI conflictResolverUI;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly Zenranix.Modeler.VersionControl.Status.Conflicts.IConflictResolutionManager conflictResolutionManager;
        private readonly Zenranix.Modeler.Core.Gui.ITabbedEditorManager tabbedEditorManager;
        private readonly Zenranix.Modeler.VersionControl.IRevUtil revUtil;
        private readonly Zenranix.Modeler.VersionControl.IMergingDocumentCloseBehavior mergingDocumentCloseBehavior;

        /// <summary>
        /// Placeholder labels, created once and swapped into panels whenever there is nothing else
        /// to show.
        /// </summary>
        private readonly Label lblNoVersionControl;
        private readonly Label lblNoObjectSelected;
        private readonly Label lblNoChangedProperties;
        /// <summary>
        /// Both commands are passed to every toolbar the factory builds, so their CanExecute checks
        /// must read currentLevel at call time.
        /// </summary>
        private readonly RelayCommand backCommand;
        private readonly RelayCommand goToCommand;
        /// <summary>
        /// Holds the active level and, for the zoomed-in level, the grids and document state that
        /// the handlers below read.
        /// </summary>
        private RevStatusPanelLevel currentLevel;
        /// <summary>
        /// Right-hand pane of the zoomed-in splitter; holds either a placeholder label or the
        /// object grid.
        /// </summary>
        private Panel objectStatusGridPanel;
        /// <summary>
        /// Hosts either the project grid alone or the splitter; it and objectStatusGridPanel are
        /// created only by BuildGridsPanel, so they stay null until a versioned project opens.
        /// </summary>
        private Panel gridsPanel;
        /// <summary>
        /// Fixed host whose Content is replaced every time a new toolbar is built.
        /// </summary>
        private readonly Panel toolBarPanel;
        /// <summary>
        /// The toolbar now on screen; handlers read its ShowPurelyVisualChanges flag, so it must be
        /// reassigned together with toolBarPanel.Content.
        /// </summary>
        private VersionControlToolbar toolBar;

        public RevStatusControlEto(RevStatusToolWindowViewModel viewModel, IProjectManager projectManager, IVersionControlManager versionControlManager, IProjectStatusRetriever projectStatusRetriever, IStatusCacheManager statusCacheManager, IStatusPanelNavigator statusPanelNavigator, IStatusPanelToolBarFactory toolBarFactory, IRevStatusCommandsRetriever revStatusCommandsRetriever, IDocumentLevelStateSelector documentLevelStateSelector, IConflictResolverUI conflictResolverUI, IMergingDocumentsManager mergingDocumentsManager, Zenranix.Modeler.VersionControl.Status.Conflicts.IConflictResolutionManager conflictResolutionManager, Zenranix.Modeler.Core.Gui.ITabbedEditorManager tabbedEditorManager, Zenranix.Modeler.VersionControl.IRevUtil revUtil, Zenranix.Modeler.VersionControl.IMergingDocumentCloseBehavior mergingDocumentCloseBehavior)
        {
            this.viewModel = viewModel;
            this.projectManager = projectManager;
            this.versionControlManager = versionControlManager;
            this.projectStatusRetriever = projectStatusRetriever;
            this.statusCacheManager = statusCacheManager;
            this.statusPanelNavigator = statusPanelNavigator;
            this.toolBarFactory = toolBarFactory;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
            this.documentLevelStateSelector = documentLevelStateSelector;
            this.conflictResolverUI = conflictResolverUI;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.conflictResolutionManager = conflictResolutionManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.revUtil = revUtil;
            this.mergingDocumentCloseBehavior = mergingDocumentCloseBehavior;

            // Starting at None keeps Back disabled and makes CanGoTo return false until a
            // versioned project is opened.
            currentLevel = new RevStatusPanelLevel.None();

            goToCommand = new RelayCommand(GoToSelectedItem, CanGoTo);
            // Back is only meaningful while a document is zoomed in; at project level there is
            // nowhere to go back to.
            backCommand = new RelayCommand(
                () => GoBack(),
                () => currentLevel is RevStatusPanelLevel.ZoomedInLevel);

            Label CreateHorizontallyAndVerticallyCenteredLabel(string text) =>
                new Label
                {
                    Text = text,
                    Style = "ChangesToolWindowLabelStyle",
                };
            toolBarPanel = new Panel();
            // All three texts go into the same shared label style.
            lblNoVersionControl = CreateHorizontallyAndVerticallyCenteredLabel("This is not a version controlled app. Use the menu item 'Version Control > Upload to Version Control Server' to start using version control features.");
            lblNoObjectSelected = CreateHorizontallyAndVerticallyCenteredLabel("Please select an element in the grid to the left.");
            lblNoChangedProperties = CreateHorizontallyAndVerticallyCenteredLabel("The selected element does not have changed properties to display.");

            // The second event argument is ignored; each open or close re-evaluates everything
            // from the project itself.
            projectManager.ProjectOpened += (p, b) => OnProjectOpened(p);
            projectManager.ProjectClosed += (p, b) => OnProjectClosed();
        }

        private void OnProjectOpened(IProject project)
        {
            // Paired with the removal in OnProjectClosed, so status updates are handled only while
            // a project is open.
            statusCacheManager.CacheChanged += HandleCacheChanged;

            var versionInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
            // The versioning check decides the whole layout: toolbar plus grids, or just the
            // explanatory label.
            if (versionInfo.IsVersioned())
            {
                // The toolbar is created before the grids so that selection handlers on the
                // project grid always find a toolbar to update.
                toolBarPanel.Content = toolBar = toolBarFactory.CreateTopLevelToolbar(backCommand, goToCommand);

                // Toolbar row on top, grids row scaled to fill the remaining height;
                // BuildGridsPanel also creates gridsPanel and objectStatusGridPanel as a side
                // effect.
                Content = new TableLayout(new TableRow(toolBarPanel), new TableRow(TableLayout.HorizontalScaled(BuildGridsPanel(out var projectStatusGrid))) { ScaleHeight = true });

                // Storing the grid in the level lets later handlers reach it without a field of
                // its own.
                currentLevel = new RevStatusPanelLevel.ProjectLevel(projectStatusGrid);
            }
            else
            {
                // In this branch no toolbar or grids are built, and staying at None keeps every
                // level-dependent handler inactive.
                Content = new TableLayout(new TableRow(TableLayout.HorizontalScaled(lblNoVersionControl)) { ScaleHeight = true });

                currentLevel = new RevStatusPanelLevel.None();
            }

            // Lets the panel leave conflict-resolution mode when a merging document stops being
            // tracked.
            mergingDocumentsManager.StoppedTrackingDocument += StoppedTrackingMergingDocument;

            UpdateTabText();
        }

        /// <summary>
        /// Only unsubscribes and refreshes the badge; the content and currentLevel stay as they are
        /// until the next project opens.
        /// </summary>
        private void OnProjectClosed()
        {
            mergingDocumentsManager.StoppedTrackingDocument -= StoppedTrackingMergingDocument;

            statusCacheManager.CacheChanged -= HandleCacheChanged;

            UpdateTabText();
        }

        /// <summary>
        /// Runs on the UI thread through Eto's Application.Invoke; the zoomed-in view is re-checked
        /// first, so the reload that follows applies to whichever level results.
        /// </summary>
        private void HandleCacheChanged() => Application.Instance.Invoke(() =>
                                             {
                                                 HandleObjectsChanged();
                                                 ReloadObjects();
                                                 UpdateTabText();
                                             });

        /// <summary>
        /// Re-syncs the zoomed-in view with the new cache: the selected project item is looked up
        /// again by equality, and the view is either rebuilt from its fresh state or left for
        /// project level.
        /// </summary>
        private void HandleObjectsChanged()
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return;
            }

            var currentItem = zoomedInLevel.ProjectStatusGrid.GetSelectedItem();
            // Only a ModifiedStatusItem can still back a document view; an item that has vanished
            // or changed type yields null here.
            var modifiedItem = statusCacheManager.Cache.Value.Items.FirstOrDefault(i => i.Equals(currentItem)) as ModifiedStatusItem;
            if (!(modifiedItem is null) && documentLevelStateSelector.GetState(modifiedItem).TryGetValue(out var documentLevelState))
            {
                // Rebuilds the document grid in place but keeps the current toolbar.
                ShowDocumentStatusGrid(zoomedInLevel.ProjectStatusGrid, documentLevelState);
            }
            else
            {
                GoBack();
            }
        }

        /// <summary>
        /// Both levels reload the project grid, even while it is hidden behind the zoomed-in
        /// splitter, so it is current when the user goes back; None does nothing.
        /// </summary>
        private void ReloadObjects()
        {
            switch (currentLevel)
            {
                case RevStatusPanelLevel.ProjectLevel l:
                    l.ProjectStatusGrid.ReloadObjects();
                    break;

                case RevStatusPanelLevel.ZoomedInLevel z:
                    z.ProjectStatusGrid.ReloadObjects();
                    break;
            }
        }

        /// <summary>
        /// Badge count is the number of cached status items, falling back to 0 when the cache has
        /// no value; with no open project the versioned flag is false.
        /// </summary>
        private void UpdateTabText()
        {
            var modelerProject = projectManager.Project;
            var projectIsVersioned = !(modelerProject is null) && versionControlManager.GetProjectVersioningInfo(modelerProject.FilePath).IsVersioned();
            var unitsCount = statusCacheManager.Cache.ValueOrDefault()?.Items.Count ?? 0;

            viewModel.UpdateBadge(projectIsVersioned, unitsCount);
        }

        /// <summary>
        /// Each call makes a new project grid and wires its events; the grid starts alone in
        /// gridsPanel, and the object pane stays empty until a document is zoomed into.
        /// </summary>
        private Panel BuildGridsPanel(out ProjectStatusGrid projectStatusGrid)
        {
            projectStatusGrid = new ProjectStatusGrid(projectStatusRetriever);

            projectStatusGrid.SelectionChanged += ProjectStatusGridSelectionChanged;
            projectStatusGrid.ActivateRow += ProjectStatusGridOnActivateRow;
            projectStatusGrid.KeyPress += ProjectStatusGridKeyDown;

            gridsPanel = new Panel { Content = projectStatusGrid };
            objectStatusGridPanel = new Panel();

            return gridsPanel;
        }

        private void ProjectStatusGridSelectionChanged(object sender, IEnumerable<ProjectStatusItem> items)
        {
            if (!(sender is ProjectStatusGrid projectStatusGrid))
            {
                return;
            }

            // Materialised once because the selection is handed to three consumers below.
            var itemsList = items.ToList();

            goToCommand.UpdateCanExecute();

            // Safe to call here because this grid only exists when OnProjectOpened built a toolbar
            // first.
            toolBar.OnSelectionChanged(itemsList);

            SetProjectStatusGridContextMenu(projectStatusGrid, itemsList);
        }

        /// <summary>
        /// Rebuilds the project grid's context menu for the current selection; an empty selection
        /// gets an empty menu.
        /// </summary>
        private void SetProjectStatusGridContextMenu(ProjectStatusGrid projectStatusGrid, IList<ProjectStatusItem> items)
        {
            var menuItems = new List<Zenranix.Modeler.Controls.Menus.MenuItemModel>();

            if (items.Count == 0)
            {
                projectStatusGrid.UpdateContextMenu(menuItems);
                return;
            }

            // The Go to entry is always listed, but Enabled limits it to one selected item that
            // can be opened, matching the Single call in its action.
            var itemActionModel = new Zenranix.Modeler.Controls.Menus.ActionMenuItemModel("Go to", null)
            {
                Action = () => NavigateToSelectedItem(projectStatusGrid, items.Single()),
                Enabled = items.Count == 1 && items.Single().CanGoto(),
            };

            menuItems.Add(itemActionModel);

            var commands = revStatusCommandsRetriever.GetCommands(items);

            // The separator is added only when there are commands after it.
            if (commands.Any())
            {
                menuItems.Add(new Zenranix.Modeler.Controls.Menus.SeparatorMenuItemModel(string.Empty));
                menuItems.AddRange(commands);
            }

            projectStatusGrid.UpdateContextMenu(menuItems);
        }

        /// <summary>
        /// Row activation at both levels goes through goToCommand, so CanGoTo decides whether
        /// anything happens.
        /// </summary>
        private void ProjectStatusGridOnActivateRow(object sender, object item) => ExecuteGoToCommand();

        private void DocumentStatusGridOnActivateRow(DocumentStatusItem item) => ExecuteGoToCommand();

        private void ExecuteGoToCommand()
        {
            if (goToCommand.CanExecute(null))
            {
                goToCommand.Execute(null);
            }
        }

        /// <summary>
        /// At project level this zooms into the selected item; zoomed in, it navigates to the
        /// selected row's object inside the unit, and does nothing for rows without an object.
        /// </summary>
        private void GoToSelectedItem()
        {
            switch (currentLevel)
            {
                case RevStatusPanelLevel.ProjectLevel l:
                    NavigateToProjectStatusGridSelection(l.ProjectStatusGrid);
                    return;
                case RevStatusPanelLevel.ZoomedInLevel z:
                    var documentStatusItem = z.DocumentStatusGrid.GetSelectedItem();
                    if (documentStatusItem.ObjectOption.TryGetValue(out var documentObject))
                    {
                        statusPanelNavigator.NavigateToDocumentObject(z.DocumentStatusGrid.Unit, documentObject.ID);
                    }
                    return;
            }
        }

        /// <summary>
        /// Returns true only when the selected item had a document-level state and the panel zoomed
        /// in.
        /// </summary>
        private bool NavigateToProjectStatusGridSelection(ProjectStatusGrid projectStatusGrid)
        {
            var selectedItem = projectStatusGrid.GetSelectedItem();
            return NavigateToSelectedItem(projectStatusGrid, selectedItem);
        }

        /// <summary>
        /// A null item returns false without touching the navigator; otherwise the document is
        /// focused even if it has no state to zoom into.
        /// </summary>
        private bool NavigateToSelectedItem(ProjectStatusGrid projectStatusGrid, ProjectStatusItem item)
        {
            if (item is null)
            {
                return false;
            }

            statusPanelNavigator.FocusOnDocument(item);

            var stateOption = documentLevelStateSelector.GetState(item);
            if (stateOption.TryGetValue(out var state))
            {
                // The grid is shown before the toolbar is chosen because the conflict-resolution
                // toolbar reads its document from the zoomed-in level that ShowDocumentStatusGrid
                // sets.
                ShowDocumentStatusGrid(projectStatusGrid, state);
                SetDocumentLevelToolbar(state);
            }

            return stateOption.HasValue;
        }

        /// <summary>
        /// The filter is read from the toolbar still on screen, so the choice from the previous
        /// toolbar carries over; a null filter shows all rows, otherwise purely visual changes are
        /// hidden.
        /// </summary>
        private void ShowDocumentStatusGrid(ProjectStatusGrid projectStatusGrid, IDocumentLevelState documentLevelState)
        {
            var filter = toolBar.ShowPurelyVisualChanges ? null : new Func<DocumentStatusItem, bool>(d => !d.IsPurelyVisual);
            var gridItem = documentLevelState.CreateGrid(filter);
            // If the state yields no grid, the level, layout and toolbar are left unchanged.
            if (!gridItem.TryGetValue(out var documentStatusGrid))
            {
                return;
            }

            documentStatusGrid.SubscribeForSelectionChanged(DocumentStatusGridSelectionChanged);
            documentStatusGrid.SubscribeForActivateRow(DocumentStatusGridOnActivateRow);

            // The new level keeps the project grid so GoBack can put that same instance, with its
            // selection, back on screen.
            currentLevel = new RevStatusPanelLevel.ZoomedInLevel(projectStatusGrid, documentLevelState, documentStatusGrid);

            // The object pane restarts with the prompt because no document row is selected in the
            // new grid yet.
            objectStatusGridPanel.Content = lblNoObjectSelected;
            // Document grid on the left at 35% of the width; fixing Panel2 keeps the object pane's
            // size when the window is resized.
            gridsPanel.Content = new Splitter
            {
                Panel1 = documentStatusGrid.Panel,
                Panel2 = objectStatusGridPanel,
                FixedPanel = SplitterFixedPanel.Panel2,
                RelativePosition = 0.35,
            };

            toolBar.UpdateCommands();
        }

        /// <summary>
        /// Picks the toolbar by the concrete type of the state; any state not listed gets the plain
        /// document-level toolbar with only the visual-changes toggle.
        /// </summary>
        private void SetDocumentLevelToolbar(IDocumentLevelState documentLevelState)
        {
            switch (documentLevelState)
            {
                case ConflictResolutionState _:
                    ShowConflictResolutionToolbar();
                    break;
                case ContentsConflictState conflictsState:
                    ShowConflictSummaryToolbar(conflictsState);
                    break;
                case LegacyContentsConflictState legacyState:
                    var conflictsSummary = legacyState.ConflictsSummary;
                    // The legacy summary only needs the two counts, passed as a named tuple.
                    ShowLegacyConflictSummaryToolbar((mine: conflictsSummary.MineCount, head: conflictsSummary.HeadCount));
                    break;
                default:
                    toolBarPanel.Content = toolBar = toolBarFactory.CreateDocumentLevelToolbar(backCommand, goToCommand, TogglePurelyVisualChanges);
                    break;
            }
        }

        /// <summary>
        /// Wired to the project grid's KeyPress; only a plain Enter is handled.
        /// </summary>
        private void ProjectStatusGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Keys.Enter || e.Modifiers != Keys.None)
            {
                return;
            }

            if (!(sender is ProjectStatusGrid projectStatusGrid))
            {
                return;
            }

            // If zooming failed, focus returns to the grid's selection; if it succeeded into an
            // empty document grid, the Back button takes focus so the keyboard user can leave.
            if (!NavigateToProjectStatusGridSelection(projectStatusGrid))
            {
                projectStatusGrid.SetFocusInnerSelection();
            }
            else if (currentLevel is RevStatusPanelLevel.ZoomedInLevel z && !z.DocumentStatusGrid.HasItems)
            {
                toolBar.FocusBackButton();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Plain Backspace goes back one level; any other key goes to the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key != Keys.Backspace || e.Modifiers != Keys.None)
            {
                base.OnKeyDown(e);
                return;
            }

            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel z))
            {
                // At other levels Backspace returns here without calling base and without being
                // marked handled.
                return;
            }

            if (GoBack())
            {
                // z was captured before GoBack, so it still refers to the project grid that is now
                // shown again.
                z.ProjectStatusGrid.SetFocusInnerSelection();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Updates the object pane, context menu and editor focus for the selected document row.
        /// </summary>
        private void DocumentStatusGridSelectionChanged(IEnumerable<DocumentStatusItem> items)
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return;
            }

            toolBar.UpdateCommands();

            var selectedItem = items.SingleOrDefault();
            // Covers both no single selection and a row without an object; the pane, context menu
            // and stored object grid are all cleared.
            if (selectedItem?.ObjectOption.HasValue != true)
            {
                objectStatusGridPanel.Content = lblNoObjectSelected;
                zoomedInLevel.DocumentStatusGrid.Panel.ContextMenu = null;
                zoomedInLevel.ObjectStatusGrid = null;
                return;
            }
            var selectedDocumentObject = selectedItem.ObjectOption.Value;
            var currentUnit = zoomedInLevel.DocumentLevelState;

            SetDocumentLevelGridContextMenu(zoomedInLevel.DocumentStatusGrid, selectedItem, currentUnit.Unit);

            // A tracked merging copy of the unit, found by the unit's ID, takes focus first; the
            // unit itself is focused only when there is none.
            if (!TryFocusElementInMergingDocument(currentUnit.Unit.ID, selectedDocumentObject.ID))
            {
                statusPanelNavigator.FocusOnDocumentObject(currentUnit.Unit, selectedDocumentObject.ID);
            }

            var objectLevelState = currentUnit.GetObjectLevelState(selectedItem);
            var objectItemStatusFilter = toolBar.ShowPurelyVisualChanges ? null : new Func<ObjectStatusItem, bool>(i => !i.IsPurelyVisual);
            // The object level state may be empty, in which case the "no changed properties" label
            // is shown instead of a grid.
            var objectGrid = objectLevelState.Select(state => state.CreateContent(objectItemStatusFilter));
            objectStatusGridPanel.Content = objectGrid.HasValue ? objectGrid.Value : lblNoChangedProperties;
            // Stored so TogglePurelyVisualChanges can re-filter this grid without rebuilding it.
            zoomedInLevel.ObjectStatusGrid = objectGrid;
        }

        /// <summary>
        /// Returns false when no merging document is tracked under that ID, leaving the caller to
        /// focus the original unit.
        /// </summary>
        private bool TryFocusElementInMergingDocument(Guid mergingDocumentID, Guid elementID)
        {
            if (!mergingDocumentsManager.TryGetDocument(mergingDocumentID, out var mergingDocument))
            {
                return false;
            }

            statusPanelNavigator.FocusOnDocumentObject(mergingDocument, elementID);
            return true;
        }

        /// <summary>
        /// Callback from the legacy conflict summary toolbar when the user switches display mode;
        /// the grid is rebuilt from the switched state and the toolbar is kept.
        /// </summary>
        private void RefreshConflictsGrid(ConflictsDisplayMode conflictsDisplayMode)
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return;
            }

            // None carries no mode to switch to, so the grid is left as it is.
            if (conflictsDisplayMode == ConflictsDisplayMode.None)
            {
                return;
            }

            // Only the legacy conflict state can switch modes; any other state makes this throw
            // InvalidOperationException.
            var newState = zoomedInLevel.DocumentLevelState is LegacyContentsConflictState legacyContentsConflictState
                ? legacyContentsConflictState.SwitchMode(conflictsDisplayMode)
                : throw new InvalidOperationException("Unexpected current state.");

            ShowDocumentStatusGrid(zoomedInLevel.ProjectStatusGrid, newState);
        }

        /// <summary>
        /// Applies the toolbar's visual-changes setting to the existing grids in place instead of
        /// rebuilding them.
        /// </summary>
        private void TogglePurelyVisualChanges()
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return;
            }

            var documentGrid = zoomedInLevel.DocumentStatusGrid;
            var objectGridOption = zoomedInLevel.ObjectStatusGrid;

            var selectedDocumentItem = documentGrid.GetSelectedItem();

            var filter = toolBar.ShowPurelyVisualChanges ? null : new Func<DocumentStatusItem, bool>(d => !d.IsPurelyVisual);
            documentGrid.SetFilter(filter);

            // The object grid is re-filtered only when one is shown for the current row.
            if (objectGridOption.HasValue)
            {
                var objectFilter = toolBar.ShowPurelyVisualChanges ? null : new Func<ObjectStatusItem, bool>(i => !i.IsPurelyVisual);
                objectGridOption.Value.SetFilter(objectFilter);
            }

            // Reselects the row that was selected before filtering so the selection survives the
            // change.
            documentGrid.SelectItem(selectedDocumentItem, true);
        }

        /// <summary>
        /// The menu action captures the unit and row at the time of selection, and navigates only
        /// when that row has an object.
        /// </summary>
        private void SetDocumentLevelGridContextMenu(IDocumentStatusGrid documentStatusGrid, DocumentStatusItem selectedItem, IStorageUnit storageUnit)
        {
            var itemActionModel = new Zenranix.Modeler.Controls.Menus.ActionMenuItemModel("Go to", () =>
            {
                if (selectedItem.ObjectOption.HasValue)
                {
                    statusPanelNavigator.NavigateToDocumentObject(storageUnit, selectedItem.ObjectOption.Value.ID);
                }
            });

            documentStatusGrid.UpdateContextMenu(new[] { itemActionModel }.ReadOnly());
        }

        /// <summary>
        /// Returns false unless zoomed in; otherwise restores the stored project grid, drops to
        /// project level and replaces the toolbar.
        /// </summary>
        private bool GoBack()
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return false;
            }

            gridsPanel.Content = zoomedInLevel.ProjectStatusGrid;

            currentLevel = new RevStatusPanelLevel.ProjectLevel(zoomedInLevel.ProjectStatusGrid);

            // The outgoing toolbar is updated before being replaced, and the new one is synced
            // with the project grid's current selection.
            toolBar.UpdateCommands();
            toolBarPanel.Content = toolBar = toolBarFactory.CreateTopLevelToolbar(backCommand, goToCommand);

            toolBar.OnSelectionChanged(zoomedInLevel.ProjectStatusGrid.GetSelectedItems());

            return true;
        }

        /// <summary>
        /// Zoomed in: exactly one document row must be selected. Project level: exactly one item,
        /// which must be a UnitStatusItem that can be opened; two selected rows give false. None:
        /// always false.
        /// </summary>
        private bool CanGoTo()
        {
            switch (currentLevel)
            {
                case RevStatusPanelLevel.ZoomedInLevel zoomedInLevel:
                    return zoomedInLevel.DocumentStatusGrid.GetSelectedItems().Count() == 1;
                
                case RevStatusPanelLevel.ProjectLevel l:
                    var selectedItems = l.ProjectStatusGrid.GetSelectedItems();
                    return selectedItems.Count == 1 && selectedItems[0] is UnitStatusItem && selectedItems[0].CanGoto();
                
                default:
                    return false;
            }
        }

        /// <summary>
        /// An empty option gives the toolbar no start action; otherwise starting resolution uses
        /// the state captured here.
        /// </summary>
        private void ShowConflictSummaryToolbar(Option<ContentsConflictState> conflictState)
        {
            toolBarPanel.Content = toolBar = toolBarFactory.CreateConflictSummaryToolbar(backCommand, goToCommand, TogglePurelyVisualChanges, conflictState.Select(state => (Action)(() => BeginConflictResolution(state))));
        }

        /// <summary>
        /// The legacy toolbar shows the mine and head counts and reports mode switches to
        /// RefreshConflictsGrid.
        /// </summary>
        private void ShowLegacyConflictSummaryToolbar((int mine, int head) changesCounts)
        {
            toolBarPanel.Content = toolBar = toolBarFactory.CreateLegacyConflictSummaryToolbar(backCommand, goToCommand, RefreshConflictsGrid, TogglePurelyVisualChanges, changesCounts);
        }

        /// <summary>
        /// Steps in order: take the document from the zoomed-in level, close any editor tab already
        /// open for it, start resolution, switch to the resolution state, rebuild grid then
        /// toolbar, and open an editor; any failed step stops the rest.
        /// </summary>
        private void BeginConflictResolution(ContentsConflictState contentsConflictState)
        {
            if (!TryGetDocumentFromZoomedInLevel(out var documentLevel, out var document))
            {
                return;
            }

            // If the open tab refuses to close, resolution does not start.
            if (!CloseTabIfExists(document))
            {
                return;
            }

            var conflictResolutionDocument = conflictResolverUI.StartConflictResolution(document);
            if (!conflictResolutionDocument.HasValue)
            {
                return;
            }

            var conflictResolutionState = conflictResolutionManager.SwitchToConflictResolutionMode(conflictResolutionDocument.Value, contentsConflictState);

            ShowDocumentStatusGrid(documentLevel.ProjectStatusGrid, conflictResolutionState);
            // Grid before toolbar, so the toolbar reads the resolution grid's unit as its
            // document.
            SetDocumentLevelToolbar(conflictResolutionState);

            if (!DocumentUtil.HasModalEditor(conflictResolutionDocument.Value))
            {
                DocumentUtil.Edit(conflictResolutionDocument.Value, default, false);
            }

            // Undo and redo in the resolution document reload the grid and toolbar commands
            // through OnMergingDocumentUndoOrRedo.
            conflictResolutionDocument.Value.UndoManager.AfterUndoOrRedo += OnMergingDocumentUndoOrRedo;
        }
        
        /// <summary>
        /// True when no editor is open for the document or the open one closed.
        /// </summary>
        private bool CloseTabIfExists(IDocument document)
        {
            var mergeEditor = tabbedEditorManager.GetEditor(document);
            return mergeEditor == null || tabbedEditorManager.TryCloseEditor(mergeEditor);
        }

        /// <summary>
        /// The only-visual flag is ignored; every undo or redo reloads the zoomed-in document grid.
        /// </summary>
        private void OnMergingDocumentUndoOrRedo(bool onlyVisualChanges)
        {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
            {
                return;
            }

            zoomedInLevel.DocumentStatusGrid.ReloadObjects();
            toolBar.UpdateCommands();
        }

        /// <summary>
        /// Accept and cancel capture the current level and document when the toolbar is built,
        /// while resolve and its CanExecute look up the current level on each call.
        /// </summary>
        private void ShowConflictResolutionToolbar()
        {
            if (!TryGetDocumentFromZoomedInLevel(out var documentLevel, out var document))
            {
                return;
            }

            toolBarPanel.Content = toolBar = toolBarFactory.CreateConflictResolutionToolbar(
                backCommand, 
                goToCommand, 
                TogglePurelyVisualChanges, 
                new RelayCommand<ConflictResolutionAction>(ResolveConflict, CanResolveConflict), 
                new RelayCommand(() => AcceptConflictResolution(documentLevel, document)),
                new RelayCommand(() => CancelConflictResolution(document)));
        }

        /// <summary>
        /// With an editor tab open, the tab is closed and the document reopened; without one, the
        /// user is asked to confirm and resolution is stopped.
        /// </summary>
        private void CancelConflictResolution(IDocument document)
        {
            var editor = tabbedEditorManager.GetEditor(document);
            if (editor != null)
            {
                if (tabbedEditorManager.TryCloseEditor(editor))
                {
                    DocumentUtil.Edit(document, default, false);
                }
            }
            else
            {
                var documents = new[] { document };
                if (mergingDocumentCloseBehavior.AskConfirmationForClosing(documents))
                {
                    mergingDocumentCloseBehavior.StopConflictResolution(documents);
                }
            }
        }

        /// <summary>
        /// Uses the level captured with the toolbar and proceeds only while it is still a
        /// resolution state and the UI accepts the resolution.
        /// </summary>
        private void AcceptConflictResolution(RevStatusPanelLevel.ZoomedInLevel documentLevel, IDocument document)
        {
            if (!(documentLevel.DocumentLevelState is ConflictResolutionState))
            {
                return;
            }

            if (!conflictResolverUI.AcceptConflictResolution(document))
            {
                return;
            }

            revUtil.ResolveProjectFileIfNoConflicts();

            // The close result is ignored here; the document is reopened only when no modal editor
            // holds it, then the panel returns to project level.
            CloseTabIfExists(document);
            if (!DocumentUtil.HasModalEditor(document))
            {
                DocumentUtil.Edit(document, default, false);
            }

            GoBack();
        }

        /// <summary>
        /// Applies the chosen action to the selected conflict row and then reloads the grid and
        /// commands so resolved rows and button states refresh.
        /// </summary>
        private void ResolveConflict(ConflictResolutionAction action)
        {
            if (!TryGetDocumentFromZoomedInLevel(out var documentLevel, out var document))
            {
                return;
            }

            if (!(documentLevel.DocumentStatusGrid.GetSelectedItem() is ConflictRow conflictRow))
            {
                return;
            }

            // The label passed to the UI uses the row's display index, e.g. DisplayIndex 3 gives
            // "conflict #3".
            var conflictName = $"conflict #{conflictRow.DisplayIndex}";
            if (action == ConflictResolutionAction.MarkAsResolved)
            {
                conflictResolverUI.MarkAsResolved(document.ID, conflictRow.Conflict, conflictName);
            }
            else
            {
                conflictResolverUI.ResolveUsingSource(document.ID, conflictRow.Conflict, action.ToDifferenceSource(), conflictName);
            }

            documentLevel.DocumentStatusGrid.ReloadObjects();
            toolBar.UpdateCommands();
        }

        /// <summary>
        /// Only a selected conflict row that is not yet resolved can be acted on; actions other
        /// than MarkAsResolved also need the conflict to be Conflict.Applicable, so a
        /// non-applicable conflict only allows MarkAsResolved.
        /// </summary>
        private bool CanResolveConflict(ConflictResolutionAction action)
        {
            if (!TryGetDocumentFromZoomedInLevel(out var documentLevel, out var document))
            {
                return false;
            }

            if (!(documentLevel.DocumentStatusGrid.GetSelectedItem() is ConflictRow conflictRow))
            {
                return false;
            }

            if (action != ConflictResolutionAction.MarkAsResolved && !(conflictRow.Conflict is Conflict.Applicable))
            {
                return false;
            }
            
            return !conflictResolutionManager.IsConflictResolved(document.ID, conflictRow.Conflict);
        }
        
        /// <summary>
        /// The explicit cast assumes the zoomed-in grid's unit is an IDocument; otherwise it throws
        /// InvalidCastException.
        /// </summary>
        private bool TryGetDocumentFromZoomedInLevel(out RevStatusPanelLevel.ZoomedInLevel documentLevel, out IDocument document)
        {
            if (currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)
            {
                documentLevel = zoomedInLevel;
                document = (IDocument)documentLevel.DocumentStatusGrid.Unit;
                return true;
            }
            
            documentLevel = null;
            document = null;
            return false;
        }
        
        /// <summary>
        /// On the UI thread, resolution mode for the document is always exited, but the view is
        /// rebuilt only when the panel is zoomed into that same document ID, grid first and then
        /// toolbar.
        /// </summary>
        private void StoppedTrackingMergingDocument(object sender, StoppedTrackingDocumentEventArgs args)
        {
            Application.Instance.Invoke(() =>
                                         {
                                             var backToOriginalDocumentState = conflictResolutionManager.ExitConflictResolutionMode(args.DocumentID);

                                             if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel))
                                             {
                                                 return;
                                             }

                                             if (zoomedInLevel.DocumentStatusGrid.Unit.ID != args.DocumentID)
                                             {
                                                 return;
                                             }
                                             
                                             ShowDocumentStatusGrid(zoomedInLevel.ProjectStatusGrid, backToOriginalDocumentState);
                                             SetDocumentLevelToolbar(backToOriginalDocumentState);
                                         });
        }
    }
}
