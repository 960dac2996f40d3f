/*
 * A factory that creates the status bar control.
 */
namespace Zenranix.Modeler.Core.View.StatusBars
{
    public interface IStatusBarFactory
    {
        StatusBar Create();
    }
}
