// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Cells
{
    public class CheckBoxCellHandler : Eto.WidgetHandler<System.Windows.Controls.DataGridCheckBoxColumn, Eto.Forms.CheckBoxCell>, Eto.Forms.CheckBoxCell.IHandler
    {

    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Cells
{
    public class TextBoxCellHandler : Eto.WidgetHandler<System.Windows.Controls.DataGridTextColumn, Eto.Forms.TextBoxCell>, Eto.Forms.TextBoxCell.IHandler
    {
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.VerticalAlignment VerticalAlignment { get; set; }
        public virtual global::Eto.Forms.AutoSelectMode AutoSelectMode { get; set; }
    }
}

