/*
 * Keeps an ordered list of breadcrumb states, at most one per results provider. Each state holds a
 * result set, a filter map and a restore command made by the injected factory. StoreState updates
 * a matching entry in place or appends a new one, RemoveAfter truncates after a provider, and
 * Clear empties the list. Each of these raises PropertyChanged for Breadcrumbs, which
 * BreadcrumbsControl listens to in order to rebuild.
 */
using System.Windows.Input;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Breadcrumbs
{
    internal class BreadcrumbsViewModel : ViewModel
    {
        private readonly Func<BreadcrumbState, ICommand> restoreStateCommand;
        private readonly List<BreadcrumbState> breadcrumbs = new List<BreadcrumbState>();

        public BreadcrumbsViewModel(Func<BreadcrumbState, ICommand> restoreStateCommand)
        {
            this.restoreStateCommand = restoreStateCommand;
        }

        public IEnumerable<BreadcrumbState> Breadcrumbs => breadcrumbs;

        public bool HasMultiple => breadcrumbs.Count > 1;

        public void Clear()
        {
            breadcrumbs.Clear();
            OnPropertyChanged(nameof(Breadcrumbs));
        }

        public void RemoveAfter(IFindResultsProvider resultsProvider)
        {
            // Example: with providers A, B and C, passing B finds index 1, so index becomes 2 and
            // only C is removed. If IndexOf yields -1 for an absent provider, index is 0 and every
            // crumb is dropped.
            var index = breadcrumbs.IndexOf(state => state.ResultsProvider == resultsProvider) + 1;

            while (breadcrumbs.Count > index)
            {
                // Each removal shifts later items down to the same index, so the loop trims the
                // tail until Count equals index.
                breadcrumbs.RemoveAt(index);
            }

            OnPropertyChanged(nameof(Breadcrumbs));
        }

        public void StoreState(IFindResultsProvider resultsProvider, FindResultSet findResultSet, IDictionary<Type, bool> filterState)
        {
            // Providers are matched by reference. Storing for an existing provider overwrites its
            // data without moving its position in the trail.
            var preExistingState = breadcrumbs.FirstOrDefault(s => s.ResultsProvider == resultsProvider);
            if (preExistingState == null)
            {
                // The restore factory receives the new state itself, so its command can restore
                // exactly this crumb.
                preExistingState = new BreadcrumbState(restoreStateCommand) { ResultsProvider = resultsProvider };
                breadcrumbs.Add(preExistingState);
            }

            preExistingState.FindResultSet = findResultSet;
            preExistingState.FilterState = filterState;

            OnPropertyChanged(nameof(Breadcrumbs));
        }
    }
    internal class BreadcrumbState
    {
        public BreadcrumbState(Func<BreadcrumbState, ICommand> restoreCommand)
        {
            // The factory runs before the object initializer sets ResultsProvider. The command
            // must therefore read the state's properties when it executes, not when it is created.
            RestoreCommand = restoreCommand(this);
        }

        /// <summary>
        /// Text is null while no provider is set.
        /// </summary>
        public string? Text => ResultsProvider?.ShortSearchText;

        public IFindResultsProvider? ResultsProvider { get; set; }
        public FindResultSet FindResultSet { get; set; }
        public IDictionary<Type, bool> FilterState { get; set; }

        public ICommand RestoreCommand { get; }
    }
}
