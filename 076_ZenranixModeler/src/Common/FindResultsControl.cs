/*
 * Shows the results of a find operation as a dockable grid, with filters by document type, an
 * option to limit results to the current tab, and a breadcrumb trail for drill-down searches. A
 * caller passes an IFindResultsProvider to ShowResults. PerformSearch runs the provider under a
 * progress indicator, records the result in the breadcrumb list and resets the filters.
 * UpdateControl then filters the cached FindResultSet and rebuilds the grid's extra columns, rows
 * and breadcrumb links. Four fields make up the shared state: findResultsProvider,
 * latestFindResults, breadcrumbs and toolStripItems. Init must run before the filter menu has any
 * entries, and a locked first control forwards all work to the second one.
 */
#region Standard

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Grids;

#endregion

namespace Zenranix.Modeler.Common
{
    public class FindResultsControl : ModelerDockControl, IFindResultsControl
    {
        /// <summary>
        /// Fallback row icon, used when the icon manager returns null for a document.
        /// </summary>
        private static readonly Image DOCUMENT_ICON = Modeler.Theming.Icons.Page;

        /// <summary>
        /// The service used to provide icons for document types
        /// </summary>
        private readonly IIconManager iconManager;

        /// <summary>
        /// Provider whose results are on screen. When it is null, UpdateControl empties the grid,
        /// the caption and the breadcrumbs.
        /// </summary>
        private IFindResultsProvider findResultsProvider;
        /// <summary>
        /// Set by PerformSearch or restored from a breadcrumb. UpdateControl and UpdateColumns read
        /// it whenever findResultsProvider is non-null.
        /// </summary>
        private FindResultSet latestFindResults;
        /// <summary>
        /// Maps a document's exact runtime type to its checkable filter item. When no item is
        /// checked, every result is shown.
        /// </summary>
        private readonly IDictionary<Type, ToolStripMenuItem> toolStripItems = new Dictionary<Type, ToolStripMenuItem>();

        /// <summary>
        /// Extra grid columns, one per entry in latestFindResults.Columns, kept so that
        /// UpdateColumns can remove the surplus ones later.
        /// </summary>
        private readonly IList<DataGridViewColumn> additionalColumns = new List<DataGridViewColumn>(); // Additional columns over the ones defined in the form.
        /// <summary>
        /// The four designer columns (icon, number, module, document) come before the extra
        /// columns, so extra column i sits at grid index 4 + i.
        /// </summary>
        private const int ADDITIONAL_COLUMNS_OFFSET = 4;

        #region Breadcrumb support

        /// <summary>
        /// Ordered trail of providers visited by drilling down. Each entry stores that provider's
        /// result set and filter checks, so a breadcrumb click can show them again without
        /// searching.
        /// </summary>
        private readonly IList<BreadcrumbState> breadcrumbs = new List<BreadcrumbState>();

        #endregion

        #region Setup control

        public FindResultsControl()
        {
            this.InitializeComponent();

            this.btnLockResults.Image = Modeler.Theming.Icons.Lock;
            this.btnRefresh.Image = Modeler.Theming.Icons.Refresh;
            this.btnLimitToCurrentTab.Image = Modeler.Theming.Icons.Page;

            // When the core is not initialized, the constructor returns here, leaving iconManager
            // null and skipping Clear.
            if (!ModelerCore.IsInitialized)
            {
                return;
            }

            this.iconManager = Utility.DIContainer.ServiceLocator.Resolve<IIconManager>();
            // Clear runs with a null provider, so the control starts with an empty grid and
            // caption.
            this.Clear();
        }

        /// <summary>
        /// CheckOnClick toggles the item itself, and FilterResults then redraws the grid with the
        /// new filter set.
        /// </summary>
        private ToolStripMenuItem CreateToolStripMenuItem(Image image, string text)
        {
            return new ToolStripMenuItem(text, image, FilterResults)
            { CheckOnClick = true };
        }

