using Zenranix.Modeler.Core.View.ToolWindows;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Empty on purpose: all behaviour comes from the base class and the panel state lives in the
    /// view.
    /// </summary>
    internal class RevStatusToolWindowViewModel : ToolWindowContentViewModelBase
    {
    }
}
