using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.MouseHooks
{
    /// <summary>
    /// Raises MouseButtonPressed for Back and Forward presses on the window passed to Initialize.
    /// </summary>
    public interface INavigationMouseButtonsHandler
    {
        event EventHandler<NavigationMouseEventArgs> MouseButtonPressed;

        // Note: we'd rather use constructor injection, but we get:
        // System.InvalidOperationException: "No usable constructor for type"
        // when trying to resolve instances of classes with a constructor taking arguments *with default values* (as in this case).
        void Initialize(Window window);
    }
}
