/*
 * Lays out the tile mode of a toolbox tab as a toolbar with search and collapse/expand-all
 * commands above a content host. The host shows either the category container or the empty view.
 * The data context must be a ToolboxTabViewModel: search text is bound one-way with FilterText,
 * categories bind into the container's DataStore, and IsEmpty drives ShowEmptyView.
 */
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Containers.Bindable;
using Zenranix.Modeler.Controls.ToolBar;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ToolboxTileModeView : StackLayout
    {
        public ToolboxTileModeView(IItemTemplateBuilder<ToolboxCategoryView, ToolboxCategoryViewModel> categoryItemTemplateBuilder)
        {
            Style = "ToolboxContainerStyle";

            // The commands read ViewModel when invoked, so they act on whatever data context is
            // current. The collapse command is passed before the expand command.
            var toolBar = new CollectionToolBar(true, new RelayCommand(() => ViewModel.CollapseAllCategories()), new RelayCommand(() => ViewModel.ExpandAllCategories()));
            Items.Add(toolBar);

            // Non-Windows platforms get a vertically scrolling host; Windows gets a plain Panel
            // and the handler-backed ToolboxTileModeContainer.
            contentHost = !RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? new Scrollable { Style = "ScrollableVerticalOnly" } : new Panel();

            Items.Add(new StackLayoutItem(contentHost, true));

            tileModeView = !RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
                ? new BindableContainer<ToolboxCategoryView, ToolboxCategoryViewModel>(new StackLayoutAdapter(new StackLayout() {Style = "ToolboxContainerStyle"}), categoryItemTemplateBuilder)
                : new ToolboxTileModeContainer(new StackLayoutAdapter(new StackLayout() {Style = "ToolboxContainerStyle"}), categoryItemTemplateBuilder);

            emptyView = new ToolWindowEmptyView();

            toolBar.BindDataContext(tb => tb.ViewModel.SearchText, (ToolboxTabViewModel vm) => vm.FilterText, DualBindingMode.OneWay);
            tileModeView.BindDataContext(vw => vw.DataStore, (ToolboxTabViewModel vm) => vm.Categories);
            this.BindDataContext(vw => vw.ShowEmptyView, (ToolboxTabViewModel vm) => vm.IsEmpty);
        }

        private ToolboxTabViewModel ViewModel => (ToolboxTabViewModel) DataContext;

        /// <summary>
        /// The setter swaps the host's content; the getter answers by checking the content type.
        /// </summary>
        [UsedImplicitly]
        private bool ShowEmptyView { get => contentHost.Content is ToolWindowEmptyView; set => contentHost.Content = value ? emptyView : tileModeView; }

        private readonly Panel contentHost;
        private readonly BindableContainer<ToolboxCategoryView, ToolboxCategoryViewModel> tileModeView;
        private readonly ToolWindowEmptyView emptyView;
    }
}
