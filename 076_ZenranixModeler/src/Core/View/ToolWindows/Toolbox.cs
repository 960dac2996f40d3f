/*
 * Toolbox tool window that shows either the toolbox tabs or an empty view. It switches between two
 * controls built once in the constructor, following the view model's Mode.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using System;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class Toolbox : ToolWindowControl
    {
        readonly ToolWindowEmptyView emptyContent;
        readonly ToolboxTabControl tabContent;

        [UsedImplicitly]
        private ToolboxMode SwitchMode
        {
            get => ViewModel.Mode;
            // Only ToolboxMode.Content shows the tabs; every other mode shows the empty view.
            set => Content = value switch
            {
                ToolboxMode.Content => tabContent,
                _ => emptyContent,
            };
        }

        ToolboxViewModel ViewModel
        {
            get => (ToolboxViewModel)DataContext;
            set => DataContext = value;
        }

        public Toolbox([NotNull] ToolboxViewModel viewModel, IToolboxViewFactory toolboxViewFactory, IGuiThreadExecutor guiThreadExecutor)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            emptyContent = new ToolWindowEmptyView();
            tabContent = new ToolboxTabControl(viewModel, toolboxViewFactory, guiThreadExecutor);
            // The tab control rebuilds itself whenever the view model reports new content.
            ViewModel.ContentChanged += tabContent.RebuildContentAsync;
            // A one-way binding from Mode drives SwitchMode, with Empty as the fallback value.
            this.BindDataContext(vw => vw.SwitchMode, (ToolboxViewModel vm) => vm.Mode, DualBindingMode.OneWay, ToolboxMode.Empty, ToolboxMode.Empty);
        }
    }
}
