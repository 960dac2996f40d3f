/*
 * Hosts the Data Hub tool window and swaps its body between a no-access message, the project
 * service list and search results. The constructor builds a shared toolbar and, when the Data Hub
 * is enabled, a search bar, then subscribes to the view model's ContentChanged event so that each
 * content change rebuilds the layout. When the Data Hub is disabled, the layout is built once from
 * the toolbar and the project view and is never rebuilt. The search box is two-way bound to the
 * view model's search text, and the filter button toggles whether searches include development
 * environments.
 */
using System;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Messages;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Theming;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    class DataHubControl : ToolWindowControl
    {
        #region Fields

        private readonly DataHubViewModel viewModel;
        private readonly StackLayout mainLayout;
        /// <summary>
        /// Stays null when the Data Hub is disabled, because the search bar is only created in the
        /// enabled branch of the constructor.
        /// </summary>
        private readonly Control searchBar;
        private readonly Control toolbar;
        /// <summary>
        /// Kept as a field so the filter context menu can be shown anchored to this button.
        /// </summary>
        private Button filterButton;

        #endregion

        public DataHubControl(DataHubViewModel viewModel)
        {
            this.viewModel = viewModel;

            // Must be set before CreateSearchBar runs, because the search box binds its text
            // through the data context.
            DataContext = viewModel;

            viewModel.ContentChanged += UpdateMainLayout;

            // Marks this one key as handled so its KeyDown goes no further than this control.
            KeyDown += (s, e) =>
            {
                if (e.Key == (Keys)72)
                    e.Handled = true;
            };

            mainLayout = new StackLayout { Style = "DataHubToolWindowStyle" };

            toolbar = CreateToolBar();

            if (viewModel.DataHubEnabled)
            {
                // The search bar and toolbar must both exist before UpdateMainLayout, which adds
                // them to the layout.
                searchBar = CreateSearchBar();
                UpdateMainLayout();
            }
            else
            {
                mainLayout.Items.Add(toolbar);
                mainLayout.Items.Add(new StackLayoutItem(viewModel.ProjectViewModel.ProjectView.GetControl(), true));
            }

            Content = mainLayout;
        }

        public void UpdateMainLayout()
        {
            // The disabled layout is fixed in the constructor, so ContentChanged must not rebuild
            // it.
            if (!viewModel.DataHubEnabled)
                return;

            // ContentChanged can be raised from async access checks or searches, so the rebuild is
            // marshalled onto the UI thread.
            Application.Instance.Invoke(
                () =>
                {
                    mainLayout.SuspendLayout();
                    // The same search bar and toolbar instances are removed and re-added on every
                    // rebuild rather than recreated.
                    mainLayout.Items.Clear();

                    IControl content;

                    if (viewModel.IsNoAccessViewActive)
                    {
                        // The no-access view is shown alone, without the search bar or toolbar.
                        content = viewModel.NoAccessViewModel.NoAccessView;
                    }
                    else
                    {
                        if (viewModel.IsProjectViewActive)
                        {
                            content = viewModel.ProjectViewModel.ProjectView;
                        }
                        else if (viewModel.IsSearchResultsActive)
                        {
                            content = viewModel.SearchResultsViewModel.SearchResultsView;
                        }
                        else
                        {
                            // Guards against a view state that matches none of the three cases.
                            throw new InvalidOperationException("Unsupported view state.");
                        }

                        mainLayout.Items.Add(searchBar);
                        mainLayout.Items.Add(toolbar);
                    }

                    // The chosen content is added last and set to expand, so it fills the space
                    // left below the bars.
                    mainLayout.Items.Add(new StackLayoutItem(content.GetControl(), true));

                    mainLayout.ResumeLayout();
                });
        }

        private Control CreateSearchBar()
        {
            var searchBox = new SearchBox
            {
                PlaceholderText = "Search in the Data Hub Catalog"
            };
            // A change to the text updates DataHubViewModel.SearchText, which starts a search and
            // raises ContentChanged.
            searchBox.TextBinding.BindDataContext((DataHubViewModel vm) => vm.SearchText, DualBindingMode.TwoWay);

            var command = new Command(OnFilterClicked);
            this.filterButton = new Button
            {
                Command = command,
                Image = EtoIcons.Filter,
                Style = "ToolBarButtonStyle",
                MinimumSize = Size.Empty
            };

            var filterContainer = new Panel
            {
                Padding = new Padding(6, 2, 0, 0),
                Content = this.filterButton
            };

            var mainLayout = new StackLayout
            {
                Style = "DataHubSearchBoxStyle"
            };
            mainLayout.Items.Add(new StackLayoutItem(searchBox, true));
            mainLayout.Items.Add(filterContainer);
            return mainLayout;
        }

        private void OnFilterClicked(object sender, EventArgs e)
        {
            // The menu is rebuilt on each click so its check state reflects the current flag;
            // checked means production-only is off, so the initial value true shows an unchecked
            // item.
            var productionEndpointsOnlyFilter = new CheckMenuItem(new CheckCommand(ToggleProductionEndpointsOnlyFilter))
            {
                Text = "Show development environments",
                Checked = !viewModel.SearchProductionEndpointsOnly
            };

            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(productionEndpointsOnlyFilter);

            contextMenu.Show(filterButton);
        }

        private void ToggleProductionEndpointsOnlyFilter(object sender, EventArgs e)
        {
            // The view model setter reruns the search when the user is signed in.
            viewModel.SearchProductionEndpointsOnly = !viewModel.SearchProductionEndpointsOnly;
        }

        private Control CreateToolBar()
        {
            var toolBar = new ToolBar();
            toolBar.AddButton(EtoIcons.CollapseAll, viewModel.OnCollapseAll, "Collapse All", "Collapse All");
            return toolBar;
        }
    }
}
