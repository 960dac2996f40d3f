// Stand-in: the mouse's back and forward buttons reach the IDE through a mouse hook of the native
// main window, which is not rebuilt here (Eto's MouseButtons hold no such buttons), so this handler
// raises nothing.
using System;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.MouseHooks
{
    [Service]
    internal class NavigationMouseButtonsHandler : INavigationMouseButtonsHandler
    {
        public event EventHandler<NavigationMouseEventArgs> MouseButtonPressed
        {
            add { }
            remove { }
        }

        public void Initialize(Window window)
        {
        }
    }
}
