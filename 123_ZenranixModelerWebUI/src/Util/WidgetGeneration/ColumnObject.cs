using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetGeneration
{
    /// <summary>
    /// One column of a data grid 2 widget: the widget object of an item of its "columns" property,
    /// with the values of the column's properties by their keys. A value is null when the column's
    /// type has no property of that key.
    /// </summary>
    public class ColumnObject
    {
        public ColumnObject(WidgetObject widgetObject)
        {
            Column = widgetObject;
        }

        /// <summary>
        /// The column's widget object, as it is added to the grid's columns.
        /// </summary>
        public WidgetObject Column { get; }

        public WidgetValue content => GetValue(nameof(content));

        public WidgetValue showContentAs => GetValue(nameof(showContentAs));

        public WidgetValue attribute => GetValue(nameof(attribute));

        public WidgetValue hidable => GetValue(nameof(hidable));

        public WidgetValue header => GetValue(nameof(header));

        public WidgetValue filter => GetValue(nameof(filter));

        public WidgetValue sortable => GetValue(nameof(sortable));

        public WidgetValue alignment => GetValue(nameof(alignment));

        public WidgetValue dynamicText => GetValue(nameof(dynamicText));

        public WidgetValue columnWidth => GetValue(nameof(columnWidth));

        public WidgetValue columnSize => GetValue(nameof(columnSize));

        private WidgetValue GetValue(string key)
        {
            return Column.ResolveProperty(key)?.Value;
        }
    }
}
