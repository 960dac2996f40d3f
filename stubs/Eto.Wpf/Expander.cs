// Stand-in for Eto.Wpf (the Eto.Forms WPF platform, not served): the expander handler, over a WPF
// Expander that keeps the expanded state; header and content are kept as set.
namespace Eto.Wpf.Forms.Controls
{
    public class ExpanderHandler : WpfPanel<System.Windows.Controls.Expander, Eto.Forms.Expander, Eto.Forms.Expander.ICallback>, Eto.Forms.Expander.IHandler
    {
        public ExpanderHandler()
        {
            Control = new EtoExpander { Handler = this };
        }

        public virtual global::System.Boolean Expanded
        {
            get => Control.IsExpanded;
            set => Control.IsExpanded = value;
        }

        public virtual global::Eto.Forms.Control Header { get; set; }
    }
}
