// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the expand/collapse toggle that Eto's
// WPF tree grid puts in front of each row; a plain WPF ToggleButton here.
namespace Eto.Wpf.CustomControls.TreeGridView
{
    public class TreeToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}