        /// <summary>
        /// Only the first find results control can report itself as locked, so forwarding to the
        /// second control stops there.
        /// </summary>
        private bool Locked
        {
            get { return ReferenceEquals(this, ModelerGui.Instance.MainForm.FindResults1Control) && btnLockResults.Checked; }
        }

        /// <summary>
        /// Fills the document-type filter menu. Dictionary.Add throws if the same type is
        /// registered twice across the domain model, project and named document types.
        /// </summary>
        public override void Init(IDockControlContainer container)
        {
            base.Init(container);

            this.toolStripItems.Add(typeof(Modeler.DomainModels.DomainModel), this.CreateToolStripMenuItem(iconManager.GetLegacyIcon(typeof(Modeler.DomainModels.DomainModel), IconSize.Size16x16), "Domain models"));

            foreach (var documentType in Plugins.PluginBase<DocumentTypeRegistry>.Instance.ProjectDocumentTypes.Where(t => t.HasUserInterfaceTexts))
            {
                this.toolStripItems.Add(documentType.Type, this.CreateToolStripMenuItem(iconManager.GetLegacyIcon(documentType.Type, IconSize.Size16x16), documentType.Name));
            }

            foreach (var documentType in Plugins.PluginBase<DocumentTypeRegistry>.Instance.NamedDocumentTypes)
            {
                // Named document types get an "s" appended to their name, so a type named "X" is
                // shown as "Xs".
                this.toolStripItems.Add(documentType.Type, this.CreateToolStripMenuItem(iconManager.GetLegacyIcon(documentType.Type, IconSize.Size16x16), documentType.Name + "s"));
            }

            // Items are sorted by text and appended after the designer's "All" item and separator.
            this.btnShow.DropDownItems.AddRange(this.toolStripItems.Values.OrderBy(i => i.Text).Cast<ToolStripItem>().ToArray());

            // The lock button is only shown for the first find results control.
            this.btnLockResults.Visible = sepLockResults.Visible = (object.ReferenceEquals(this, ModelerGui.Instance.MainForm.FindResults1Control));
        }

        /// <summary>
        /// Starts a new search chain. A null provider throws, and a locked control hands the
        /// provider to the second control instead of replacing its own results.
        /// </summary>
        public void ShowResults(IFindResultsProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            if (this.Locked)
            {
                ModelerGui.Instance.MainForm.FindResults2Control.ShowResults(provider);
                return;
            }

            // The trail is cleared first so that StoreState, called from PerformSearch, records
            // this provider as the first breadcrumb.
            this.breadcrumbs.Clear();
            this.findResultsProvider = provider;
            this.PerformSearch();
            this.DockControlContainer.ActivateDock(this);
        }

        protected override void ProjectClosed(Core.IProject project)
        {
            this.Clear();
        }

        private void Clear()
        {
            this.findResultsProvider = null;
            this.latestFindResults = null;
            this.breadcrumbs.Clear();
            this.PerformSearch();
        }
        #endregion

        #region View/control events

        /// <summary>
        /// Every search resets the document-type filters to show all, including refreshes and
        /// drill-downs. The limit-to-current-tab button keeps its state. With no provider, only the
        /// filter reset and the redraw take place.
        /// </summary>
        private void PerformSearch()
        {
            if (this.findResultsProvider != null)
            {
                this.latestFindResults = ProgressUtil.Do("Searching for " + this.findResultsProvider.SearchText + "...", () => this.findResultsProvider.GetFindResults());

                if (this.latestFindResults == null)
                {
                    // The rest of the control treats latestFindResults as non-null whenever a
                    // provider is set, so a provider returning null fails here.
                    throw new InvalidOperationException();
                }

                // The filter checks recorded here are those from before the reset below. They are
                // overwritten when this provider's state is stored again on leaving it.
                this.StoreState();
            }

            this.SetAllFilters(false);
        }

        private void FilterResults(object sender, EventArgs e)
        {
            this.UpdateControl();
        }

