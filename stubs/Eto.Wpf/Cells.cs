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


// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the base of the cell handlers over a WPF
// data grid column; the content of a cell is set up as it comes.
namespace Eto.Wpf.Forms.Cells
{
    /// <summary>The handler of a grid cell, as the grid handlers are told of it.</summary>
    public interface ICellHandler
    {
    }

    public abstract class CellHandler<TControl, TWidget, TCallback> : Eto.WidgetHandler<TControl, TWidget, TCallback>, Eto.Forms.Cell.IHandler, ICellHandler where TControl : System.Windows.Controls.DataGridColumn where TWidget : Eto.Forms.Cell
    {
        /// <summary>The content a cell of this column shows: the element the column made for it.</summary>
        public System.Windows.FrameworkElement SetupCell(System.Windows.FrameworkElement element, System.Windows.Controls.DataGridCell cell)
        {
            return element;
        }
    }

    public class ImageViewCellHandler : CellHandler<System.Windows.Controls.DataGridTemplateColumn, Eto.Forms.ImageViewCell, Eto.Forms.ImageViewCell.ICallback>, Eto.Forms.ImageViewCell.IHandler
    {
        public virtual global::Eto.Drawing.ImageInterpolation ImageInterpolation { get; set; }
    }
}
