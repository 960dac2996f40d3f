/*
 * Menu item that exposes mouse enter and leave events. The platform handler reports hover through
 * the callback object, and the callback's methods raise the item's own MouseEnter and MouseLeave
 * events.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus;

[Handler(typeof(IHandler))]
public class ActionMenuItem : ButtonMenuItem
{
    /// <summary>
    /// One callback instance is shared by every ActionMenuItem. It holds no state and always
    /// receives the item as an argument.
    /// </summary>
    private static readonly object callback = new Callback();

    public ActionMenuItem(Command command)
        : base(command)
    {
    }

    public event EventHandler<MouseEventArgs> MouseEnter;
    public event EventHandler<MouseEventArgs> MouseLeave;

    protected override object GetCallback()
    {
        return callback;
    }

    /// <summary>
    /// Extends the base callback so that a handler can report hover changes for one specific item.
    /// </summary>
    public new interface ICallback : MenuItem.ICallback
    {
        void OnMouseEnter(ActionMenuItem actionMenuItem, MouseEventArgs e);
        void OnMouseLeave(ActionMenuItem actionMenuItem, MouseEventArgs e);
    }

    protected new class Callback : MenuItem.Callback, ICallback
    {
        public void OnMouseEnter(ActionMenuItem actionMenuItem, MouseEventArgs e)
        {
            actionMenuItem.MouseEnter?.Invoke(actionMenuItem, e);
        }

        public void OnMouseLeave(ActionMenuItem actionMenuItem, MouseEventArgs e)
        {
            actionMenuItem.MouseLeave?.Invoke(actionMenuItem, e);
        }
    }
}
