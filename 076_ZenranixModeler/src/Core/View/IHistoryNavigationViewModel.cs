/*
 * View model for forward and backward navigation buttons: each direction has a command, tooltip
 * and automation id, with one shared visibility flag.
 */
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View
{
    public interface IHistoryNavigationViewModel
    {
        ICommand NavigateForwardCommand { get; }
        ICommand NavigateBackwardCommand { get; }
        string NavigateForwardToolTip { get; }
        string NavigateBackToolTip { get; }
        bool ButtonsIsVisible { get; }
        string NavigateBackwardAutomationId { get; }
        string NavigateForwardAutomationId { get; }
    }
}
