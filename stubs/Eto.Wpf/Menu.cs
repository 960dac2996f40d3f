// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Menu
{
    public class ContextMenuHandler : Eto.WidgetHandler<System.Windows.Controls.ContextMenu, Eto.Forms.ContextMenu, Eto.Forms.ContextMenu.ICallback>, Eto.Forms.ContextMenu.IHandler
    {
        public virtual void Show(global::Eto.Forms.Control @relativeTo, global::Eto.Drawing.PointF? @location) { }
        public virtual global::Eto.Forms.ContextMenuSystemItems IncludeSystemItems { get; set; }
        public virtual void AddMenu(global::System.Int32 @index, global::Eto.Forms.MenuItem @item) { }
        public virtual void RemoveMenu(global::Eto.Forms.MenuItem @item) { }
        public virtual void Clear() { }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Menu
{
    public abstract class MenuItemHandler<TControl, TWidget, TCallback> : Eto.WidgetHandler<TControl, TWidget, TCallback>, Eto.Forms.MenuItem.IHandler where TControl : System.Windows.Controls.MenuItem where TWidget : Eto.Forms.MenuItem where TCallback : Eto.Forms.MenuItem.ICallback
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }

        public virtual void CreateFromCommand(global::Eto.Forms.Command @command) { }
        public virtual global::Eto.Forms.Keys Shortcut { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::System.String ToolTip { get; set; }
        public virtual global::System.Boolean Enabled { get; set; }
        public virtual global::System.Boolean Visible { get; set; }
    }
}

