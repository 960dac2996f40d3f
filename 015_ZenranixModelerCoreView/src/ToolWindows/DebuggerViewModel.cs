/*
 * Empty view model whose only role is to fill the tool window's ViewModel slot.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class DebuggerViewModel : ToolWindowContentViewModelBase
    {
    }
}
