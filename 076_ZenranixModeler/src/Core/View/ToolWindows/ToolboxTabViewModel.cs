/*
 * Backs one toolbox tab by wrapping its categories in category view models and filtering them by
 * search text. It also exposes the view mode kept through the view mode manager. Setting
 * FilterText trims it, pushes it into every category, recomputes category visibility and raises
 * IsEmpty and EmptyText changes. Changing the mode or deselecting the tab clears the filter
 * through ResetViewState. GetNodes builds a separate two-level tree of category and tool nodes
 * from the same categories.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using static Zenranix.Modeler.Internationalization.Localizations;
using StringComparer = System.StringComparer;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ToolboxTabViewModel : ViewModel, IToolWindowEmptyViewModel
    {
        public LocalizableString Caption => toolboxTab.Caption;

        public IEnumerable<ToolboxCategoryViewModel> Categories => categories;

        public ToolboxTabMode CurrentMode
        {
            get => toolboxTabViewModeManager.GetViewMode(toolboxTab);
            set
            {
                // SetViewMode throws for modes the tab does not offer and returns false for the
                // current one, so the reset, notification and analytics event only run on a real
                // change. The event lambda reads CurrentMode after the write, so it reports the
                // new mode.
                if (toolboxTabViewModeManager.SetViewMode(toolboxTab, value))
                {
                    ResetViewState();
                    OnPropertyChanged(nameof(CurrentMode));
                    analyticsEventManager.SendEvent(() => new ToolboxViewModeSwitchedAnalyticsEvent(toolboxTab.EditorType, Caption.OriginalValue, CurrentMode));
                }
            }
        }

        [UsedImplicitly]
        public LocalizableString EmptyText => I18n("Nothing found for '{0}'{1}{1}Please try a different search term.", sanitizedFilterText, Environment.NewLine);

        [UsedImplicitly]
        public bool IsEmpty => !Categories.Any(category => category.IsVisible);

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // Only deselection clears the filter; selecting the tab keeps whatever filter is
                // in place.
                if (SetField(ref isSelected, value) && !value)
                {
                    ResetViewState();
                }
            }
        }

        [UsedImplicitly]
        public string FilterText
        {
            get => filterText;
            set
            {
                // The raw text is stored first so the binding keeps exactly what was typed. The
                // trimmed text is then compared ignoring case, so changing "abc" to "ABC " updates
                // filterText but neither refilters nor raises EmptyText or IsEmpty. Null becomes
                // an empty string.
                if (SetField(ref filterText, value))
                {
                    if (SetField(ref sanitizedFilterText, value?.Trim() ?? string.Empty, StringComparer.OrdinalIgnoreCase, nameof(EmptyText)))
                    {
                        FilterCategoriesAndTools(sanitizedFilterText);
                        OnPropertyChanged(nameof(IsEmpty));
                    }
                }
            }
        }

        public ToolboxTabMode AvailableModes => toolboxTab.AvailableModes;

        public void ExpandAllCategories()
        {
            Categories.ForEach(category => category.IsExpanded = true);
        }

        public void CollapseAllCategories()
        {
            Categories.ForEach(category => category.IsExpanded = false);
        }

        public ToolboxTabViewModel([NotNull] ToolboxTab toolboxTab, IAnalyticsEventManager analyticsEventManager, IToolboxTabViewModeManager toolboxTabViewModeManager)
        {
            this.toolboxTab = toolboxTab ?? throw new ArgumentNullException(nameof(toolboxTab));
            this.analyticsEventManager = analyticsEventManager;
            this.toolboxTabViewModeManager = toolboxTabViewModeManager;

            // Every category view model receives the tab's tile width, so all tiles in a tab share
            // one width.
            categories = new ObservableCollection<ToolboxCategoryViewModel>(toolboxTab.Categories.Select(toolboxCategory => new ToolboxCategoryViewModel(toolboxCategory, toolboxTab.TileWidth)));
        }

        private void FilterCategoriesAndTools(string newFilterText)
        {
            foreach (var category in categories)
            {
                // Visibility is read after FilterText is assigned, so it reflects whatever the
                // category did with the new text. Every category is expanded on each filter
                // change, including when the filter is cleared.
                category.FilterText = newFilterText;
                category.IsExpanded = true;
                category.IsVisible = category.Tools.Any(tool => tool.IsVisible);
            }

            // Clearing the filter records no search event; only non-empty text does.
            if (!string.IsNullOrEmpty(newFilterText))
            {
                analyticsEventManager.SendEvent(() => new ToolboxSearchedAnalyticEvent(toolboxTab.EditorType, Caption.OriginalValue, CurrentMode));
            }
        }

        private void ResetViewState()
        {
            // Goes through the property instead of the field, so null is normalized to empty,
            // categories are refiltered and notifications are raised.
            FilterText = null;
        }

        /// <summary>
        /// Returns a new list on each call rather than a live view. The tree is built from the
        /// category view models in their current order, regardless of filter visibility.
        /// </summary>
        public IEnumerable<INode<IToolboxElement>> GetNodes()
        {
            var nodes = new List<INode<IToolboxElement>>();

            foreach (var category in categories)
            {
                var node = new Node<IToolboxElement>(category.Category, category.HeaderText.LocalizedValue, null, "", false, false)
                {
                    InitiallyExpanded = true
                };
                nodes.Add(node);

                foreach (var tool in category.Tools)
                {
                    // Tools without their own icon get the Wrench icon.
                    node.Add(new Node<IToolboxElement>(tool.Tool, tool.Text.LocalizedValue, tool.Icon ?? EtoIcons.Wrench, "", true, true));
                }
            }

            return nodes;
        }

        private readonly ToolboxTab toolboxTab;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IToolboxTabViewModeManager toolboxTabViewModeManager;
        private string filterText;
        private bool isSelected;
        private string sanitizedFilterText;
        private readonly ObservableCollection<ToolboxCategoryViewModel> categories;
    }
}
