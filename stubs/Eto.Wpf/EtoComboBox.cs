// Stand-in for Eto.Wpf (not served): the WPF combo box Eto.Wpf's drop-down handlers are built on,
// which the parts subclass; it keeps the handler it belongs to.
namespace Eto.Wpf.Forms.Controls
{
    public class EtoComboBox : System.Windows.Controls.ComboBox
    {
        public object Handler { get; set; }
    }
}
