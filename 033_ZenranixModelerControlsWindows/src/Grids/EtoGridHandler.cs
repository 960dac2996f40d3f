/*
 * Extends Eto's WPF grid handler with a row selection mode, Ctrl+C copying of selected cell text,
 * a row style driven by each row's data item, and per-cell formatting. Initialize wires up the
 * copy binding, the clipboard hook and the row style once. FormatCell then runs for each cell
 * after Eto's own formatting and adjusts the selected-cell foreground and the image bounds.
 * ToolTipVisibilityConverter feeds the row tooltip trigger.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Cells;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Grids
{
    [PlatformHandler(typeof(IEtoGridHandler))]
    public class EtoGridHandler : GridViewHandler, IEtoGridHandler
    {
        public bool FullRowSelect
        {
            // Only FullRow reads as true, so any other selection unit reports false; setting false
            // always selects Cell mode.
            get => Control.SelectionUnit == DataGridSelectionUnit.FullRow;
            set => Control.SelectionUnit = value ? DataGridSelectionUnit.FullRow : DataGridSelectionUnit.Cell;
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Binding Ctrl+C to ApplicationCommands.Copy makes the DataGrid copy its selection,
            // which raises CopyingRowClipboardContent once for each copied row.
            Control.InputBindings.Add(new KeyBinding(ApplicationCommands.Copy, Key.C, ModifierKeys.Control));
            Control.CopyingRowClipboardContent += OnCopyingRowClipboardContent;
            // RowStyle is assigned outright, so any row style set before this point is replaced.
            Control.RowStyle = GetRowStyle();
        }

        private static Style GetRowStyle()
        {
            // Binding paths resolve against each row's data item. A row whose IsReadOnly is true
            // gets IsEnabled false.
            var readOnlyBinding = new Binding { Path = new PropertyPath("IsReadOnly") };
            var isReadOnlyTrigger = new DataTrigger { Binding = readOnlyBinding, Value = true };
            isReadOnlyTrigger.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));

            var rowStyle = new Style(typeof(DataGridRow))
            {
                Triggers = { isReadOnlyTrigger }
            };

            // The converter yields true only for a non-empty string. Null or non-string values
            // yield Visibility.Collapsed, which never equals the trigger's true, so those rows get
            // no tooltip.
            var tooltipBinding = new Binding { Path = new PropertyPath("ToolTipText") };
            var tooltipConverter = new ToolTipVisibilityConverter();
            tooltipBinding.Converter = tooltipConverter;
            
            // The tooltip content is a TextBlock bound to the same ToolTipText path, so its text
            // comes from the row's data item.
            var tooltipTemplate = new TextBlock();
            tooltipTemplate.SetBinding(TextBlock.TextProperty, new Binding("ToolTipText"));

            var tooltipTrigger = new DataTrigger { Binding = tooltipBinding, Value = true };
            tooltipTrigger.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, tooltipTemplate));
            
            rowStyle.Triggers.Add(tooltipTrigger);
            // Without this setter, rows disabled by the IsReadOnly trigger would not show their
            // tooltip.
            rowStyle.Setters.Add(new Setter(ToolTipService.ShowOnDisabledProperty, true));

            return rowStyle;
        }

        /// <summary>
        /// Replaces the default row content with the text of this row's selected cells, in whatever order
        /// SelectedCells lists them; cells whose content is not a TextBlock copy as empty strings.
        /// </summary>
        private static void OnCopyingRowClipboardContent(object sender, DataGridRowClipboardEventArgs e)
        {
            if (sender is not DataGrid dataGrid)
            {
                return;
            }

            // The default row content is cleared first, so only the cells added below reach the
            // clipboard.
            e.ClipboardRowContent.Clear();

            foreach (DataGridCellInfo cellInfo in dataGrid.SelectedCells)
            {
                // SelectedCells spans every row, but this event is raised for one row at a time.
                // Cells from other rows are added when the event runs for their own row.
                if (!Equals(cellInfo.Item, e.Item))
                {
                    continue;
                }

                var column = cellInfo.Column;
                var item = cellInfo.Item;
                var value = column.GetCellContent(item);
                var content = new DataGridClipboardCellContent(item, column,
                    (value as TextBlock)?.Text ?? string.Empty);
                e.ClipboardRowContent.Add(content);
            }
        }

        /// <summary>
        /// NaN is WPF's unset length, so only the default width of 100 is fixed and the height is
        /// left to layout.
        /// </summary>
        protected override System.Windows.Size DefaultSize => new System.Windows.Size(100, double.NaN);
        
        public override void FormatCell(IGridColumnHandler column, ICellHandler cell, FrameworkElement element, DataGridCell gridcell,
            object dataItem)
        {
            // Eto's formatting runs first. The foreground step below reads the local Foreground
            // that this formatting may have set.
            base.FormatCell(column, cell, element, gridcell, dataItem);
            SetDataGridCellForeground(gridcell);
            SetMaxImageSize(cell, gridcell);
        }

        private static void SetDataGridCellForeground(DataGridCell gridcell)
        {
            // Change dynamically how the foreground of a grid cell should be displayed not just when a cell is selected
            // (which was possible), but also when it becomes selected.
            if (gridcell.ReadLocalValue(System.Windows.Controls.Control.ForegroundProperty) == DependencyProperty.UnsetValue)
            {
                return;
            }

            // The new style is BasedOn the current one, so its existing setters and triggers still
            // apply. When the cell has no style, a bare Style is used instead.
            var style = gridcell.Style;
            var styleSetters = style != null ? new Style(style.TargetType, style) : new Style();
            // The cell's current foreground becomes a style setter and serves as the normal
            // colour. The trigger below overrides it with white only while the cell is selected
            // and its grid's selection is active.
            styleSetters.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, gridcell.Foreground));

            var foregroundSelectionColorTrigger = new MultiTrigger();
            foregroundSelectionColorTrigger.Conditions.Add(
                new Condition(DataGridCell.IsSelectedProperty, true));
            foregroundSelectionColorTrigger.Conditions.Add(
                new Condition(Selector.IsSelectionActiveProperty, true));
            foregroundSelectionColorTrigger.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, Brushes.White));
            styleSetters.Triggers.Add(foregroundSelectionColorTrigger);

            // The local value must be cleared, because a local Foreground outranks style setters
            // and triggers, and the white trigger would otherwise never show.
            gridcell.SetValue(System.Windows.Controls.Control.ForegroundProperty, DependencyProperty.UnsetValue);
            gridcell.Style = styleSetters;
        }

        private static void SetMaxImageSize(ICellHandler cellHandler, DataGridCell dataGridCell)
        {
            if (cellHandler is ImageViewCellHandler imageViewCellHandler)
            { 
                if (dataGridCell.Content is Image image)
                {
                    // Unboxing requires the widget's Properties to hold an Eto Size under
                    // MaxImageSize. A missing entry unboxes null and throws, and a value of
                    // another type throws an invalid cast.
                    var maxImageSize = (Eto.Drawing.Size)imageViewCellHandler.Widget.Properties["MaxImageSize"];
                        
                    image.MaxWidth = maxImageSize.Width;
                    image.MaxHeight = maxImageSize.Height;

                    // Add a margin around image not to obstruct cell borders
                    image.Margin = new Thickness(1);
                }
            }
        }
    }

    /// <summary>
    /// Converter for the row tooltip trigger. It returns a bool for string input and
    /// Visibility.Collapsed for anything else, so the trigger must compare its result against true.
    /// </summary>
    public class ToolTipVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string s)
            {
                return !string.IsNullOrEmpty(s);
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null!;
        }
    }
}