        private void UpdateControl()
        {
            if (this.findResultsProvider == null)
            {
                this.lblCaption.Text = "";
                this.grdFindResults.Rows.Clear();
                this.breadcrumbs.Clear();
                this.UpdateBreadcrumbs();
                return;
            }

            // Both filters work on copies made by FindAll. The cached result list is left
            // unchanged, so later filter changes start from the full set.
            var findResults = this.latestFindResults.Results;
            var filteredFindResults = findResults;

            if (!this.ShowAllDocumentTypes())
            {
                // Only applied when at least one type is checked. Results whose type has no menu
                // item still pass, see ShowFindResult.
                filteredFindResults = findResults.FindAll(this.ShowFindResult);
            }

            if (this.btnLimitToCurrentTab.Checked)
            {
                var activeEditor = ModelerGui.Instance.GetActiveDocument();
                // The document is compared by reference with the active document, so only results
                // from the open editor remain.
                filteredFindResults = filteredFindResults.FindAll(x => x.Document == activeEditor);
            }

            // The caption counts all results and adds the shown count only when filters removed
            // some. For example, 12 found and 5 passing gives "Found 12 <search text> (5 shown)".
            var caption = string.Format("Found {0} {1}", findResults.Count, this.findResultsProvider.SearchText);

            if (filteredFindResults.Count < findResults.Count)
            {
                caption += string.Format(" ({0} shown)", filteredFindResults.Count);
            }

            this.lblCaption.Text = caption;

            var filteredDocumentTypes = this.toolStripItems.Values.Where(i => i.Checked).ToList();

            switch (filteredDocumentTypes.Count)
            {
                case 0:
                    this.btnShow.Text = "Show all";
                    break;
                case 1:
                    this.btnShow.Text = "Show " + filteredDocumentTypes[0].Text;
                    break;
                default:
                    this.btnShow.Text = "Show " + filteredDocumentTypes.Count + " document types";
                    break;
            }

            this.UpdateRowsAndColumns(filteredFindResults);
            this.UpdateBreadcrumbs();
        }

        private bool ShowAllDocumentTypes()
        {
            return this.toolStripItems.Values.All(i => !i.Checked);
        }

        /// <summary>
        /// Layout is suspended while columns and rows are rebuilt, then resumed with a single
        /// layout pass.
        /// </summary>
        private void UpdateRowsAndColumns(IList<FindResult> filteredFindResults)
        {
            this.grdFindResults.SuspendLayout();
            this.UpdateColumns();
            this.UpdateRows(filteredFindResults);
            this.grdFindResults.ResumeLayout(true);
        }

        private void UpdateColumns()
        {
            ReadOnlyList<string> columns = this.latestFindResults.Columns;

            // Remove excess columns
            while (this.additionalColumns.Count > columns.Count)
            {
                // Columns are removed from the end, so the surviving extra columns keep their
                // indexes 4 + i.
                var col = this.additionalColumns.Last();
                this.grdFindResults.Columns.Remove(col);
                this.additionalColumns.Remove(col);
            }

            // Add additional columns
            while (this.additionalColumns.Count < columns.Count)
            {
                var col = new DataGridViewTextBoxColumn();

                // New columns are inserted just before the last column, colFindUsages, which stays
                // last. With the five designer columns, the first insert lands at index 4 and
                // pushes find-usages to 5, and the next insert lands at index 5.
                this.grdFindResults.Columns.Insert(this.grdFindResults.ColumnCount - 1, col);
                this.additionalColumns.Add(col);
            }

            // Update additional columns
            for (int i = 0; i < columns.Count; i++)
            {
                if (this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].AutoSizeMode !=  DataGridViewAutoSizeColumnMode.Fill)
                {
                    this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                if (this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].HeaderText != columns[i])
                {
                    this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].HeaderText = columns[i];
                }

