/*
 * Defines the per-column contract a grid uses to read, sort, write, validate and style the values
 * of each row object, and to build its Eto column. Members marked CanBeNull may return null for a
 * given row, so callers must handle a missing value, sort key, font, color or tool tip. A second
 * namespace holds the enum that selects when read-only cells get marked.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public interface IEtoGridColumn
    {
        event EventHandler CellValueChanged;

        bool IsGridEditable { get; set; }

        bool HasSetter { get; }

        [CanBeNull]
        SortableEtoGridColumn Column { get; }

        [CanBeNull]
        object GetValue(object obj);

        [CanBeNull]
        object GetSortKey(object obj);

        void SetValue(object obj, object value);

        void ExecuteClickAction(object obj);

        void ProcessCell(object obj, Cell cell);

        /// <summary>
        /// Takes the value as text and reports the outcome as a Result.
        /// </summary>
        Result ValidateValue(string value);

        [CanBeNull]
        Font GetFont(object obj);

        [CanBeNull]
        Color? GetBackColor(object obj);

        [CanBeNull]
        Color? GetForeColor(object obj);

        [CanBeNull]
        LocalizableString GetToolTip(object obj);

        /// <summary>
        /// Marked NotNull, unlike the Column property, which may be null.
        /// </summary>
        [NotNull]
        SortableEtoGridColumn CreateGridColumn();
    }
}

namespace Zenranix.Modeler.Controls.Grids
{
    /// <summary>
    /// Never is zero, so it is the default value of this enum.
    /// </summary>
    public enum ReadOnlyCellMarkMode
    {
        Never, Conditional, Always
    }
}
