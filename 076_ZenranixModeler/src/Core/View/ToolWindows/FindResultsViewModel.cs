/*
 * Backs a find-results tool window. It runs a search provider's query under a progress indicator
 * and keeps the unfiltered result set. It then builds numbered row view models from that set,
 * applying the checked document-type toggles and, if enabled, a filter to the active document.
 * Changing provider through ShowNewResults or a row's recursive search goes through Search, which
 * resets the type filter and rebuilds rows. Filter changes rebuild rows from the stored set
 * without querying again. Each rebuild records provider, result set and filter state in the
 * breadcrumbs, so a crumb can restore an earlier search exactly. Closing a project clears
 * everything, and the shown rows can be exported to CSV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grid;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Breadcrumbs;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Metadata.WorkingCopy;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CsvExport;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class FindResultsViewModel : ToolWindowContentViewModelBase
    {
        private readonly IDocumentManager documentManager;
        private readonly IDocumentTypeRegistry documentTypeRegistry;
        private readonly IDocumentViewManager documentViewManager;
        private readonly Zenranix.Modeler.Common.IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IGridCsvExporter gridCsvExporter;
        /// <summary>
        /// Rows currently shown, after filtering; the Results setter replaces the contents of this
        /// same list rather than the list itself.
        /// </summary>
        private readonly List<FindResultViewModel> results = new List<FindResultViewModel>();
        /// <summary>
        /// Each toggle is paired with the document type it filters on; ApplyTypeFilter, the menu
        /// label and breadcrumb snapshots all read the toggles' Checked flags from here.
        /// </summary>
        private readonly List<(ToggleMenuItemModel menuItem, Type type)> typeMenuItems = new List<(ToggleMenuItemModel menuItem, Type type)>();
        private readonly IDialogs dialogs;
        private IFindResultsProvider resultsProvider;
        /// <summary>
        /// Unfiltered result set from the last search or restored breadcrumb; every filter change
        /// re-derives the rows from it.
        /// </summary>
        private FindResultSet latestFindResults;
        private bool locked;
        private bool findUsagesVisible;
        private bool limitToCurrentTab;
        private LocalizableString shortSearchText;
        private LocalizableString typeMenuLabel = "Show all";

        /// <summary>
        /// Document captured by the last current-tab filtering, compared in ActiveDocumentChanged
        /// to decide whether a rebuild is needed.
        /// </summary>
        private IDocumentBase activeDocumentFilter;
        private ReadOnlyList<AdditionalColumn> additionalColumns = ReadOnlyList<AdditionalColumn>.Empty();
        
        public FindResultsViewModel(bool canBeLocked, 
                                    IDocumentManager documentManager, 
                                    IDocumentTypeRegistry documentTypeRegistry,
                                    IDocumentViewManager documentViewManager,
                                    IIconManager iconManager,
                                    IModelerSettingsManager modelerSettingsManager,
                                    IProjectManager projectManager, 
                                    IGridCsvExporter gridCsvExporter,
                                    IDialogs dialogs)
        {
            CanBeLocked = canBeLocked;
            // Each breadcrumb's command restores its stored state, and is disabled while that
            // state's provider is already the current one.
            Breadcrumbs = new BreadcrumbsViewModel(state => new RelayCommand(() => RestoreState(state), () => state.ResultsProvider != ResultsProvider));

            ExportCsvCommand = new RelayCommandAsync(_ => PerformCsvExportAsync());

            this.documentManager = documentManager;
            this.documentTypeRegistry = documentTypeRegistry;
            this.documentViewManager = documentViewManager;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.gridCsvExporter = gridCsvExporter;
            this.dialogs = dialogs;
            
            projectManager.ProjectClosed += (_, _) => Clear();
            
            // The type toggles are built once here and sorted by their text; this is the only
            // place the list is filled.
            typeMenuItems.AddRange(CollectTypeMenuItems().OrderBy(i => i.Item1.Text));
            
            // Needed only for the current-tab filter, which must follow the user as they switch
            // documents.
            documentManager.ActiveDocumentChanged += ActiveDocumentChanged;
        }

        public void Search()
        {
            // With no provider there is nothing to query, so only the filter is reset and whatever
            // latestFindResults holds is shown again.
            if (ResultsProvider == null)
            {
                ShowAllDocumentTypes();
                return;
            }

            // The result is assigned inside the lambda, so latestFindResults is replaced only by
            // what the provider returns.
            ProgressUtil.Do(Localizations.I18n("Searching for {0}…", ResultsProvider.SearchText), () => 
                latestFindResults = ResultsProvider.GetFindResults());

            // Resetting the type filter ends in UpdateResults, which rebuilds the rows and stores
            // the breadcrumb state for this search.
            ShowAllDocumentTypes();

            if (latestFindResults == null)
                throw new InvalidOperationException();
        }

        /// <summary>
        /// The view model does not move the selection itself; NextResult and PreviousResult only
        /// raise these for listeners.
        /// </summary>
        public event Action NextResultRequested;
        public event Action PreviousResultRequested;
        
        public void NextResult() => NextResultRequested?.Invoke();
        public void PreviousResult() => PreviousResultRequested?.Invoke();
        
        public ICommand ExportCsvCommand { get; }
        
        public bool LimitToCurrentTab
        {
            get => limitToCurrentTab;
            set
            {
                // Rows are rebuilt from the stored result set only when SetField reports a change,
                // so no new search is run.
                if (SetField(ref limitToCurrentTab, value))
                    UpdateResults();
            }
        }

        public bool CanBeLocked { get; private set; }

        public bool Locked
        {
            get => locked;
            set => SetField(ref locked, value);
        }
        
        public IEnumerable<MenuItemModel> TypeMenuItems
        {
            get
            {
                // The All item and separator are created anew on each enumeration, while the
                // toggles are the shared instances from typeMenuItems, so their checked state
                // persists.
                yield return new ActionMenuItemModel("All", ShowAllDocumentTypes, isDefault: true);

                yield return new SeparatorMenuItemModel();

                foreach (var menuItem in typeMenuItems.Select(v => v.menuItem))
                    yield return menuItem;
            }
        }

        internal BreadcrumbsViewModel Breadcrumbs { get; }

        public bool FindUsagesVisible
        {
            get => findUsagesVisible;
            private set => SetField(ref findUsagesVisible, value);
        }

        internal IEnumerable<FindResultViewModel> Results
        {
            get => results;
            private set
            {
                results.Clear();
                results.AddRange(value);

                // FoundResults is raised too, because its filtered count comes from results.Count.
                OnPropertyChanged(nameof(Results));
                OnPropertyChanged(nameof(FoundResults));
            }
        }

        /// <summary>
        /// The first count is the unfiltered total and the last the filtered one; 40 results with
        /// 12 passing the filters gives (true, 40, text, 12).
        /// </summary>
        public (bool isResultSet, int resultCount, LocalizableString? searchText, int totalResults) FoundResults =>
            (latestFindResults != null, latestFindResults?.Results.Count ?? 0, ResultsProvider?.SearchText, results.Count);

        public LocalizableString ShortSearchText
        {
            get => shortSearchText;
            private set => SetField(ref shortSearchText, value);
        }

        public void ShowNewResults(IFindResultsProvider provider)
        {
            // If the user decides to make a new search we clear the tab,
            // assuming the breadcrumbs refer to results from the same search 
            // That's why we don't clear the breadcrumbs inside the Clear() method,
            // because the user can keep the tab but choose a new search term
            
            Breadcrumbs.Clear();
            UpdateResults(provider);
        }

        /// <summary>
        /// Passed to each row as its recursive-search callback. The current state is saved first so
        /// the crumb being left keeps its filters. Later crumbs are then removed relative to the
        /// current provider before the new search runs.
        /// </summary>
        private void SearchRecursively(IFindResultsProvider provider)
        {
            StoreState();
            Breadcrumbs.RemoveAfter(ResultsProvider);
            UpdateResults(provider);
        }

        private IFindResultsProvider ResultsProvider
        {
            get => resultsProvider;
            set
            {
                // ShortSearchText and FindUsagesVisible are kept in step with the provider; null
                // yields empty text and hides find usages.
                resultsProvider = value;
                ShortSearchText = value?.ShortSearchText ?? LocalizableString.Empty;
                FindUsagesVisible = value is IFindResultsRecursivelyProvider;
            }
        }

        private void UpdateResults(IFindResultsProvider provider)
        {
            ResultsProvider = provider;
            Search();
        }

        private void UpdateResults()
        {
            // Columns are taken from the result set before the early return, so a missing set
            // shows no extra columns.
            AdditionalColumns = latestFindResults == null 
                ? ReadOnlyList<AdditionalColumn>.Empty() 
                : latestFindResults.Columns;
            
            if (latestFindResults == null) 
                return;

            var recursiveProvider = ResultsProvider as IFindResultsRecursivelyProvider;
            // The index is captured by the lambda and incremented as the Results setter enumerates
            // once through AddRange. Three rows passing the filters are therefore numbered 1, 2, 3
            // in filtered order.
            int index = 1;
            Results = ApplyCurrentTabFilter(ApplyTypeFilter(latestFindResults.Results))
                    .Select(v => new FindResultViewModel(index++, v, SearchRecursively, recursiveProvider, iconManager, documentViewManager, documentManager, dialogs));
            // Saved after every rebuild so the current breadcrumb always matches the filters in
            // effect.
            StoreState();
        }

        IEnumerable<FindResult> ApplyTypeFilter(IEnumerable<FindResult> resultsToFilter)
        {
            var showTheseTypes = typeMenuItems.Where(t => t.menuItem.Checked).Select(t => t.type).ToList();
            
            // No checked toggles means no type filter, which is why ShowAllDocumentTypes just
            // unchecks everything.
            if (!showTheseTypes.Any())
                return resultsToFilter;

            // Matching is on the exact runtime type, so subclasses of a checked type are excluded,
            // as are results without a document.
            return resultsToFilter.Where(r => r.Document != null && showTheseTypes.Contains(r.Document.GetType()));
        }

        IEnumerable<FindResult> ApplyCurrentTabFilter(IEnumerable<FindResult> resultsToFilter)
        {
            if (LimitToCurrentTab)
            {
                // The active document is compared by reference, since == on an interface type
                // cannot be overloaded.
                activeDocumentFilter= documentManager.GetActiveDocument();
                return resultsToFilter.Where(x => x.Document == activeDocumentFilter);
            }
            
            activeDocumentFilter = null;
            return resultsToFilter;
        }

        private void ActiveDocumentChanged(IDocumentBase document)
        {
            // A rebuild happens only when filtering by tab and the newly active document differs
            // from the one the rows were filtered on.
            if (LimitToCurrentTab && document != activeDocumentFilter)
                UpdateResults();
        }
        
        /// <summary>
        /// Toggles come from three sources: domain models, project document types that have user
        /// interface texts, and named document types whose view exists and is visible (pluralized
        /// names).
        /// </summary>
        private IEnumerable<(ToggleMenuItemModel menuItem, Type type)> CollectTypeMenuItems()
        {
            yield return CreateTypeMenuItemFor(Localizations.NotI18n("Domain models"), typeof(DomainModel));

            foreach (IProjectDocumentType type in documentTypeRegistry.ProjectDocumentTypes.Where(t => t.HasUserInterfaceTexts))
                yield return CreateTypeMenuItemFor(type.Name, type.Type);

            IEnumerable<INamedDocumentTypeView> namedDocumentTypes = documentTypeRegistry
                .NamedDocumentTypes
                .Select(t => documentViewManager.GetView(t.Type))
                .Where(view => view?.Visible ?? false);

            foreach (INamedDocumentTypeView type in namedDocumentTypes)
                yield return CreateTypeMenuItemFor(Localizations.NotI18n(StringUtil.Pluralize(type.Name.OriginalValue)), type.Type);
        }

        public LocalizableString TypeMenuLabel
        {
            get => typeMenuLabel;
            private set => SetField(ref typeMenuLabel, value);
        }

        public ReadOnlyList<AdditionalColumn> AdditionalColumns
        {
            get => additionalColumns;
            private set => SetField(ref additionalColumns, value, ColumnsEqual);
        }

        internal FindResultViewModel SelectedResult { get; set; }

        /// <summary>
        /// Pairwise Equals lets a new list with the same columns count as unchanged, so no property
        /// change is raised.
        /// </summary>
        static bool ColumnsEqual(ReadOnlyList<AdditionalColumn> one, ReadOnlyList<AdditionalColumn> other) =>
            one.Count == other.Count && one.Zip(other, (a, b) => a.Equals(b)).All(b => b);

        void UpdateTypeMenuLabel()
        {
            var selectedTypes = typeMenuItems.Where(t => t.menuItem.Checked).Select(t => t.menuItem.Text).ToList();
            // None checked gives "Show all", one gives "Show" plus its name, and three checked
            // gives "Show 3 document types".
            TypeMenuLabel = selectedTypes.Count > 0
                ? selectedTypes.Count == 1 
                    ? Localizations.I18n("Show {0}", selectedTypes[0])
                    : Localizations.I18nPlural("Show {0} document type", "Show {0} document types", selectedTypes.Count, selectedTypes.Count)
                : (LocalizableString) "Show all";
        }

        void ShowAllDocumentTypes()
        {
            typeMenuItems.ForEach(t => t.menuItem.Checked = false);
            // Raised so the menu re-enumerates and shows the cleared checks.
            OnPropertyChanged(nameof(TypeMenuItems));
            OnDocumentTypesUpdated();
        }

        void OnDocumentTypesUpdated()
        {
            UpdateTypeMenuLabel();
            UpdateResults();
        }

        void StoreState()
        {
            // Snapshot of every type's checked flag, keyed by type, for RestoreState to reapply.
            var currentTypeFilter = typeMenuItems.ToDictionary(t => t.type, t => t.menuItem.Checked);
            Breadcrumbs.StoreState(ResultsProvider, latestFindResults, currentTypeFilter);
        }

        void RestoreState(BreadcrumbState state)
        {
            // The state being left is stored first, so returning to it later restores its filters.
            StoreState();

            ResultsProvider = state.ResultsProvider;
            // The stored result set is reused and no search is run again.
            latestFindResults = state.FindResultSet;

            // Every toggle is set from the snapshot, looked up by its type, before the rows are
            // rebuilt.
            typeMenuItems.ForEach(t => t.menuItem.Checked = state.FilterState[t.type]);
            OnPropertyChanged(nameof(TypeMenuItems));
            OnDocumentTypesUpdated();
        }

        private void Clear()
        {
            ResultsProvider = null;
            latestFindResults = null;

            // The breadcrumbs refer to results found through searches that happened
            // on this tab, so we clear those breadcrumbs. If the model displayed in this 
            // tab has switched, none of the breadcrumbs should exist anymore in this tab
            Breadcrumbs.Clear();
            Results = Enumerable.Empty<FindResultViewModel>();
        }

        /// <summary>
        /// Exports the filtered rows as shown. The Index, ModuleName and DocumentName columns come
        /// first, then one column per additional column.
        /// </summary>
        private Task PerformCsvExportAsync()
        {
            var dataTable = new CsvExportTable<string>();

            var indexCollection = Results.Select(t => t.Index.ToString()).ToList();
            dataTable.AddColumn("Index", indexCollection);

            var modulesCollection = Results.Select(t => t.ModuleName).ToList();
            dataTable.AddColumn("ModuleName", modulesCollection);

            var documentsCollection = Results.Select(t => t.DocumentName).ToList();
            dataTable.AddColumn("DocumentName", documentsCollection);

            // Each column index yields that column's values across all rows, and Zip pairs it with
            // the matching header by position.
            Enumerable.Range(0, AdditionalColumns.Count)
                .Select(index => Results.Select(findResultViewModel => findResultViewModel.ColumnValue(index)))
                .Zip(AdditionalColumns.Select(c => c.header),
                    (columnValue, columnName) => new
                    {
                        columnValue,
                        columnName,
                    })
                .ForEach(columnNameValuePair =>
                {
                    dataTable.AddColumn((string)columnNameValuePair.columnName, columnNameValuePair.columnValue.ToList());
                });

            // The name is the short search text, when present, followed by the exporter's
            // current-time string.
            string exportFilename = (ShortSearchText.IsEmpty ? "Find results" : $"Find results for {ShortSearchText}") + ' ' + gridCsvExporter.GetCurrentTime();
            return gridCsvExporter.ExportTableAsync(dataTable, exportFilename);
        }

        /// <summary>
        /// Any change to a toggle's check refreshes both the menu label and the rows; the icon is
        /// looked up by the document type.
        /// </summary>
        private (ToggleMenuItemModel, Type) CreateTypeMenuItemFor(LocalizableString text, Type type) =>
            (new ToggleMenuItemModel(text, _ => OnDocumentTypesUpdated(), iconManager.GetIcon(type)), type);
    }
}
