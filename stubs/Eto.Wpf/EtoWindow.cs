// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the WPF window class Eto's form
// handlers use as their native control; a plain System.Windows.Window.
namespace Eto.Wpf.Forms
{
    public class EtoWindow : System.Windows.Window
    {
    }
}
