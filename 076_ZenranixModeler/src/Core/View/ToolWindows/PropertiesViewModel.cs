/*
 * Drives the properties tool window. It keeps one tab view model per property category and
 * refreshes all of them whenever the selected object, the active editor or the open project
 * changes. Every refresh goes through UpdateAsync. UpdateAsync cancels any refresh still in flight
 * and waits on a shared one-slot semaphore. It then pushes the current single selection into each
 * tab on a worker task, picks the active tab and sets the empty-state text. The same semaphore
 * keeps StartTypingToDefaultTextPropertyAsync from running during a refresh, and the filter text
 * is forwarded to every tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.Core.View.ToolWindows.Properties;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using MoreLinq;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class PropertiesViewModel : ToolWindowContentViewModelBase, IToolWindowEmptyViewModel, IPassInputToProperties
    {
        readonly ITabbedEditorManager tabbedEditorManager;
        /// <summary>
        /// Holds the built-in Properties tab plus one tab per injected factory, keyed by category;
        /// Dictionary.Add throws if two tabs report the same category.
        /// </summary>
        readonly Dictionary<PropertyCategory, PropertiesTabViewModel> tabViewModels = new Dictionary<PropertyCategory, PropertiesTabViewModel>();
        /// <summary>
        /// One-slot gate shared by UpdateAsync and StartTypingToDefaultTextPropertyAsync, so tab
        /// contents are never rebuilt while the default property is being opened.
        /// </summary>
        private readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        private readonly IAnalyticsEventManager analyticsEventManager;
        /// <summary>
        /// Token source of the most recent refresh; each new refresh swaps its own source in and
        /// cancels the one it replaced.
        /// </summary>
        CancellationTokenSource activeTokenSource;
        private readonly IEnumerable<IPropertiesTabViewModelFactory> propertiesTabViewModelFactories;
        private PropertyCategory selectedPropertyCategory;

        public PropertiesViewModel(ITabbedEditorManager tabbedEditorManager,
            IProjectManager projectManager,
            IFormRegistry formRegistry,
            IPropertiesGroupStateManager propertiesGroupStateManager,
            IAnalyticsEventManager analyticsEventManager,
            IPropertyViewModelFactory propertyViewModelFactory,
            IEnumerable<IPropertiesTabViewModelFactory> propertiesTabViewModelFactories)
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.analyticsEventManager = analyticsEventManager;
            this.propertiesTabViewModelFactories = propertiesTabViewModelFactories;
            tabbedEditorManager.SelectedObjectChanged += async () => await this.OnSelectedObjectChangedAsync().ConfigureAwait(false);
            tabbedEditorManager.ActiveEditorChanged += async (_, _) => await UpdateAsync().ConfigureAwait(false);
            projectManager.ProjectClosed += async (_, _) => await UpdateAsync().ConfigureAwait(false);
            tabViewModels.Add(PropertyCategory.Properties, new FormPropertiesTabViewModel(PropertyCategory.Properties, propertiesGroupStateManager, propertyViewModelFactory, formRegistry));
            foreach (IPropertiesTabViewModelFactory propertyEditorTabViewModelFactory in this.propertiesTabViewModelFactories)
            {
                // Each factory's tab is stored under its own category.
                var tabViewModel = propertyEditorTabViewModelFactory.Create();
                tabViewModels.Add(tabViewModel.Category, tabViewModel);
            }
            // The property setter runs first and marks the Properties tab active;
            // SelectedPropertyCategory drops its category here because no tab has been populated
            // yet.
            selectedTabViewModel = SelectedTabViewModel = tabViewModels[PropertyCategory.Properties];
            SelectedTabViewModel.IsActive = true;
        }
        
        PropertyCategory SelectedPropertyCategory
        {
            // Unless some tab with a non-default category has properties, reads return default and
            // writes are dropped, so a chosen category is kept only while there is more than one
            // tab to choose from.
            get => !hasMultiplePopulatedTabs ? default : selectedPropertyCategory;
            set
            {
                if (hasMultiplePopulatedTabs)
                {
                    selectedPropertyCategory = value;
                }
            }
        }

        private PropertiesTabViewModel selectedTabViewModel;
        public PropertiesTabViewModel SelectedTabViewModel
        {
            get { return selectedTabViewModel; }
            set
            {
                // SetAsActiveTab runs only on an actual change, but the category is recorded on
                // every assignment so UpdateAsync can restore it.
                if (SetField(ref selectedTabViewModel, value))
                {
                    selectedTabViewModel.SetAsActiveTab();
                }
                SelectedPropertyCategory = selectedTabViewModel.Category;
            }
        }

        public IEnumerable<PropertiesTabViewModel> TabViewModels => tabViewModels.Values;
        
        [UsedImplicitly]
        public bool IsEmpty => !EmptyText.IsEmpty;

        private LocalizableString emptyText;
        [UsedImplicitly]
        public LocalizableString EmptyText
        {
            get { return emptyText; }
            private set { if (SetField(ref emptyText, value)) OnPropertyChanged(nameof(IsEmpty)); }
        }
        
        private string filterText;
        [UsedImplicitly]
        public string FilterText
        {
            get { return filterText; }
            set { if (SetField(ref filterText, value)) Filter(); }
        }

        public async Task StartTypingToDefaultTextPropertyAsync(string initialValue)
        {
            var semaphoreAcquired = false;
            try
            {
                await semaphoreSlim.WaitAsync().ConfigureAwait(false);
                semaphoreAcquired = true;

                // Only the first tab offering a default property is used; if none does, the typed
                // value is ignored.
                var propertiesTabViewModel = TabViewModels.FirstOrDefault(tabViewModel => tabViewModel.HasDefaultProperty);
                if (propertiesTabViewModel == null)
                    return;
                propertiesTabViewModel.ShowDefaultProperty(initialValue);
            }
            finally
            {
                if (semaphoreAcquired)
                {
                    semaphoreSlim.Release();
                }
            }
        }
        
        public void CollapseAllGroups() => TabViewModels.ForEach(vm => vm.CollapseAll());

        public void ExpandAllGroups() => TabViewModels.ForEach(vm => vm.ExpandAll());

        void Filter()
        {
            // Analytics are sent only for non-empty text, while every tab receives the text,
            // including null or empty, on each change.
            if (!string.IsNullOrEmpty(FilterText))
            {
                analyticsEventManager.SendEvent(() => new PropertySearchedAnalyticsEvent(FilterText));
            }
            TabViewModels.ForEach(tabViewModel => tabViewModel.Filter(FilterText));
        }

        async Task OnSelectedObjectChangedAsync()
        {
            // Selection changes are skipped while the project update switch reports DoNotUpdate;
            // editor and project events still refresh.
            if (GeneralSelector.ProjectUpdateSwitch.DoNotUpdate)
                return;
            await UpdateAsync().ConfigureAwait(false);
        }

        protected override async Task UpdateAsync()
        {
            // A window that is not selected is not refreshed and only shows the loading text.
            if (!IsSelected)
            {
                EmptyText = "Loading…".I18n();
                return;
            }

            var semaphoreAcquired = false;
            // Each call publishes its own token source and cancels the previous one, so an older
            // refresh still waiting on the semaphore or a worker task ends with
            // OperationCanceledException.
            var currentThreadTokenSource = new CancellationTokenSource();
            var previousTokenSource = Interlocked.Exchange(ref activeTokenSource, currentThreadTokenSource);
            try
            {
                // The previous source may already have been disposed by its own finally block,
                // hence the swallowed ObjectDisposedException.
                previousTokenSource?.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
            try
            {
                // The selection is read before waiting on the semaphore; GetSingle gives the
                // object passed to every tab, and editing is allowed only when an active editor
                // accepts that object.
                var activeEditor = tabbedEditorManager.ActiveEditor;
                var selection = activeEditor?.Selection;
                var selectedObject = selection?.GetSingle();
                SelectedObject = selectedObject;
                var canEditProperties = activeEditor?.CanEditProperties(selectedObject) ?? false;

                // ReSharper disable once MethodSupportsCancellation - Suppress calling GetAwaiter after cancellation requested warning
                await semaphoreSlim.WaitAsync(currentThreadTokenSource.Token).ConfigureAwait(false);
                semaphoreAcquired = true;

                // ReSharper disable once MethodSupportsCancellation - Suppress calling GetAwaiter after cancellation requested warning
                await Task.Run(() =>
                {
                    foreach (var propertiesTabViewModel in TabViewModels)
                    {
                        propertiesTabViewModel.UpdateSelectedObject(selectedObject, canEditProperties);
                    }

                    // True when any tab whose category differs from default has properties; this
                    // decides whether SelectedPropertyCategory keeps the chosen category.
                    HasMultiplePopulatedTabs = TabViewModels.Where(vm => vm.Category != default).Any(vm => vm.HasProperties);
                }, currentThreadTokenSource.Token).ConfigureAwait(false);

                // ReSharper disable once MethodSupportsCancellation - Suppress calling GetAwaiter after cancellation requested warning
                await Task.Run(() =>
                {
                    foreach (PropertiesTabViewModel propertiesTabViewModel in TabViewModels)
                    {
                        // Exactly the tabs matching SelectedPropertyCategory are marked active,
                        // and First expects one of them to exist.
                        propertiesTabViewModel.IsActive = propertiesTabViewModel.Category == SelectedPropertyCategory;
                    }

                    SelectedTabViewModel = TabViewModels.First(x => x.IsActive);
                }, currentThreadTokenSource.Token).ConfigureAwait(false);

                // A null Objects gives the no-selection text; more than one object gives the
                // multiple-selection text; one object with no properties in any tab names its type
                // and name; otherwise null clears the empty state.
                if (selection?.Objects is { } selectedObjects)
                {
                    if (selectedObjects.Count() > 1)
                    {
                        EmptyText = "Multiple elements selected".I18n();
                    }
                    else if (TabViewModels.All(tabVm => !tabVm.HasProperties) && selectedObject != null)
                    {
                        EmptyText = "Element '{0}' does not have editable properties".I18n(Description.TypeAndName(selectedObject));
                    }
                    else
                    {
                        EmptyText = null;
                    }
                }
                else
                {
                    EmptyText = "No selection".I18n();
                }
            }
            catch (OperationCanceledException)
            {
                // A superseded refresh exits quietly and leaves the final state to the newer one.
                return;
            }
            finally
            {
                if (semaphoreAcquired)
                {
                    semaphoreSlim.Release();
                }

                // ReSharper disable once MethodSupportsCancellation - we don't want to cancel this action
                Interlocked.CompareExchange(ref activeTokenSource, null, currentThreadTokenSource);
                currentThreadTokenSource.Dispose();
            }
        }

        private bool hasMultiplePopulatedTabs;
        public bool HasMultiplePopulatedTabs
        {
            get => hasMultiplePopulatedTabs;
            set => SetField(ref hasMultiplePopulatedTabs, value);
        }

        public object SelectedObject { get; private set; }
    }
}
