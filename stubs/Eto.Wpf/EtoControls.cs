// Stand-in for Eto.Wpf (not served): the WPF controls Eto.Wpf's handlers are built on, which the
// parts subclass; each keeps the handler it belongs to.
namespace Eto.Wpf.Forms.Controls
{
    public class EtoDataGrid : System.Windows.Controls.DataGrid
    {
        public object Handler { get; set; }
    }

    public class EtoLabel : System.Windows.Controls.Label
    {
        public object Handler { get; set; }
    }

    public class EtoButton : System.Windows.Controls.Button
    {
        public object Handler { get; set; }
    }

    public class EtoExpander : System.Windows.Controls.Expander
    {
        public object Handler { get; set; }
    }
}
