/*
 * Holds the results of a find operation for a tool window and narrows them by document type and,
 * if the user asks, to the active document. A new search starts through ShowNewResults or through
 * a recursive search from a result row. Either path sets the provider, runs it under a progress
 * indicator, resets the type filters and rebuilds Results. Every rebuild goes through
 * UpdateResults, which applies the type filter and then the current-tab filter, and records the
 * provider, result set and filter state in Breadcrumbs. Restoring a breadcrumb reuses its stored
 * result set instead of searching again, and closing the project clears everything.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;
using Eto.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class FindResultsViewModel : ToolWindowContentViewModelBase
    {
        #region Fields
        private readonly IDocumentManager documentManager;
        private readonly IDocumentTypeRegistry documentTypeRegistry;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        /// <summary>
        /// Filtered rows shown to the user; FoundResults reports their count as matchCount.
        /// </summary>
        private readonly List<FindResultViewModel> results = new List<FindResultViewModel>();
        /// <summary>
        /// Each toggle item is paired with the exact document type it filters on; the list is
        /// filled once in the constructor, sorted by menu text.
        /// </summary>
        private readonly List<(ToggleMenuItemModel menuItem, Type documentType)> typeMenuItems = new List<(ToggleMenuItemModel, Type)>();

        private IFindResultsProvider resultsProvider;
        /// <summary>
        /// Unfiltered result set from the last search or restored breadcrumb, and the starting
        /// point of every refilter; null before any search and after Clear.
        /// </summary>
        private FindResultSet latestFindResults;

        private bool locked = false;
        private string typeMenuLabel = "Show all";
        private ReadOnlyList<string> additionalColumns = ReadOnlyList<string>.Empty();
        private bool findUsagesVisible = false;
        private string shortSearchText;
        /// <summary>
        /// Active document the current-tab filter last used, or null when that filter is off; lets
        /// ActiveDocumentChanged skip refilters for the same document.
        /// </summary>
        private IDocumentBase activeDocumentFilter;
        #endregion

        #region Constructor and ResultsProvider
        public FindResultsViewModel(bool canBeLocked, IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry, IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager)
        {
            CanBeLocked = canBeLocked;
            // Each breadcrumb becomes a command that restores its state, enabled only while that
            // breadcrumb's provider is not the one currently shown (reference comparison).
            Breadcrumbs = new BreadcrumbsViewModel(state => new RelayCommand(
                execute: () => RestoreState(state),
                canExecute: () => !ReferenceEquals(state.ResultsProvider, ResultsProvider)));
            this.documentManager = documentManager;
            this.documentTypeRegistry = documentTypeRegistry;
            this.documentViewManager = documentViewManager;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            projectManager.ProjectClosed += (_, __) => Clear();

            // Sorting by text merges the domain model, project and named document entries into one
            // alphabetical list.
            typeMenuItems.AddRange(CollectTypeMenuItems().OrderBy(i => i.menuItem.Text));
            documentManager.ActiveDocumentChanged += ActiveDocumentChanged;
        }
        
        /// <summary>
        /// With no provider this only resets the type filters, which refilters whatever result set
        /// is already held.
        /// </summary>
        public void Search()
        {
            if (ResultsProvider == null)
                ShowAllDocumentTypes();
            else
            {
                ProgressUtil.Do(
                    $"Searching for {ResultsProvider.SearchText}...",
                    () =>
                    {
                        latestFindResults = ResultsProvider.GetFindResults();
                        // Each new search unchecks all type toggles, so filters chosen for earlier
                        // results never carry over.
                        ShowAllDocumentTypes();
                    });

                // A null result set here, as when the provider returned null, ends in an
                // exception.
                if (latestFindResults == null)
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Only raises the event; moving through the results is left to subscribers.
        /// </summary>
        public void NextResult()
        {
            NextResultRequested?.Invoke();
        }

        public void PreviousResult()
        {
            PreviousResultRequested?.Invoke();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Stored in the shared modeler settings. Only a real change raises the notification, and
        /// it refilters the held results without running the provider again.
        /// </summary>
        public bool LimitToCurrentTab
        {
            get => modelerSettingsManager.Settings.LimitToCurrentTab;

            set
            {
                if (modelerSettingsManager.Settings.LimitToCurrentTab != value)
                {
                    modelerSettingsManager.Settings.LimitToCurrentTab = value;
                    OnPropertyChanged(nameof(LimitToCurrentTab));
                    UpdateResults();
                }
            }
        }

        public bool CanBeLocked { get; private set; }
        
        public bool Locked
        {
            get => locked;
            set => SetField(ref locked, value);
        }
        
        /// <summary>
        /// Built anew on each enumeration: a fresh "All" action and separator, followed by the same
        /// toggle item instances in sorted order.
        /// </summary>
        public IEnumerable<MenuItemModel> TypeMenuItems
        {
            get
            {
                yield return new ActionMenuItemModel("All", ShowAllDocumentTypes);
                yield return new SeparatorMenuItemModel();

                foreach (var type in typeMenuItems.Select(v => v.menuItem))
                {
                    yield return type;
                }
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
                OnPropertyChanged(nameof(Results));
                OnPropertyChanged(nameof(FoundResults));
            }
        }

        /// <summary>
        /// rawResultCount counts the unfiltered set and matchCount the rows left after filtering;
        /// e.g. 40 hits of which 5 are in the active tab give (true, 40, text, 5).
        /// </summary>
        public (bool hasResults, int rawResultCount, string searchedForText, int matchCount) FoundResults =>
            (hasResults: latestFindResults != null, latestFindResults?.Results.Count ?? 0, ResultsProvider?.SearchText,
                results.Count);

        public string ShortSearchText
        {
            get => shortSearchText;
            private set => SetField(ref shortSearchText, value);
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Starts a fresh history by clearing the breadcrumbs before searching with the new
        /// provider.
        /// </summary>
        public void ShowNewResults(IFindResultsProvider provider)
        {
            Breadcrumbs.Clear();
            UpdateResults(provider);
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Callback handed to each result row. It saves the current state, drops breadcrumbs after
        /// the current provider so the new search becomes the next step, and then searches.
        /// </summary>
        private void SearchRecursively(IFindResultsProvider provider)
        {
            StoreState();
            Breadcrumbs.RemoveAfter(ResultsProvider);
            UpdateResults(provider);
        }

        /// <summary>
        /// Setting the provider also refreshes ShortSearchText, and shows the find-usages option
        /// only for providers that can search recursively.
        /// </summary>
        private IFindResultsProvider ResultsProvider
        {
            get => resultsProvider;
            set
            {
                resultsProvider = value;
                ShortSearchText = value?.ShortSearchText;
                FindUsagesVisible = value is IFindResultsRecursivelyProvider;
            }
        }

        private void UpdateResults(IFindResultsProvider provider)
        {
            ResultsProvider = provider;
            Search();
        }
        
        /// <summary>
        /// Rebuilds Results from latestFindResults without running the provider again. Columns are
        /// updated first so they empty out when there is no set; in that case the rows already
        /// shown are left as they are.
        /// </summary>
        private void UpdateResults()
        {
            AdditionalColumns = latestFindResults == null
                ? ReadOnlyList<string>.Empty()
                : latestFindResults.Columns;

            if (latestFindResults == null)
                return;

            var recursiveProvider = ResultsProvider as IFindResultsRecursivelyProvider;

            // Ids are numbered from 1 in display order. The Results setter enumerates the query
            // once, so three filtered results get ids 1, 2 and 3.
            int id = 1;
            Results = ApplyCurrentTabFilter(ApplyTypeFilter(latestFindResults.Results))
                .Select(v => new FindResultViewModel(id++, v, SearchRecursively, recursiveProvider, iconManager, documentViewManager));
            // Keeps the current breadcrumb in step with the latest filter state.
            StoreState();
        }

        /// <summary>
        /// No checked toggle means no type filter. Matching uses the document's exact runtime type,
        /// so a subclass of a checked type is not shown.
        /// </summary>
        private IEnumerable<FindResult> ApplyTypeFilter(IEnumerable<FindResult> results)
        {
            var showTheseTypes = typeMenuItems.Where(t => t.menuItem.Checked).Select(t => t.documentType).ToList();
            if (!showTheseTypes.Any())
                return results;

            return results.Where(r => showTheseTypes.Contains(r.Document.GetType()));
        }

        private IEnumerable<FindResult> ApplyCurrentTabFilter(IEnumerable<FindResult> results)
        {
            // Remembers which document the filter used, so ActiveDocumentChanged can tell whether
            // a refilter is needed.
            if (LimitToCurrentTab)
            {
                activeDocumentFilter = documentManager.GetActiveDocument();
                return results.Where(x => x.Document == activeDocumentFilter);
            }
            activeDocumentFilter = null;
            return results;
        }

        private void ActiveDocumentChanged(IDocumentBase document)
        {
            // Refilters only when the current-tab filter is on and the new document differs from
            // the one last filtered on.
            if (LimitToCurrentTab && document != activeDocumentFilter)
            {
                UpdateResults();
            }
        }

        /// <summary>
        /// Yields the domain model entry first, then project document types that have user
        /// interface texts, then named document types under their pluralized names.
        /// </summary>
        private IEnumerable<(ToggleMenuItemModel menuItem, Type documentType)> CollectTypeMenuItems()
        {
            yield return (CreateTypeMenuItem("Domain models", typeof(DomainModel)));
            foreach (var projectDocumentType in documentTypeRegistry.ProjectDocumentTypes.Where(t => t.HasUserInterfaceTexts))
            {
                yield return (CreateTypeMenuItem(projectDocumentType.Name, projectDocumentType.Type));
            }

            foreach (var namedDocumentType in documentTypeRegistry.NamedDocumentTypes)
            {
                yield return (CreateTypeMenuItem(((string) namedDocumentType.Name).Pluralize(), namedDocumentType.Type));
            }
        }
        
        public string TypeMenuLabel
        {
            get => typeMenuLabel;
            private set => SetField(ref typeMenuLabel, value);
        }
        
        public ReadOnlyList<string> AdditionalColumns
        {
            get => additionalColumns;
            private set => SetField(ref additionalColumns, value, ColumnsEqual);
        }

        internal FindResultViewModel SelectedResult { get; set; }

        /// <summary>
        /// Compares element by element, so assigning a new list with the same column names raises
        /// no change. The count check is needed because Zip stops at the shorter list.
        /// </summary>
        private static bool ColumnsEqual(ReadOnlyList<string> one, ReadOnlyList<string> other)
        {
            if (one.Count != other.Count)
                return false;

            return one.Zip(other, (a, b) => a.Equals(b)).All(b => b);
        }

        private void UpdateTypeMenuLabel()
        {
            var shownTypes = typeMenuItems.Where(t => t.menuItem.Checked).Select(t => (string) t.menuItem.Text).ToList();
            // No checked types gives "Show all" and one gives its menu text, e.g. "Show Domain
            // models". When SingleOrDefaultSafe yields null the label counts the types, e.g. "Show
            // 3 document types".
            var showTypeLabel = !shownTypes.Any() ? "all" : shownTypes.SingleOrDefaultSafe() ?? $"{shownTypes.Count} document types";
            TypeMenuLabel = $"Show {showTypeLabel}";
        }

        /// <summary>
        /// Unchecking every toggle is how "All" is expressed, since ApplyTypeFilter ignores an
        /// empty selection.
        /// </summary>
        private void ShowAllDocumentTypes()
        {
            typeMenuItems.ForEach(t => t.menuItem.Checked = false);
            OnPropertyChanged(nameof(TypeMenuItems));
            OnDocumentTypesUpdated();
        }

        private void OnDocumentTypesUpdated()
        {
            UpdateTypeMenuLabel();
            UpdateResults();
        }

        private void StoreState()
        {
            // Records the toggle state of every document type, which RestoreState later looks up
            // type by type.
            var filterState = typeMenuItems.ToDictionary(t => t.documentType, t => t.menuItem.Checked);
            Breadcrumbs.StoreState(ResultsProvider, latestFindResults, filterState);
        }

        private void RestoreState(BreadcrumbState state)
        {
            // Saves the state being left so its breadcrumb can be returned to; the restored result
            // set is then reused without searching again.
            StoreState();
            ResultsProvider = state.ResultsProvider;
            latestFindResults = state.FindResultSet;
            typeMenuItems.ForEach(t => t.menuItem.Checked = state.FilterState[t.documentType]);
            OnPropertyChanged(nameof(TypeMenuItems));
            OnDocumentTypesUpdated();
        }
        
        /// <summary>
        /// Runs when the project closes, dropping the provider, the result set, the breadcrumbs and
        /// the shown rows.
        /// </summary>
        private void Clear()
        {
            ResultsProvider = null;
            latestFindResults = null;
            Breadcrumbs.Clear();
            Results = Enumerable.Empty<FindResultViewModel>();
        }

        private (ToggleMenuItemModel menuItem, Type type) CreateTypeMenuItem(string text, Type type)
        {
            // Toggling any type item refreshes the label and refilters the held results.
            var menuItem = new ToggleMenuItemModel(text, _ => OnDocumentTypesUpdated(), iconManager.GetIcon(type));
            return (menuItem, type);
        }
        #endregion
        #region Events

        public event Action NextResultRequested;
        public event Action PreviousResultRequested;
        #endregion
    }
}
