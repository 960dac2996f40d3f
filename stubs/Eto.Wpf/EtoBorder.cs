// Stand-in for Eto.Wpf (not served): the WPF border Eto.Wpf's handlers wrap some controls in (the
// password box among them); it keeps the handler it belongs to.
namespace Eto.Wpf.Forms
{
    public class EtoBorder : System.Windows.Controls.Border
    {
        public object Handler { get; set; }
    }
}
