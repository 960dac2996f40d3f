/*
 * Keeps an ordered list of saved search states, at most one per results provider, and raises a
 * change notification for Breadcrumbs after every change so views can rebuild. Each state gets its
 * restore command from the factory passed to the view model's constructor. StoreState adds or
 * updates the entry for a provider, and RemoveAfter trims the list so it ends at a given provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class BreadcrumbState
    {
        /// <summary>
        /// The factory receives this new instance, so the command it builds can refer back to this
        /// breadcrumb. It runs before the object initializer in StoreState sets ResultsProvider, so
        /// the factory sees that property still null.
        /// </summary>
        public BreadcrumbState(Func<BreadcrumbState, ICommand> restoreCommand)
        {
            RestoreCommand = restoreCommand.Invoke(this);
        }

        public string Text => ResultsProvider?.ShortSearchText;

        public IFindResultsProvider ResultsProvider { get; set; }

        public FindResultSet FindResultSet { get; set; }

        public IDictionary<Type, bool> FilterState { get; set; }

        public ICommand RestoreCommand { get; }
    }

    internal class BreadcrumbsViewModel : ViewModel
    {
        private readonly Func<BreadcrumbState, ICommand> restoreStateCommand;
        private readonly List<BreadcrumbState> breadcrumbs = new List<BreadcrumbState>();

        public BreadcrumbsViewModel(Func<BreadcrumbState, ICommand> restoreStateCommand)
        {
            this.restoreStateCommand = restoreStateCommand;
        }

        public IEnumerable<BreadcrumbState> Breadcrumbs => breadcrumbs;

        /// <summary>
        /// Views treat one breadcrumb as nothing to show; a trail needs at least two.
        /// </summary>
        public bool HasMultiple => breadcrumbs.Count > 1;

        public void Clear()
        {
            breadcrumbs.Clear();
            OnPropertyChanged(nameof(Breadcrumbs));
        }

        public void RemoveAfter(IFindResultsProvider resultsProvider)
        {
            // Everything after the matching entry is dropped. With entries A, B, C and the
            // provider of B, index is 1 + 1 = 2, so the loop removes only C.
            var index = breadcrumbs.IndexOf(state => state.ResultsProvider == resultsProvider) + 1;
            while (breadcrumbs.Count > index)
            {
                breadcrumbs.RemoveAt(index);
            }
            
            OnPropertyChanged(nameof(Breadcrumbs));
        }

        public void StoreState(IFindResultsProvider resultsProvider, FindResultSet findResultSet, IDictionary<Type, bool> filterState)
        {
            // Matching is by provider reference, so storing again for a known provider overwrites
            // its result set and filters in place and keeps its position.
            var breadcrumb = breadcrumbs.FirstOrDefault(s => s.ResultsProvider == resultsProvider);
            if (breadcrumb == null)
            {
                breadcrumb = new BreadcrumbState(restoreStateCommand) { ResultsProvider = resultsProvider };
                breadcrumbs.Add(breadcrumb);
            }

            breadcrumb.FindResultSet = findResultSet;
            breadcrumb.FilterState = filterState;

            OnPropertyChanged(nameof(Breadcrumbs));
        }
    }
}
