/*
 * Window flags: whether the window can be an owner and whether it sends an analytics event on
 * opening.
 */
namespace Zenranix.Modeler.Controls.Windows
{
    public interface IWindowProperties
    {
        bool CanBeOwner { get; }
        bool SendAnalyticsEventOnOpen { get; }
    }
}
