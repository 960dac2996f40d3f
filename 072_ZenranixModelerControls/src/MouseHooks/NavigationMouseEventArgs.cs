/*
 * Event data that carries which navigation mouse button an event concerns.
 */
using System;

namespace Zenranix.Modeler.Controls.MouseHooks;

public class NavigationMouseEventArgs : EventArgs
{
    public NavigationMouseEventArgs(NavigationMouseButtons button)
    {
        Button = button;
    }

    public NavigationMouseButtons Button { get; }
}
