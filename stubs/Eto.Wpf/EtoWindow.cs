// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the WPF window class Eto's form
// handlers use as their native control; a plain System.Windows.Window.
namespace Eto.Wpf.Forms
{
    public class EtoWindow : System.Windows.Window
    {
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the helpers that give the WPF control
// behind an Eto widget.
namespace Eto.Forms
{
    public static class WpfHelpers
    {
        public static System.Windows.Window ToNative(this Eto.Forms.Window window, bool attach = false)
        {
            return window.ControlObject as System.Windows.Window;
        }

        public static System.Windows.FrameworkElement ToNative(this Eto.Forms.Control control, bool attach = false)
        {
            return control.ControlObject as System.Windows.FrameworkElement;
        }
    }
}
