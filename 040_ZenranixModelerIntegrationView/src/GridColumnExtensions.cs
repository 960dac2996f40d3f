/*
 * Adds a Deprecated extension to Eto grid columns. For each row that the callback marks
 * deprecated, it sets the deprecation background colour and a tooltip. It strikes the text through
 * only when strikeout is also true. It returns the same column so calls can be chained.
 */
using System;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Theming;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Grids.Columns;

namespace Zenranix.Modeler.Integration.View
{
    static class GridColumnExtensions
    {
        public static EtoGridColumn<TObj, TCol> Deprecated<TObj, TCol>(this EtoGridColumn<TObj, TCol> column,
            Func<TObj, bool> getIsDeprecated,
            bool strikeout = false)
            where TObj : class
        {
            column
                .Strikeout(op => strikeout && getIsDeprecated(op))
                .BackColor(op => getIsDeprecated(op) ? ColorScheme.Text.Deprecation : ColorScheme.Text.Light)
                .ToolTip(op => getIsDeprecated(op) ? "This operation has been marked as deprecated" : string.Empty);
            
            return column;
        }
    }
}
