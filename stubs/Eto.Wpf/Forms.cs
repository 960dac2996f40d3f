// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    /// <summary>The WPF side of an Eto control's handler.</summary>
    public interface IWpfFrameworkElement
    {
        System.Windows.FrameworkElement ContainerControl { get; }
    }

    public abstract class WpfFrameworkElement<TControl, TWidget, TCallback> : Eto.WidgetHandler<TControl, TWidget, TCallback>, Eto.Forms.Control.IHandler, IWpfFrameworkElement where TControl : System.Windows.FrameworkElement where TWidget : Eto.Forms.Control where TCallback : Eto.Forms.Control.ICallback
    {
        public virtual void Invalidate(global::System.Boolean @invalidateChildren) { }
        public virtual void Invalidate(global::Eto.Drawing.Rectangle @rect, global::System.Boolean @invalidateChildren) { }
        public virtual void SuspendLayout() { }
        public virtual void ResumeLayout() { }
        public virtual void Focus() { }
        public virtual void OnPreLoad(global::System.EventArgs @e) { }
        public virtual void OnLoad(global::System.EventArgs @e) { }
        public virtual void OnLoadComplete(global::System.EventArgs @e) { }
        public virtual void OnUnLoad(global::System.EventArgs @e) { }
        public virtual void SetParent(global::Eto.Forms.Container @oldParent, global::Eto.Forms.Container @newParent) { }
        public virtual void MapPlatformCommand(global::System.String @systemCommand, global::Eto.Forms.Command @command) { }
        public virtual global::Eto.Drawing.PointF PointFromScreen(global::Eto.Drawing.PointF @point) { return default; }
        public virtual global::Eto.Drawing.PointF PointToScreen(global::Eto.Drawing.PointF @point) { return default; }
        public virtual void DoDragDrop(global::Eto.Forms.DataObject @data, global::Eto.Forms.DragEffects @allowedEffects, global::Eto.Drawing.Image @image, global::Eto.Drawing.PointF @cursorOffset) { }
        public virtual global::Eto.Forms.Window GetNativeParentWindow() { return default; }
        public virtual global::Eto.Drawing.SizeF GetPreferredSize(global::Eto.Drawing.SizeF @availableSize) { return default; }
        public virtual void UpdateLayout() { }
        public virtual global::System.Boolean CaptureMouse() { return default; }
        public virtual void ReleaseMouseCapture() { }
        public virtual void AddGesture(global::Eto.Forms.Gesture @item) { }
        public virtual void ClearGestures() { }
        public virtual void RemoveGesture(global::Eto.Forms.Gesture @item) { }
        public virtual global::Eto.Drawing.Color BackgroundColor { get; set; }
        public virtual global::Eto.Drawing.Size Size { get; set; }
        public virtual global::System.Int32 Width { get; set; }
        public virtual global::System.Int32 Height { get; set; }
        public virtual global::System.Boolean Enabled { get; set; }
        public virtual global::System.Boolean HasFocus { get; set; }
        public virtual global::System.Boolean Visible { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.String> SupportedPlatformCommands { get; set; }
        public virtual global::Eto.Drawing.Point Location { get; set; }
        public virtual global::System.String ToolTip { get; set; }
        public virtual global::Eto.Forms.Cursor Cursor { get; set; }
        public virtual global::System.Int32 TabIndex { get; set; }
        public virtual global::System.Boolean TabStop { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::Eto.Forms.Control> VisualControls { get; set; }
        public virtual global::System.Boolean AllowDrop { get; set; }
        public virtual global::System.Boolean IsMouseCaptured { get; set; }
        public virtual global::Eto.Forms.ContextMenu ContextMenu { get; set; }
        /// <summary>The size the control takes where none is set (WPF's automatic size).</summary>
        protected virtual global::System.Windows.Size DefaultSize => new global::System.Windows.Size(double.NaN, double.NaN);
        /// <summary>A WPF mouse press on the control as the widget's MouseDown; the WPF event is handled when the Eto one is.</summary>
        protected virtual void HandleMouseDown(object sender, global::System.Windows.Input.MouseButtonEventArgs e)
        {
            var args = e.ToEto(ContainerControl);
            Callback.OnMouseDown(Widget, args);
            e.Handled = args.Handled;
        }
        /// <summary>The outermost WPF element of the control (the control itself here).</summary>
        public virtual global::System.Windows.FrameworkElement ContainerControl => Control;
        /// <summary>The Eto arguments of a WPF drag event over the control: its allowed effects and its place (the stand-in carries no dragged data).</summary>
        protected virtual global::Eto.Forms.DragEventArgs GetDragEventArgs(global::System.Windows.DragEventArgs data, object controlObject = null)
        {
            var location = data.GetPosition(Control);
            return new global::Eto.Forms.DragEventArgs(Widget, null, (global::Eto.Forms.DragEffects)((int)data.AllowedEffects & (int)global::Eto.Forms.DragEffects.All), new global::Eto.Drawing.PointF((float)location.X, (float)location.Y), global::Eto.Forms.Keys.None, global::Eto.Forms.MouseButtons.None, controlObject);
        }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public abstract class WpfControl<TControl, TWidget, TCallback> : WpfFrameworkElement<TControl, TWidget, TCallback> where TControl : System.Windows.Controls.Control where TWidget : Eto.Forms.Control where TCallback : Eto.Forms.Control.ICallback
    {

    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public abstract class WpfContainer<TControl, TWidget, TCallback> : WpfFrameworkElement<TControl, TWidget, TCallback>, Eto.Forms.Container.IHandler where TControl : System.Windows.FrameworkElement where TWidget : Eto.Forms.Container where TCallback : Eto.Forms.Control.ICallback
    {
        public virtual void Remove(System.Windows.FrameworkElement @child) { }
        public virtual global::Eto.Drawing.Size ClientSize { get; set; }
        public virtual global::System.Boolean RecurseToChildren { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public abstract class WpfPanel<TControl, TWidget, TCallback> : WpfContainer<TControl, TWidget, TCallback>, Eto.Forms.Panel.IHandler where TControl : System.Windows.FrameworkElement where TWidget : Eto.Forms.Panel where TCallback : Eto.Forms.Panel.ICallback
    {
        public virtual global::Eto.Forms.Control Content { get; set; }
        public virtual global::Eto.Drawing.Padding Padding { get; set; }
        public virtual global::Eto.Drawing.Size MinimumSize { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public abstract class WpfWindow<TControl, TWidget, TCallback> : WpfPanel<TControl, TWidget, TCallback>, Eto.Forms.Window.IHandler where TControl : System.Windows.Window where TWidget : Eto.Forms.Window where TCallback : Eto.Forms.Window.ICallback
    {
        public virtual void Close() { }
        public virtual void BringToFront() { }
        public virtual void SendToBack() { }
        public virtual void SetOwner(global::Eto.Forms.Window @owner) { }
        public virtual global::Eto.Forms.ToolBar ToolBar { get; set; }
        public virtual global::Eto.Drawing.Rectangle Bounds { get; set; }
        public virtual global::System.Double Opacity { get; set; }
        public virtual global::System.String Title { get; set; }
        public virtual global::Eto.Forms.Screen Screen { get; set; }
        public virtual global::Eto.Forms.MenuBar Menu { get; set; }
        public virtual global::Eto.Drawing.Icon Icon { get; set; }
        public virtual global::System.Boolean Resizable { get; set; }
        public virtual global::System.Boolean Maximizable { get; set; }
        public virtual global::System.Boolean Minimizable { get; set; }
        public virtual global::System.Boolean Closeable { get; set; }
        public virtual global::System.Boolean ShowInTaskbar { get; set; }
        public virtual global::System.Boolean Topmost { get; set; }
        public virtual global::Eto.Forms.WindowState WindowState { get; set; }
        public virtual global::Eto.Drawing.Rectangle RestoreBounds { get; set; }
        public virtual global::Eto.Forms.WindowStyle WindowStyle { get; set; }
        public virtual global::System.Single LogicalPixelSize { get; set; }
        public virtual global::System.Boolean MovableByWindowBackground { get; set; }
        public virtual global::System.Boolean AutoSize { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public class FormHandler : WpfWindow<System.Windows.Window, Eto.Forms.Form, Eto.Forms.Form.ICallback>, Eto.Forms.Form.IHandler
    {
        public virtual void Show() { }
        public virtual global::System.Boolean ShowActivated { get; set; }
        public virtual global::System.Boolean CanFocus { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public class HwndFormHandler : FormHandler
    {
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms
{
    public class DialogHandler : WpfWindow<System.Windows.Window, Eto.Forms.Dialog, Eto.Forms.Dialog.ICallback>, Eto.Forms.Dialog.IHandler
    {
        public DialogHandler() { }
        public DialogHandler(System.Windows.Window window) { Control = window; }
        public virtual void ShowModal() { }
        public virtual global::System.Threading.Tasks.Task ShowModalAsync() { return default; }
        public virtual void InsertDialogButton(global::System.Boolean @positive, global::System.Int32 @index, global::Eto.Forms.Button @item) { }
        public virtual void RemoveDialogButton(global::System.Boolean @positive, global::System.Int32 @index, global::Eto.Forms.Button @item) { }
        public virtual global::Eto.Forms.DialogDisplayMode DisplayMode { get; set; }
        public virtual global::Eto.Forms.Button DefaultButton { get; set; }
        public virtual global::Eto.Forms.Button AbortButton { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a plain stand-in application handler
// with no WPF types and no message loop (so it is made under Mono too): attaching makes the thread the
// one WinForms posts to, Invoke and AsyncInvoke run the action at once on the calling thread, and the modifiers are
// those of the Windows platform.
namespace Eto.Wpf.Forms
{
    public class ApplicationHandler : Eto.WidgetHandler<object, Eto.Forms.Application, Eto.Forms.Application.ICallback>, Eto.Forms.Application.IHandler
    {
        /// <summary>Attaching makes this thread, the UI thread whose modal waits pump WinForms messages, the one WinForms'
        /// synchronization contexts post to: under Mono they all post to the thread that made the domain's first WinForms
        /// control, which could otherwise be a worker (a message box asked from a process step), where nothing runs them.</summary>
        public virtual void Attach(global::System.Object @context) { _ = global::System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall; }
        public virtual void Run() { Callback.OnInitialized(Widget, global::System.EventArgs.Empty); }
        public virtual void Quit() { }
        public virtual void Open(global::System.String @url) { }
        public virtual void Invoke(global::System.Action @action) { action(); }
        public virtual void AsyncInvoke(global::System.Action @action) { action(); }
        public virtual void OnMainFormChanged() { }
        public virtual void Restart() { }
        public virtual void RunIteration() { }
        public virtual global::System.Boolean QuitIsSupported { get; set; }
        public virtual global::Eto.Forms.Keys CommonModifier { get; set; } = global::Eto.Forms.Keys.Control;
        public virtual global::Eto.Forms.Keys AlternateModifier { get; set; } = global::Eto.Forms.Keys.Alt;
        public virtual global::System.String BadgeLabel { get; set; }
        public virtual global::System.Boolean IsActive { get; set; }
        public virtual global::Eto.Forms.Theme Theme { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): shared state of the WPF element handlers.
namespace Eto.Wpf.Forms
{
    public static class WpfFrameworkElementHelper
    {
        /// <summary>Whether a mouse press on an element takes the mouse capture.</summary>
        public static bool ShouldCaptureMouse { get; set; }

        /// <summary>The WPF handler of the control, or null when it has none.</summary>
        public static IWpfFrameworkElement GetWpfFrameworkElement(this Eto.Forms.Control control)
        {
            return control?.Handler as IWpfFrameworkElement;
        }
    }
}
