// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): the grid handlers over a WPF data grid
// (an EtoDataGrid made when first asked for, at the handler's default size). They keep the values set on
// them; a cell's content is set up and formatted as it comes (the stand-in adds no tree toggles).
namespace Eto.Wpf.Forms.Controls
{
    /// <summary>The handler of a grid column, as the grid handlers are told of it.</summary>
    public interface IGridColumnHandler
    {
    }

    public abstract class GridHandler<TWidget, TCallback> : WpfControl<System.Windows.Controls.DataGrid, TWidget, TCallback>, Eto.Forms.Grid.IHandler where TWidget : Eto.Forms.Grid where TCallback : Eto.Forms.Grid.ICallback
    {
        protected override System.Windows.Controls.DataGrid CreateControl()
        {
            return new EtoDataGrid { Handler = this, Width = DefaultSize.Width, Height = DefaultSize.Height };
        }

        /// <summary>The content a cell of the column shows: the default content as it is.</summary>
        public virtual System.Windows.FrameworkElement SetupCell(IGridColumnHandler column, System.Windows.FrameworkElement defaultContent, System.Windows.Controls.DataGridCell cell)
        {
            return defaultContent;
        }

        /// <summary>Formats a cell's content for its data item (the stand-in leaves it as it is).</summary>
        public virtual void FormatCell(IGridColumnHandler column, Eto.Wpf.Forms.Cells.ICellHandler cell, System.Windows.FrameworkElement element, System.Windows.Controls.DataGridCell gridcell, object dataItem) { }

        public virtual void SelectRow(global::System.Int32 @row) { }
        public virtual void UnselectRow(global::System.Int32 @row) { }
        public virtual void SelectAll() { }
        public virtual void UnselectAll() { }
        public virtual void BeginEdit(global::System.Int32 @row, global::System.Int32 @column) { }
        public virtual global::System.Boolean CommitEdit() { return default; }
        public virtual global::System.Boolean CancelEdit() { return default; }
        public virtual void ScrollToRow(global::System.Int32 @row) { }
        public virtual global::System.Boolean ShowHeader { get; set; }
        public virtual global::System.Int32 RowHeight { get; set; }
        public virtual global::System.Boolean AllowColumnReordering { get; set; }
        public virtual global::System.Boolean AllowMultipleSelection { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.Int32> SelectedRows { get; set; }
        public virtual global::Eto.Forms.GridLines GridLines { get; set; }
        public virtual global::Eto.Forms.BorderType Border { get; set; }
        public virtual global::System.Boolean IsEditing { get; set; }
        public virtual global::System.Boolean AllowEmptySelection { get; set; }
    }

    public class GridViewHandler : GridHandler<Eto.Forms.GridView, Eto.Forms.GridView.ICallback>, Eto.Forms.GridView.IHandler
    {
        public virtual void ReloadData(global::System.Collections.Generic.IEnumerable<global::System.Int32> @rows) { }
        public virtual global::Eto.Forms.GridCell GetCellAt(global::Eto.Drawing.PointF @location) { return default; }
        public virtual global::Eto.Forms.GridViewDragInfo GetDragInfo(global::Eto.Forms.DragEventArgs @args) { return default; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.Object> DataStore { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.Object> SelectedItems { get; set; }
    }
}
