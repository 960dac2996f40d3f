// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class PanelHandler : WpfPanel<System.Windows.Controls.Border, Eto.Forms.Panel, Eto.Forms.Panel.ICallback>
    {

    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class ScrollableHandler : WpfPanel<System.Windows.Controls.Border, Eto.Forms.Scrollable, Eto.Forms.Scrollable.ICallback>, Eto.Forms.Scrollable.IHandler
    {
        public virtual void UpdateScrollSizes() { }
        public virtual global::Eto.Drawing.Point ScrollPosition { get; set; }
        public virtual global::Eto.Drawing.Size ScrollSize { get; set; }
        public virtual global::Eto.Forms.BorderType Border { get; set; }
        public virtual global::Eto.Drawing.Rectangle VisibleRect { get; set; }
        public virtual global::System.Boolean ExpandContentWidth { get; set; }
        public virtual global::System.Boolean ExpandContentHeight { get; set; }
        public virtual global::System.Single MinimumZoom { get; set; }
        public virtual global::System.Single MaximumZoom { get; set; }
        public virtual global::System.Single Zoom { get; set; }
        public virtual System.Windows.Controls.ContentControl ContentControl { get; set; } = new System.Windows.Controls.ScrollViewer();
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class TextBoxHandler : WpfControl<System.Windows.Controls.TextBox, Eto.Forms.TextBox, Eto.Forms.TextBox.ICallback>, Eto.Forms.TextBox.IHandler
    {
        public virtual void SelectAll() { }
        public virtual global::System.Int32 GetCharacterIndex(global::Eto.Drawing.PointF @location) { return default; }
        public virtual global::System.Boolean ReadOnly { get; set; }
        public virtual global::System.Int32 MaxLength { get; set; }
        public virtual global::System.String PlaceholderText { get; set; }
        public virtual global::System.Int32 CaretIndex { get; set; }
        public virtual global::Eto.Forms.Range<global::System.Int32> Selection { get; set; }
        public virtual global::System.Boolean ShowBorder { get; set; }
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.AutoSelectMode AutoSelectMode { get; set; }
        public virtual global::System.Boolean AlwaysShowSelection { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class PasswordBoxHandler : WpfControl<System.Windows.Controls.PasswordBox, Eto.Forms.PasswordBox, Eto.Forms.PasswordBox.ICallback>, Eto.Forms.PasswordBox.IHandler
    {
        public virtual global::System.Boolean ReadOnly { get; set; }
        public virtual global::System.Int32 MaxLength { get; set; }
        public virtual global::System.Char PasswordChar { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class ButtonHandler : WpfControl<System.Windows.Controls.Button, Eto.Forms.Button, Eto.Forms.Button.ICallback>, Eto.Forms.Button.IHandler
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }
        public virtual global::Eto.Forms.ButtonImagePosition ImagePosition { get; set; }
        public virtual global::System.Boolean ImageNextToText { get; set; }
        public virtual global::Eto.Drawing.Size MinimumSize { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
        private System.Windows.Controls.Label labelPart;
        private System.Windows.Controls.Image imagePart;
        // the WPF parts of the button's content (its text and its image), made when first asked for
        public System.Windows.Controls.Label LabelPart => labelPart ??= new System.Windows.Controls.Label();
        public System.Windows.Controls.Image ImagePart => imagePart ??= new System.Windows.Controls.Image();
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class LabelHandler : WpfControl<System.Windows.Controls.Label, Eto.Forms.Label, Eto.Forms.Label.ICallback>, Eto.Forms.Label.IHandler
    {
        public virtual global::Eto.Forms.TextAlignment TextAlignment { get; set; }
        public virtual global::Eto.Forms.VerticalAlignment VerticalAlignment { get; set; }
        public virtual global::Eto.Forms.WrapMode Wrap { get; set; }
        public virtual global::Eto.Forms.TextTrimming Trimming { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
        public virtual global::System.Boolean UseMnemonic { get; set; }
        public virtual global::System.Boolean AlwaysShowMnemonic { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class LinkButtonHandler : WpfFrameworkElement<System.Windows.Controls.TextBlock, Eto.Forms.LinkButton, Eto.Forms.LinkButton.ICallback>, Eto.Forms.LinkButton.IHandler
    {
        public virtual System.Windows.Documents.Hyperlink Hyperlink { get; set; } = new System.Windows.Documents.Hyperlink();
        public virtual global::Eto.Drawing.Color DisabledTextColor { get; set; }
        public virtual global::Eto.Forms.WrapMode Wrap { get; set; }
        public virtual global::Eto.Forms.TextTrimming Trimming { get; set; }
        public virtual global::System.String Text { get; set; }
        public virtual global::Eto.Drawing.Color TextColor { get; set; }
        public virtual global::Eto.Drawing.Font Font { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class ImageViewHandler : WpfFrameworkElement<System.Windows.Controls.Image, Eto.Forms.ImageView, Eto.Forms.ImageView.ICallback>, Eto.Forms.ImageView.IHandler
    {
        public virtual global::Eto.Drawing.Image Image { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class TreeGridViewHandler : GridHandler<Eto.Forms.TreeGridView, Eto.Forms.TreeGridView.ICallback>, Eto.Forms.TreeGridView.IHandler
    {
        public virtual void ReloadData() { }
        public virtual void ReloadItem(global::Eto.Forms.ITreeGridItem @item, global::System.Boolean @reloadChildren) { }
        public virtual global::Eto.Forms.TreeGridCell GetCellAt(global::Eto.Drawing.PointF @location) { return default; }
        public virtual global::Eto.Forms.TreeGridViewDragInfo GetDragInfo(global::Eto.Forms.DragEventArgs @args) { return default; }
        public virtual global::Eto.Forms.ITreeGridStore<global::Eto.Forms.ITreeGridItem> DataStore { get; set; }
        public virtual global::Eto.Forms.ITreeGridItem SelectedItem { get; set; }
        public virtual global::System.Collections.Generic.IEnumerable<global::System.Object> SelectedItems { get; set; }
    }
}

// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Forms.Controls
{
    public class GridColumnHandler : Eto.WidgetHandler<System.Windows.Controls.DataGridColumn, Eto.Forms.GridColumn>, Eto.Forms.GridColumn.IHandler, IGridColumnHandler
    {
        public virtual global::System.String HeaderText { get; set; }
        public virtual global::System.Boolean Resizable { get; set; }
        public virtual global::System.Boolean Sortable { get; set; }
        public virtual global::System.Boolean AutoSize { get; set; }
        public virtual global::System.Int32 Width { get; set; }
        public virtual global::Eto.Forms.Cell DataCell { get; set; }
        public virtual global::System.Boolean Editable { get; set; }
        public virtual global::System.Boolean Visible { get; set; }
        public virtual global::System.Boolean Expand { get; set; }
        public virtual global::Eto.Forms.TextAlignment HeaderTextAlignment { get; set; }
        public virtual global::System.Int32 MinWidth { get; set; }
        public virtual global::System.Int32 MaxWidth { get; set; }
        public virtual global::System.Int32 DisplayIndex { get; set; }
        public virtual global::System.String HeaderToolTip { get; set; }
        public virtual global::Eto.Forms.IIndirectBinding<global::System.String> CellToolTipBinding { get; set; }
    }
}

