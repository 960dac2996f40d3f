/*
 * Builds one item control from an item view model. The out and in variance lets one builder be
 * used with more general template and view model types.
 */
using Eto.Forms;

#pragma warning disable CA1715
#pragma warning disable IDE1006

namespace Zenranix.Modeler.Controls.Containers.Bindable;

public interface IItemTemplateBuilder<out TItemTemplate, in TItemViewModel>
    where TItemTemplate : Control
{
    TItemTemplate Create(TItemViewModel viewModel);
}
