namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A platform window (WPF or WinForms) seen through its native handle (IWin32Window.Handle), used
    /// as a dialog owner, also by WinForms' ShowDialog.
    /// </summary>
    public interface INativeWindow : System.Windows.Forms.IWin32Window
    {
    }
}
