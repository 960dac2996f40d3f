/*
 * Context menu that can be shown anchored to a control, through a handler that takes a position
 * relative to that control.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus;
    
[Handler(typeof(IMenuHandler))]
public class Menu : ContextMenu
{
    private IMenuHandler Handler => (IMenuHandler)base.Handler;
    
    public void Show(Control relativeTo)
    {
        // The point (0, Height) is the bottom-left corner of relativeTo, so the menu opens just
        // below the control.
        Handler.Show(relativeTo, new PointF(0, relativeTo.Height));
    }
    
    public new interface IMenuHandler : ContextMenu.IHandler, Eto.Forms.Menu.ISubmenuHandler
    {
        void Show(Control relativeTo, PointF? location);
    }
}
