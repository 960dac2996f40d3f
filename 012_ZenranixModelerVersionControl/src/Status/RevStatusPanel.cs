/*
 * Shows the version-control status of the open project in two levels: a project-wide grid of
 * changed items, and a zoomed-in view of one document. The zoomed-in view splits into a grid of
 * changed document objects and a grid of that object's changed properties. OnProjectOpened builds
 * the layout and subscribes to the status cache. Each cache change rebuilds or leaves the
 * zoomed-in view, reloads the project grid and refreshes the tab count. Every handler switches on
 * currentLevel, which ShowDocumentStatusGrid sets to ZoomedInLevel and GoBack resets to
 * ProjectLevel. Each transition is followed by UpdateCommands, so the toolbar buttons match the
 * new level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.VersionControl.Status.States;
using KeyEventArgs = Eto.Forms.KeyEventArgs;



namespace Zenranix.Modeler.VersionControl.Status {
    public class RevStatusPanel : Panel {
        /// <summary>
        /// Base text for both the dock tab and the dock title; UpdateTabText appends the change
        /// count to it for versioned projects.
        /// </summary>
        private const string CHANGES_TITLE_TEXT = "Changes";

        private readonly IProjectManager projectManager;
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IRevStatusPanelEventListener eventListener;
        private readonly IProjectStatusRetriever projectStatusRetriever;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IStatusPanelNavigator statusPanelNavigator;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;
        private readonly IDocumentLevelStateSelector documentLevelStateSelector;
        private readonly IConflictResolverUI conflictResolverUI;
        private readonly IOptionProvider optionProvider;
        private readonly StatusPanelToolBar toolBar;
        private readonly Label lblNoVersionControl;
        private readonly Label lblNoObjectSelected;
        private readonly Label lblNoChangedProperties;
        private readonly RelayCommand backCommand;
        private readonly RelayCommand goToCommand;

        /// <summary>
        /// Holds which view is shown and the grids that belong to it: None before a versioned
        /// project opens, ProjectLevel with only the project grid, ZoomedInLevel with the document
        /// grid, the project grid and the document state.
        /// </summary>
        private RevStatusPanelLevel currentLevel;
        /// <summary>
        /// Right-hand side of the zoomed-in splitter, created once in BuildGridsPanel and reused;
        /// it shows either a placeholder label or the object property grid.
        /// </summary>
        private Panel objectStatusGridPanel;
        /// <summary>
        /// Host whose Content is swapped between the bare project grid (project level) and a
        /// splitter holding the document and object grids (zoomed in).
        /// </summary>
        private Panel gridsPanel;

        internal RevStatusPanel(
            IProjectManager projectManager,
            IVersionControlConnector versionControlConnector,
            IRevStatusPanelEventListener eventListener,
            IProjectStatusRetriever projectStatusRetriever,
            IStatusCacheManager statusCacheManager,
            IStatusPanelNavigator statusPanelNavigator,
            IStatusPanelToolBarFactory toolBarFactory,
            IRevStatusCommandsRetriever revStatusCommandsRetriever,
            IDocumentLevelStateSelector documentLevelStateSelector,
            IConflictResolverUI conflictResolverUI,
            IOptionProvider optionProvider) {
            this.projectManager = projectManager;
            this.versionControlConnector = versionControlConnector;
            this.eventListener = eventListener;
            this.projectStatusRetriever = projectStatusRetriever;
            this.statusCacheManager = statusCacheManager;
            this.statusPanelNavigator = statusPanelNavigator;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
            this.documentLevelStateSelector = documentLevelStateSelector;
            this.conflictResolverUI = conflictResolverUI;
            this.optionProvider = optionProvider;

            // While the level is None, CanGoTo returns false and the level-dependent handlers do
            // nothing.
            currentLevel = new RevStatusPanelLevel.None();

            toolBar = toolBarFactory.Create();
            // Go-to availability is computed lazily by CanGoTo, so UpdateCanExecute must be called
            // whenever the selection or the level changes.
            toolBar.GoToCommand = goToCommand = new RelayCommand(GoToSelectedItem, CanGoTo);

            // Back is enabled only while zoomed in; after each level change UpdateCommands
            // re-queries this predicate.
            toolBar.BackCommand = backCommand = new RelayCommand(
                () => { GoBack(); },
                () => currentLevel is RevStatusPanelLevel.ZoomedInLevel);

            // Both toolbar property handlers act only at the zoomed-in level, so changing these
            // properties at project level has no visible effect.
            Binding.AddPropertyEvent<StatusPanelToolBar, ConflictsDisplayMode>(toolBar, tb => tb.ConflictsDisplayMode, (b, c) => RefreshConflictsGrid());

            Binding.AddPropertyEvent<StatusPanelToolBar, bool>(toolBar, tb => tb.ShowPurelyVisualChanges, (b, c) => TogglePurelyVisualChanges());

            Label CreateHorizontallyAndVerticallyCenteredLabel(string text) => new Label {
                Text = text,
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = Eto.Forms.VerticalAlignment.Center
            };

            lblNoVersionControl = CreateHorizontallyAndVerticallyCenteredLabel(
                "This is not a version controlled project. Use the menu item 'Version Control > Upload to Version Control Server' to start using version control features.");
            lblNoObjectSelected = CreateHorizontallyAndVerticallyCenteredLabel(
                "Please select an element in the grid to the left.");
            lblNoChangedProperties = CreateHorizontallyAndVerticallyCenteredLabel(
                "The selected element does not have changed properties to display.");
        }

        /// <summary>
        /// The cache handler is added on every call and removed once per OnProjectClosed, so opens
        /// and closes are expected to alternate.
        /// </summary>
        public void OnProjectOpened(IProject project) {
            statusCacheManager.CacheChanged += HandleCacheChanged;
            
            // A non-versioned project gets only the explanatory label, and currentLevel keeps its
            // previous value.
            if (versionControlConnector.IsVersioned(project.FilePath)) {
                Content = new TableLayout(
                    new TableRow(toolBar),
                    new TableRow(
                        new TableLayout {
                            Spacing = new Size(5,5),
                            Rows = {
                                new TableRow(
                                    new TableCell(BuildGridsPanel(out var projectStatusGrid), scaleWidth: true))
                                {
                                    ScaleHeight = true
                                }
                            }
                        }
                    ) { ScaleHeight = true }
                );

                // projectStatusGrid comes from BuildGridsPanel's out parameter. That call also set
                // gridsPanel and objectStatusGridPanel, which the later level transitions depend
                // on.
                currentLevel = new RevStatusPanelLevel.ProjectLevel(projectStatusGrid);
            }
            else {
                Content = new TableLayout(
                    new TableRow(lblNoVersionControl) { ScaleHeight = true });
            }

            UpdateTabText();
        }

        /// <summary>
        /// Only the cache subscription is removed; Content and currentLevel stay as they were until
        /// the next project opens.
        /// </summary>
        public void OnProjectClosed() {
            statusCacheManager.CacheChanged -= HandleCacheChanged;
            UpdateTabText();
        }

        private void HandleCacheChanged() {
            // Application.Invoke runs the refresh on the UI thread, where the Eto controls may be
            // touched.
            Application.Instance.Invoke(
                () => {
                    // The zoomed-in view is rebuilt or left first, so that ReloadObjects then
                    // reloads the project grid held by whichever level is current.
                    HandleObjectsChanged();
                    ReloadObjects();
                    UpdateTabText();
                });
        }

        /// <summary>
        /// When zoomed in, the selected project item is looked up in the new cache by Equals.
        /// Example: after a revert removes the item from the cache, FirstOrDefault yields null,
        /// which is not a ModifiedStatusItem, so the view goes back to project level.
        /// </summary>
        private void HandleObjectsChanged() {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            var currentItem = zoomedInLevel.ProjectStatusGrid.GetSelectedItem();

            if (statusCacheManager.Cache.Items.FirstOrDefault(i => i.Equals(currentItem)) is ModifiedStatusItem item) {
                // For a conflict state this also reconfigures the conflicts toolbar and resets its
                // mode to Mine.
                var documentLevelState = PrepareDocumentLevelState(item);
                if (documentLevelState.HasValue) {
                    ShowDocumentStatusGrid(zoomedInLevel.ProjectStatusGrid, documentLevelState.Value);
                    return;
                }
            }

            GoBack();
        }

        /// <summary>
        /// At level None there is no grid, so nothing is reloaded.
        /// </summary>
        private void ReloadObjects() {
            switch (currentLevel) {
                case RevStatusPanelLevel.ProjectLevel projectLevel:
                    projectLevel.ProjectStatusGrid.ReloadObjects();
                    break;
                case RevStatusPanelLevel.ZoomedInLevel zoomedInLevel:
                    zoomedInLevel.ProjectStatusGrid.ReloadObjects();
                    break;
            }
        }

        private void UpdateTabText() {
            var project = projectManager.Project;
            if (project == null || !versionControlConnector.IsVersioned(project.FilePath)) {
                eventListener.SetDockTabText(CHANGES_TITLE_TEXT);
                return;
            }

            // Example: with three cached items the tab reads "Changes (3)".
            eventListener.SetDockTabText($"{CHANGES_TITLE_TEXT} ({statusCacheManager.Cache.Items.Count})");
        }

        /// <summary>
        /// Creates the single project grid and wires its selection, activation and key handlers.
        /// These handlers then drive zooming in for as long as the layout exists.
        /// </summary>
        private Panel BuildGridsPanel(out ProjectStatusGrid projectStatusGrid) {
            projectStatusGrid = new ProjectStatusGrid(projectStatusRetriever);
            projectStatusGrid.SelectionChanged += ProjectStatusGridSelectionChanged;
            projectStatusGrid.ActivateRow += ProjectStatusGridOnActivateRow;
            projectStatusGrid.KeyPress += ProjectStatusGridKeyDown;

            gridsPanel = new Panel {Content = projectStatusGrid};

            objectStatusGridPanel = new Panel();

            return gridsPanel;
        }

        /// <summary>
        /// Runs on every selection change: it refreshes Go to, fetches the task commands for the
        /// selection and rebuilds the grid's context menu from them.
        /// </summary>
        private void ProjectStatusGridSelectionChanged(object sender, IEnumerable<ProjectStatusItem> items) {
            if (!(sender is ProjectStatusGrid projectStatusGrid)) {
                return;
            }

            List<ProjectStatusItem> itemsList = items.ToList();

            goToCommand.UpdateCanExecute();

            var selectedItemTasks = revStatusCommandsRetriever.GetCommands(itemsList);
            // UpdateCommands reads TasksCommands later to decide whether the tasks button is
            // enabled.
            toolBar.TasksCommands = selectedItemTasks;

            SetProjectStatusGridContextMenu(projectStatusGrid, itemsList, selectedItemTasks);
        }

        /// <summary>
        /// An empty selection removes the menu. Otherwise "Go to" comes first, followed by a
        /// separator and the tasks, but only if there are tasks.
        /// </summary>
        private void SetProjectStatusGridContextMenu(ProjectStatusGrid projectStatusGrid, IList<ProjectStatusItem> items, IList<CommandButtonDefinition> tasks) {
            if (items.Count == 0) {
                projectStatusGrid.ContextMenu = null;
                return;
            }

            List<ButtonDefinition> contextMenu = new List<ButtonDefinition>();

            // The predicate enables the item only for exactly one item that CanGoto, which is what
            // lets the action call items.Single(). Unlike the toolbar's CanGoTo, it does not
            // require a UnitStatusItem.
            var commandButtonDefinition = new CommandButtonDefinition(
                "Go to",
                new RelayCommand(
                    () => NavigateToSelectedItem(projectStatusGrid, items.Single()),
                    () => items.Count == 1 && items.Single().CanGoto()));
            contextMenu.Add(commandButtonDefinition);

            if (tasks.Any()) {
                contextMenu.Add(new ButtonSeparator());
                contextMenu.AddRange(tasks);
            }

            projectStatusGrid.SetContextMenu(contextMenu);
        }

        /// <summary>
        /// Double-click or Enter goes through goToCommand, so CanGoTo gates row activation just as
        /// it gates the toolbar button.
        /// </summary>
        private void ProjectStatusGridOnActivateRow(object sender, object item) {
            ExecuteGoToCommand();
        }

        private void DocumentStatusGridOnActivateRow(object sender, NewStyleDocumentStatusItem item) {
            ExecuteGoToCommand();
        }

        private void ExecuteGoToCommand() {
            if(goToCommand.CanExecute(null)) {
                goToCommand.Execute(null);
            }
        }

        /// <summary>
        /// At project level this zooms into the selected item. When zoomed in, it opens the
        /// selected object in its document through the navigator.
        /// </summary>
        private void GoToSelectedItem() {
            switch (currentLevel) {
                case RevStatusPanelLevel.ProjectLevel projectLevel:
                    NavigateToProjectStatusGridSelection(projectLevel.ProjectStatusGrid);
                    break;
                case RevStatusPanelLevel.ZoomedInLevel zoomedInLevel:
                    var item = zoomedInLevel.DocumentStatusGrid.GetSelectedItem();
                    statusPanelNavigator.NavigateToDocumentObject(zoomedInLevel.DocumentStatusGrid.Unit, item.Object.ID);
                    break;
            }
        }

        /// <summary>
        /// Returns true only if a document-level state existed and the zoom was attempted. The G
        /// key handler uses this result to choose focus.
        /// </summary>
        private bool NavigateToProjectStatusGridSelection(ProjectStatusGrid projectStatusGrid) {
            var item = projectStatusGrid.GetSelectedItem();
            return NavigateToSelectedItem(projectStatusGrid, item);
        }

        /// <summary>
        /// A null item returns false with no effect. Otherwise the document is focused even when no
        /// document-level state exists.
        /// </summary>
        private bool NavigateToSelectedItem(ProjectStatusGrid projectStatusGrid, ProjectStatusItem item) {
            if (item == null) {
                return false;
            }

            statusPanelNavigator.FocusOnDocument(item);

            var option = PrepareDocumentLevelState(item);

            option.Do(state => {
                ShowDocumentStatusGrid(projectStatusGrid, state);
            });

            return option.HasValue;
        }

        /// <summary>
        /// A null filter shows every document item. Otherwise items are kept when they have no
        /// object items or at least one non-visual one. Example: an item whose two object changes
        /// are both purely visual is hidden.
        /// </summary>
        private void ShowDocumentStatusGrid(ProjectStatusGrid projectStatusGrid, IDocumentLevelState documentLevelState) {
            Func<NewStyleDocumentStatusItem, bool> filter = toolBar.ShowPurelyVisualChanges ? null : (Func<NewStyleDocumentStatusItem, bool>)(
                d => {
                    return d.ObjectStatusItems.Count == 0 || d.ObjectStatusItems.Any(i => !i.IsPurelyVisual);
                });
            var option = documentLevelState.CreateContent(filter);
            // If no grid can be built, the panel stays at its current level and nothing else
            // changes.
            if (!option.HasValue) {
                return;
            }

            var documentStatusGrid = option.Value;

            // A new grid is created on every zoom, including rebuilds after cache or conflict-mode
            // changes, so handlers are attached to each new instance.
            documentStatusGrid.SelectionChanged += DocumentStatusGridSelectionChanged;
            documentStatusGrid.ActivateRow += DocumentStatusGridOnActivateRow;

            // The level is replaced before UpdateCommands so that Back becomes enabled and Go to
            // follows the document grid's selection.
            currentLevel = new RevStatusPanelLevel.ZoomedInLevel(documentStatusGrid, projectStatusGrid, documentLevelState);

            objectStatusGridPanel.Content = lblNoObjectSelected;

            // RelativePosition 0.35 places the divider at 35% of the width, giving the document
            // grid the narrower left side.
            gridsPanel.Content = new Splitter {
                Panel1 = documentStatusGrid,
                Panel2 = objectStatusGridPanel,
                FixedPanel = SplitterFixedPanel.None,
                RelativePosition = 0.35
            };

            UpdateCommands();

            eventListener.SetDockTitleText("Changes to " + Description.TypeAndName(documentLevelState.Unit));
            toolBar.ShowZoomedInControls = true;
        }

        /// <summary>
        /// Only an unmodified G zooms in. If the resulting document grid is empty, focus moves to
        /// Back; if no zoom happened, focus stays in the project grid. The key is marked handled in
        /// either case.
        /// </summary>
        private void ProjectStatusGridKeyDown(object sender, KeyEventArgs e) {
            if (!(e.Key == Keys.G && e.Modifiers == Keys.None)) {
                return;
            }

            if (!(sender is ProjectStatusGrid projectStatusGrid)) {
                return;
            }

            if (NavigateToProjectStatusGridSelection(projectStatusGrid)) {
                if (currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel && !zoomedInLevel.DocumentStatusGrid.HasItems) {
                    toolBar.FocusBackButton();
                }
            } else {
                projectStatusGrid.SetFocusInnerSelection();
            }
            e.Handled = true;
        }

        /// <summary>
        /// An unmodified Escape leaves the zoomed-in view. At project level Escape is neither
        /// passed to the base nor marked handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (!(e.Key == Keys.Escape && e.Modifiers == Keys.None)) {
                base.OnKeyDown(e);
                return;
            }

            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            if (GoBack()) {
                zoomedInLevel.ProjectStatusGrid.SetFocusInnerSelection();
            }
            e.Handled = true;
        }

        /// <summary>
        /// An empty selection resets the object pane and the context menu. Otherwise the editor
        /// focuses the object and the property grid is built for it, honouring the purely-visual
        /// setting.
        /// </summary>
        private void DocumentStatusGridSelectionChanged(object sender, IEnumerable<NewStyleDocumentStatusItem> items) {
            if (!(sender is DocumentStatusGrid documentStatusGrid)) {
                return;
            }

            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            var selectedItem = items.SingleOrDefault();
            if (selectedItem == null) {
                objectStatusGridPanel.Content = lblNoObjectSelected;
                documentStatusGrid.ContextMenu = null;
                UpdateCommands();
                return;
            }

            var documentLevelState = zoomedInLevel.DocumentLevelState;
            UpdateCommands();
            SetDocumentLevelGridContextMenu(documentStatusGrid, selectedItem, documentLevelState.Unit);

            statusPanelNavigator.FocusOnDocumentObject(documentLevelState.Unit, selectedItem.Object.ID);

            var optionObjectLevelState = documentLevelState.GetObjectLevelState(selectedItem);
            Func<ObjectStatusItem, bool> objectItemStatusFilter = toolBar.ShowPurelyVisualChanges ? null : (Func<ObjectStatusItem, bool>)(
                i => !i.IsPurelyVisual);
            // GetObjectLevelState and the grid are both optional. Without either,
            // lblNoChangedProperties is shown instead.
            var option = optionObjectLevelState.Select(state => state.CreateContent(objectItemStatusFilter));
            objectStatusGridPanel.Content = option.HasValue ? (Control) option.Value : lblNoChangedProperties;
            // Kept on the level so that TogglePurelyVisualChanges can refilter this grid in place.
            zoomedInLevel.ObjectStatusGrid = option;
        }

        /// <summary>
        /// Only a content-conflict document is rebuilt. Mode None is what GoBack sets, so that
        /// value never triggers a rebuild.
        /// </summary>
        private void RefreshConflictsGrid() {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            if (!(zoomedInLevel.DocumentLevelState is ContentsConflictState contentsConflictState)) {
                return;
            }

            if (toolBar.ConflictsDisplayMode == ConflictsDisplayMode.None) {
                return;
            }

            // SwitchMode yields a new state, and ShowDocumentStatusGrid replaces both the grid and
            // the ZoomedInLevel that holds it.
            var newState = contentsConflictState.SwitchMode(toolBar.ConflictsDisplayMode);

            ShowDocumentStatusGrid(zoomedInLevel.ProjectStatusGrid, newState);
        }

        /// <summary>
        /// Applies the purely-visual filter to the existing document and object grids instead of
        /// rebuilding them. The filters match those used in ShowDocumentStatusGrid and
        /// DocumentStatusGridSelectionChanged.
        /// </summary>
        private void TogglePurelyVisualChanges() {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            var documentStatusGrid = zoomedInLevel.DocumentStatusGrid;
            var objectStatusGrid = zoomedInLevel.ObjectStatusGrid;
            // Captured before filtering so that the same item can be selected again afterwards.
            var def = documentStatusGrid.GetSelectedItem();

            Func<NewStyleDocumentStatusItem, bool> documentItemStatusFilter = toolBar.ShowPurelyVisualChanges ? null : (Func<NewStyleDocumentStatusItem, bool>) (
                d => {
                    return d.ObjectStatusItems.Count == 0 || d.ObjectStatusItems.Any(i => !i.IsPurelyVisual);
                });
            documentStatusGrid.SetFilter(documentItemStatusFilter);

            if (objectStatusGrid.HasValue) {
                Func<ObjectStatusItem, bool> objectItemStatusFilter = toolBar.ShowPurelyVisualChanges ? null : (Func<ObjectStatusItem, bool>)(
                    i => !i.IsPurelyVisual);
                objectStatusGrid.Value.SetFilter(objectItemStatusFilter);
            }

            // Refresh the selection on the grid
            documentStatusGrid.SelectItem(def, true);
        }

        /// <summary>
        /// The menu's single "Go to" captures this item and unit, so the menu is rebuilt on each
        /// document grid selection.
        /// </summary>
        private void SetDocumentLevelGridContextMenu(Grid<NewStyleDocumentStatusItem> documentStatusGrid, NewStyleDocumentStatusItem selectedItem, IStorageUnit storageUnit) {
            RelayCommand goToCommand = new RelayCommand(() => {
                statusPanelNavigator.NavigateToDocumentObject(storageUnit, selectedItem.Object.ID);
            });
            ButtonDefinition commandButtonDefinition = new CommandButtonDefinition("Go to", goToCommand);
            documentStatusGrid.SetContextMenu(commandButtonDefinition.Singleton());
        }

        /// <summary>
        /// Returns false when already at project level. The same project grid instance is
        /// reinstated, so its selection survives the round trip.
        /// </summary>
        private bool GoBack() {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return false;
            }

            gridsPanel.Content = zoomedInLevel.ProjectStatusGrid;
            eventListener.SetDockTitleText(CHANGES_TITLE_TEXT);
            currentLevel = new RevStatusPanelLevel.ProjectLevel(zoomedInLevel.ProjectStatusGrid);
            UpdateCommands();

            // Setting the mode raises the property event that calls RefreshConflictsGrid. Because
            // currentLevel is already ProjectLevel at this point, that call returns without
            // rebuilding.
            toolBar.ConflictsDisplayMode = ConflictsDisplayMode.None;
            toolBar.ShowZoomedInControls = false;

            return true;
        }

        /// <summary>
        /// At project level, exactly one selected UnitStatusItem that CanGoto enables Go to. When
        /// zoomed in, any single selected document item does.
        /// </summary>
        private bool CanGoTo() {
            switch (currentLevel) {
                case RevStatusPanelLevel.ProjectLevel projectLevel:
                    var items = projectLevel.ProjectStatusGrid.GetSelectedItems();
                    return items.Count == 1 && items[0] is UnitStatusItem && items[0].CanGoto();
                case RevStatusPanelLevel.ZoomedInLevel zoomedInLevel:
                    return zoomedInLevel.DocumentStatusGrid.GetSelectedItems().Count == 1;
                default:
                    return false;
            }
        }

        private void UpdateCommands() {
            backCommand.UpdateCanExecute();
            goToCommand.UpdateCanExecute();
            // The tasks button is enabled only at project level and only when the last selection
            // produced at least one task.
            toolBar.TasksButton.Enabled = currentLevel is RevStatusPanelLevel.ProjectLevel && toolBar.TasksCommands.Any();
        }

        /// <summary>
        /// Besides returning the selected state, for a content-conflict state this fills in the
        /// conflicts toolbar and sets its mode to Mine.
        /// </summary>
        private Option<IDocumentLevelState> PrepareDocumentLevelState(ProjectStatusItem item) {
            var option = documentLevelStateSelector.GetState(item);

            option.Do(
                state => {
                    if (state is ContentsConflictState contentsConflictState) {
                        var summary = contentsConflictState.ConflictsSummary;
                        var headCaption = statusCacheManager.Cache.ConflictType.GetHeadCaption();

                        // The show-differences action is offered only when
                        // ShowNewStyleDifferencesOption is specified; otherwise the toolbar gets
                        // Option.None.
                        var showDifferencesCommand = optionProvider.Options.IsOptionSpecified<ShowNewStyleDifferencesOption>()
                            ? Option.Some<ICommand>(new RelayCommand(ResolveConflicts))
                            : Option.None;

                        toolBar.SetConflictsToolbar(summary.MineCount, summary.HeadCount, headCaption, showDifferencesCommand);
                        toolBar.ConflictsDisplayMode = ConflictsDisplayMode.Mine;
                    }
                });

            return option;
        }

        /// <summary>
        /// Only acts while zoomed in, and casts the current state's unit to IDocument for the
        /// resolver.
        /// </summary>
        private void ResolveConflicts() {
            if (!(currentLevel is RevStatusPanelLevel.ZoomedInLevel zoomedInLevel)) {
                return;
            }

            conflictResolverUI.StartConflictResolution((IDocument)zoomedInLevel.DocumentLevelState.Unit);
        }
    }
}
