/*
 * Collapsible toolbox category whose header text, visibility, expanded state and tile list are all
 * bound to a ToolboxCategoryViewModel data context; tiles come from the given template builder
 * inside a bindable container.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Containers.Bindable;
using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class ToolboxCategoryView : FlatExpander
    {
        public ToolboxCategoryView(IItemTemplateBuilder<ToolboxTile, ToolboxTileViewModel> tileItemTemplateBuilder)
        {
            var header = new FlatExpanderHeader();
            IContainerAdapter containerAdapter;
            // Windows lays tiles out in a wrapping panel; other platforms stack them vertically.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                containerAdapter = new StackLayoutAdapter(new StackLayout { Orientation = Orientation.Vertical });
            }
            else
            {
                containerAdapter = new WrapPanelAdapter(new WrapPanel());
            }
            var wrapPanel = new BindableContainer<ToolboxTile, ToolboxTileViewModel>(containerAdapter, tileItemTemplateBuilder);

            this.BindDataContext(category => category.Visible, (ToolboxCategoryViewModel vm) => vm.IsVisible, DualBindingMode.OneWay);

            // Each '&' in the localized header is doubled so it shows as a literal character
            // rather than an access-key marker, e.g. 'Data & Logic' becomes 'Data && Logic'; a
            // null value passes through.
            header.BindDataContext(tb => tb.Text, Binding.Property((ToolboxCategoryViewModel vm) => vm.HeaderText.LocalizedValue).Convert(value => value?.Replace("&", "&&")), DualBindingMode.TwoWay);

            wrapPanel.BindDataContext(wp => wp.DataStore, (ToolboxCategoryViewModel vm) => vm.Tools, DualBindingMode.TwoWay);

            // Expanded state flows both ways so user toggles reach IsExpanded, with false as the
            // fallback.
            this.BindDataContext(fe => fe.Expanded, (ToolboxCategoryViewModel vm) => vm.IsExpanded,
                            DualBindingMode.TwoWay, false, false);

            Header = header;
            Content = wrapPanel;
        }
    }
}
