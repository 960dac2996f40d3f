// Stand-in for Eto.Wpf (not served): the WPF combo box Eto.Wpf's drop-down handlers are built on,
// which the parts subclass; it keeps the handler it belongs to.
namespace Eto.Wpf.Forms.Controls
{
    public class EtoComboBox : System.Windows.Controls.ComboBox
    {
        public object Handler { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class DropDownHandler<TControl, TWidget, TCallback> : WpfControl<TControl, TWidget, TCallback>, Eto.Forms.DropDown.IHandler where TControl : EtoComboBox, new() where TWidget : Eto.Forms.DropDown where TCallback : Eto.Forms.DropDown.ICallback
    {
        public DropDownHandler()
        {
            Control = new TControl { Handler = this };
        }

        public virtual global::System.Collections.Generic.IEnumerable<global::System.Object> DataStore { get; set; }
        public virtual global::System.Int32 SelectedIndex { get; set; } = -1;
        public virtual global::Eto.Forms.IIndirectBinding<global::System.String> ItemTextBinding { get; set; }
        public virtual global::Eto.Forms.IIndirectBinding<global::System.String> ItemKeyBinding { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean ShowBorder { get; set; }
    }
}
