// Stand-in for Eto.Wpf (not served): the extensions that hand out the WPF object behind an Eto
// control or window.
namespace Eto.Forms
{
    public static class WpfHelpers
    {
        public static System.Windows.FrameworkElement ToNative(this Control control, bool attach = false)
            => control?.ControlObject as System.Windows.FrameworkElement;

        public static System.Windows.Window ToNative(this Window window)
            => window?.ControlObject as System.Windows.Window;
    }
}