                if (this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].FillWeight !=  20)
                {
                    this.grdFindResults.Columns[ADDITIONAL_COLUMNS_OFFSET + i].FillWeight = 20;
                }
            }

            // The find-usages column is shown only when the provider supports drill-down.
            this.colFindUsages.Visible = (this.findResultsProvider is IFindResultsRecursivelyProvider);
        }

        protected override void ActiveEditorChanged(ITabbedEditor activeEditor)
        {
            // When limiting to the current tab, update the results when the active tab changes
            if (this.btnLimitToCurrentTab.Checked)
            {
                this.UpdateControl();
            }
        }

        /// <summary>
        /// Rows are created empty by setting RowCount and then filled in place. Each row gets its
        /// own context menu, which offers "Open" and, when a drill-down provider exists for that
        /// result, "Find". The number column is 1-based.
        /// </summary>
        private void UpdateRows(IList<FindResult> filteredFindResults)
        {
            this.grdFindResults.Rows.Clear();
            this.grdFindResults.RowCount = filteredFindResults.Count;

            for (int i = 0; i < filteredFindResults.Count; i++)
            {
                FindResult findResult = filteredFindResults[i];

                DataGridViewRow row = this.grdFindResults.Rows[i];

                var module = findResult.Document.GetModule();
                string moduleName = module != null ? module.Name : "";

                row.Cells[this.colIcon.Name].Value = this.iconManager.GetLegacyIcon(findResult.Document, IconSize.Size16x16) ?? DOCUMENT_ICON;
                row.Cells[this.colNumber.Name].Value = i + 1;
                row.Cells[this.colModule.Name].Value = moduleName;

                string documentName;

                if (findResult.Document is NamedDocument)
                {
                    documentName = ((NamedDocument)findResult.Document).Name;
                }
                else
                {
                    // Documents that are not named show their type description in parentheses
                    // instead of a name.
                    documentName = "(" + Description.Type(findResult.Document, false) + ")";
                }

                row.Cells[this.colDocument.Name].Value = documentName;

                // ColumnValues is read by the same index as the column headers, so each result
                // needs at least as many values as there are columns.
                for (int j = 0; j < this.latestFindResults.Columns.Count; j++)
                {
                    row.Cells[ADDITIONAL_COLUMNS_OFFSET + j].Value = findResult.ColumnValues[j];
                }

                // The Tag carries the FindResult that OpenRow and RecursiveSearch read back.
                row.Tag = findResult;

                var rowContextMenuStrip = new ContextMenuStrip();

                rowContextMenuStrip.Items.Add(new ToolStripMenuItem("Open " + Description.TypeAndName(findResult.Document, true, true), null, (s, ev) => OpenRow(row)));

                var recursiveProvider = this.findResultsProvider as IFindResultsRecursivelyProvider;

                if (recursiveProvider != null)
                {
                    // Asked once per row when the grid is built, and again in RecursiveSearch when
                    // the user acts on that row.
                    IFindResultsProvider recursiveResultsProvider = recursiveProvider.GetRecursiveProvider(findResult);

                    if (recursiveResultsProvider != null)
                    {
                        string recursiveResultsText = "Find " + recursiveResultsProvider.SearchText;

                        rowContextMenuStrip.Items.Add(new ToolStripMenuItem(recursiveResultsText, null, (s, ev) => this.RecursiveSearch(row)));

                        row.Cells[this.colFindUsages.Name].Value = Modeler.Theming.Icons.Search;
                        row.Cells[this.colFindUsages.Name].ToolTipText = recursiveResultsText;
                    }
                    else
                    {
                        // Rows with no drill-down get a blank icon. Clicking it reaches
                        // RecursiveSearch, which returns when the provider is null.
                        row.Cells[this.colFindUsages.Name].Value = Modeler.Theming.Icons.Blank;
                        row.Cells[this.colFindUsages.Name].ToolTipText = "";
                    }
                }

                row.ContextMenuStrip = rowContextMenuStrip;
            }
        }
        #endregion

        #region Breadcrumb handling

        /// <summary>
        /// Rebuilds the breadcrumb links from scratch. The panel appears only when there are at
        /// least two crumbs, so a single search shows no trail.
        /// </summary>
        private void UpdateBreadcrumbs()
        {
            var showBreadcrumb = this.breadcrumbs.Count > 1;

            this.pnlBreadcrumbs.Visible = showBreadcrumb;
            this.pnlBreadcrumbs.SuspendLayout();

            foreach (Control control in this.pnlBreadcrumbs.Controls)
            {
                control.Dispose();
            }

            this.pnlBreadcrumbs.Controls.Clear();

            var first = true;

            foreach (var breadcrumb in this.breadcrumbs)
            {
                if (!first)
                {
                    var dividerLabel = new Label
                    {
                        AutoSize = true,
                        Text = ">",
                        TextAlign = ContentAlignment.BottomLeft,
                    };

                    // A ">" label separates each crumb from the one before it, so no divider comes
                    // before the first crumb.
                    this.pnlBreadcrumbs.Controls.Add(dividerLabel);
                }
                else
                {
                    first = false;
                }

                // The crumb for the current provider is disabled so it cannot be clicked.
                var isCurrent = ReferenceEquals(breadcrumb.ResultsProvider, this.findResultsProvider);
                var breadcrumbLinkLabel = new LinkLabel
                {
                    AutoSize = true,
                    Enabled = !isCurrent,
                    LinkBehavior = LinkBehavior.NeverUnderline,
                    LinkColor = Theming.ColorScheme.Text.Link,
                    ActiveLinkColor = Theming.ColorScheme.Text.Link,
                    VisitedLinkColor = Theming.ColorScheme.Text.Link,
                    Text = breadcrumb.ResultsProvider.ShortSearchText,
                    TextAlign = ContentAlignment.BottomLeft,
                };

                // Each link captures its own breadcrumb entry, which RestoreState then shows.
                breadcrumbLinkLabel.Click += (s, e) => this.RestoreState(breadcrumb);

                this.pnlBreadcrumbs.Controls.Add(breadcrumbLinkLabel);
            }

            this.pnlBreadcrumbs.ResumeLayout(true);
        }

        /// <summary>
        /// Runs the current provider again and records fresh results in its breadcrumb.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.PerformSearch();
        }

        /// <summary>
        /// Drills into the clicked row's result. Crumbs after the current one are dropped, and the
        /// new provider is appended by PerformSearch. For example, with trail A &gt; B &gt; C and B
        /// current, the index becomes 2, C is removed and the new D gives A &gt; B &gt; D.
        /// </summary>
        private void RecursiveSearch(DataGridViewRow row)
        {
            var provider = this.findResultsProvider as IFindResultsRecursivelyProvider;

            if (provider != null)
            {
                var findResult = (FindResult)row.Tag;
                var recursiveResultsProvider = provider.GetRecursiveProvider(findResult);

                if (recursiveResultsProvider == null)
                {
                    return;
                }

                // The current state is stored first so that returning to this crumb restores its
                // results and filter checks.
                this.StoreState();

                var index = EnumerableUtil.IndexOf(this.breadcrumbs, state => state.ResultsProvider == this.findResultsProvider) + 1;

                while (this.breadcrumbs.Count > index)
                {
                    this.breadcrumbs.RemoveAt(index);
                }

                this.findResultsProvider = recursiveResultsProvider;
                this.PerformSearch();
            }
        }

        /// <summary>
        /// Finds the entry by provider reference, creating and appending one if absent. It then
        /// records the cached results and a copy of every filter item's checked state.
        /// </summary>
        private void StoreState()
        {
            var state = this.breadcrumbs.FirstOrDefault(s => s.ResultsProvider == this.findResultsProvider);

            if (state == null)
            {
                state = new BreadcrumbState { ResultsProvider = this.findResultsProvider };
                this.breadcrumbs.Add(state);
            }

            state.FindResultSet = this.latestFindResults;
            state.FilterState = this.toolStripItems.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Checked);
        }

        /// <summary>
        /// Stores the state being left, then swaps in the chosen crumb's provider, results and
        /// filters. It calls UpdateControl, not PerformSearch, so no new search runs, filters are
        /// not reset and the trail is kept. Filter lookups succeed because every stored state holds
        /// a key for each type in toolStripItems.
        /// </summary>
        private void RestoreState(BreadcrumbState state)
        {
            this.StoreState();
            this.findResultsProvider = state.ResultsProvider;
            this.latestFindResults = state.FindResultSet;

            foreach (var filterState in this.toolStripItems)
            {
                filterState.Value.Checked = state.FilterState[filterState.Key];
            }

            this.UpdateControl();
        }
        #endregion

        #region Other view event handlers

        /// <summary>
        /// A click on the find-usages cell starts a drill-down. Header clicks have a negative row
        /// index and are ignored.
        /// </summary>
        private void grdFindResults_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.grdFindResults.Rows.Count)
            {
                return;
            }

            if (this.grdFindResults.Columns[e.ColumnIndex].Name == this.colFindUsages.Name)
            {
                this.RecursiveSearch(this.grdFindResults.Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// A double-click on the find-usages cell is ignored here, because its single click already
        /// drills down.
        /// </summary>
        private void grdFindResults_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.grdFindResults.Rows.Count)
            {
                return;
            }

            if (this.grdFindResults.Columns[e.ColumnIndex].Name == this.colFindUsages.Name)
            {
                return;
            }

            OpenRow(this.grdFindResults.Rows[e.RowIndex]);
        }

        /// <summary>
        /// A right-click selects the row under the pointer, so the selection matches the row whose
        /// context menu opens.
        /// </summary>
        private void grdFindResults_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.grdFindResults.Rows.Count)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                this.grdFindResults.ClearSelection();
                this.grdFindResults.Rows[e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Shows a hand cursor only over data cells of the find-usages column.
        /// </summary>
        private void grdFindResults_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            var isProperRow = e.RowIndex >= 0 && e.RowIndex < this.grdFindResults.Rows.Count;
            var isRecursiveSearchColumn = this.grdFindResults.Columns[e.ColumnIndex].Name == this.colFindUsages.Name;

            this.grdFindResults.Cursor = (isProperRow && isRecursiveSearchColumn) ? Cursors.Hand : Cursors.Default;
        }

        private void grdFindResults_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (this.grdFindResults.Columns[e.ColumnIndex].Name == this.colFindUsages.Name)
            {
                this.grdFindResults.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Enter opens the result only when exactly one row is selected. Handled stops the grid's
        /// own Enter handling.
        /// </summary>
        private void grdFindResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.grdFindResults.SelectedRows.Count != 1)
            {
                return;
            }

            if (e.KeyData == Keys.Enter)
            {
                OpenRow(this.grdFindResults.SelectedRows[0]);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the result's document and focuses the result's element.
        /// </summary>
        private static void OpenRow(DataGridViewRow row)
        {
            var findResult = (FindResult)row.Tag;
            DocumentUtil.Edit(findResult.Document, new FocusInfo(findResult.Element, true), false);
        }

        /// <summary>
        /// Matches the document's exact runtime type, so subclasses of a registered type find no
        /// item. A type with no item is given to Apply with true as its fallback.
        /// </summary>
        private bool ShowFindResult(FindResult findResult)
        {
            Type documentType = findResult.Document.GetType();

            return
                this.toolStripItems.GetOrDefault(documentType, null)
                    .Apply(t => t.Checked, true);
        }
        #endregion

        #region Menu strip events

        /// <summary>
        /// Setting every item the same way also redraws, because UpdateControl runs afterwards.
        /// </summary>
        private void SetAllFilters(bool value)
        {
            foreach (ToolStripMenuItem item in this.toolStripItems.Values)
            {
                item.Checked = value;
            }

            this.UpdateControl();
        }

        /// <summary>
        /// Moves the selection to the next row and opens it, then brings this panel forward. A
        /// locked control forwards the call to the second control.
        /// </summary>
        public void NextFindResult()
        {
            if (this.Locked)
            {
                ModelerGui.Instance.MainForm.FindResults2Control.NextFindResult();
                return;
            }

            this.grdFindResults.SelectNextRow();

            if (this.grdFindResults.SelectedRows.Count > 0)
            {
                OpenRow(this.grdFindResults.SelectedRows[0]);
            }

            this.DockControlContainer.ActivateDock(this);
        }

        /// <summary>
        /// Mirrors NextFindResult in the other direction, with the same forwarding when locked.
        /// </summary>
        public void PreviousFindResult()
        {
            if (this.Locked)
            {
                ModelerGui.Instance.MainForm.FindResults2Control.PreviousFindResult();
                return;
            }

            this.grdFindResults.SelectPreviousRow();

            if (this.grdFindResults.SelectedRows.Count > 0)
            {
                OpenRow(this.grdFindResults.SelectedRows[0]);
            }

            this.DockControlContainer.ActivateDock(this);
        }

        /// <summary>
        /// "All" unchecks every type filter, which ShowAllDocumentTypes reads as showing
        /// everything.
        /// </summary>
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetAllFilters(false);
        }

        /// <summary>
        /// The button toggles on click, so the grid is redrawn with or without the current-tab
        /// limit.
        /// </summary>
        private void btnLimitToCurrentTab_Click(object sender, EventArgs e)
        {
            this.UpdateControl();
        }
        #endregion
        
        #region Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private DataGridView grdFindResults;
        private Utility.ToolStripEx toolStrip;
        /// <summary>
        /// Hidden by default. UpdateBreadcrumbs shows it only when the trail has two or more
        /// entries.
        /// </summary>
        private FlowLayoutPanel pnlBreadcrumbs;
        private ToolStripLabel lblCaption;
        private ToolStripDropDownButton btnShow;
        private ToolStripMenuItem allToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridViewImageColumn colIcon;
        private DataGridViewTextBoxColumn colNumber;
        private DataGridViewTextBoxColumn colModule;
        private DataGridViewTextBoxColumn colDocument;
        /// <summary>
        /// Always the last grid column. UpdateColumns inserts the extra columns before it.
        /// </summary>
        private DataGridViewImageColumn colFindUsages;
        private ToolStripButton btnLockResults;
        private ToolStripSeparator sepLockResults;
        private ToolStripButton btnRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnLimitToCurrentTab;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdFindResults = new System.Windows.Forms.DataGridView();
            this.colIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDocument = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFindUsages = new System.Windows.Forms.DataGridViewImageColumn();
            this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
            this.pnlBreadcrumbs = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCaption = new System.Windows.Forms.ToolStripLabel();
            this.btnShow = new System.Windows.Forms.ToolStripDropDownButton();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.sepLockResults = new System.Windows.Forms.ToolStripSeparator();
            this.btnLockResults = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLimitToCurrentTab = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdFindResults)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdFindResults
            // 
            this.grdFindResults.AllowUserToAddRows = false;
            this.grdFindResults.AllowUserToDeleteRows = false;
            this.grdFindResults.AllowUserToResizeRows = false;
            this.grdFindResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdFindResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdFindResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIcon,
            this.colNumber,
            this.colModule,
            this.colDocument,
            this.colFindUsages});
            this.grdFindResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFindResults.Location = new System.Drawing.Point(0, 29);
            this.grdFindResults.Name = "grdFindResults";
            this.grdFindResults.ReadOnly = true;
            this.grdFindResults.RowHeadersVisible = false;
            this.grdFindResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdFindResults.Size = new System.Drawing.Size(684, 176);
            this.grdFindResults.TabIndex = 1;
            this.grdFindResults.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdFindResults_CellContentClick);
            this.grdFindResults.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdFindResults_CellDoubleClick);
            this.grdFindResults.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdFindResults_CellMouseDown);
            this.grdFindResults.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdFindResults_CellMouseEnter);
            this.grdFindResults.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdFindResults_CellMouseLeave);
            this.grdFindResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdFindResults_KeyDown);
            // 
            // colIcon
            // 
            this.colIcon.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colIcon.HeaderText = "";
            this.colIcon.Name = "colIcon";
            this.colIcon.ReadOnly = true;
            this.colIcon.Width = 20;
            // 
            // colNumber
            // 
            this.colNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colNumber.DefaultCellStyle = dataGridViewCellStyle2;
            this.colNumber.HeaderText = "";
            this.colNumber.Name = "colNumber";
            this.colNumber.ReadOnly = true;
            this.colNumber.Width = 28;
            // 
            // colModule
            // 
            this.colModule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colModule.FillWeight = 20F;
            this.colModule.HeaderText = "Module";
            this.colModule.Name = "colModule";
            this.colModule.ReadOnly = true;
            // 
            // colDocument
            // 
            this.colDocument.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDocument.FillWeight = 20F;
            this.colDocument.HeaderText = "Document";
            this.colDocument.Name = "colDocument";
            this.colDocument.ReadOnly = true;
            // 
            // colFindUsages
            // 
            this.colFindUsages.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFindUsages.HeaderText = "";
            this.colFindUsages.Name = "colFindUsages";
            this.colFindUsages.ReadOnly = true;
            this.colFindUsages.Visible = false;
            this.colFindUsages.Width = 20;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCaption,
            this.btnShow,
            this.sepLockResults,
            this.btnLockResults,
            this.btnRefresh,
            this.toolStripSeparator2,
            this.btnLimitToCurrentTab});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(684, 29);
            this.toolStrip.TabIndex = 0;
            // 
            // pnlBreadcrumbs
            // 
            this.pnlBreadcrumbs.AutoSize = true;
            this.pnlBreadcrumbs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBreadcrumbs.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.pnlBreadcrumbs.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBreadcrumbs.Name = "pnlBreadcrumbs";
            this.pnlBreadcrumbs.Visible = false;
            // 
            // lblCaption
            // 
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(62, 24);
            this.lblCaption.Text = "lblCaption";
            // 
            // btnShow
            // 
            this.btnShow.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnShow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.toolStripSeparator1});
            this.btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(49, 24);
            this.btnShow.Text = "Show";
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(88, 22);
            this.allToolStripMenuItem.Text = "All";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(85, 6);
            // 
            // sepLockResults
            // 
            this.sepLockResults.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sepLockResults.Name = "sepLockResults";
            this.sepLockResults.Size = new System.Drawing.Size(6, 27);
            // 
            // btnLockResults
            // 
            this.btnLockResults.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnLockResults.CheckOnClick = true;
            this.btnLockResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLockResults.Name = "btnLockResults";
            this.btnLockResults.Size = new System.Drawing.Size(93, 24);
            this.btnLockResults.Text = "Lock results";
            this.btnLockResults.ToolTipText = "Lock the results in this window. Future find operations will go to the second find" +
    " results window.";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // btnLimitToCurrentTab
            // 
            this.btnLimitToCurrentTab.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnLimitToCurrentTab.CheckOnClick = true;
            this.btnLimitToCurrentTab.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLimitToCurrentTab.Name = "btnLimitToCurrentTab";
            this.btnLimitToCurrentTab.Size = new System.Drawing.Size(133, 24);
            this.btnLimitToCurrentTab.Text = "Limit to current tab";
            this.btnLimitToCurrentTab.Click += new System.EventHandler(this.btnLimitToCurrentTab_Click);
            // 
            // FindResultsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdFindResults);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.pnlBreadcrumbs);
            this.Name = "FindResultsControl";
            this.Size = new System.Drawing.Size(684, 205);
            ((System.ComponentModel.ISupportInitialize)(this.grdFindResults)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
