/*
 * Serves as the generic base for a typed grid column. It holds the caption, width and a per-row
 * getter, plus optional per-row callbacks that the fluent methods store and return the same column
 * for chaining. The grid works with columns through the explicit IEtoGridColumn members, passing
 * rows and values as object, which are cast back to TObj and TCol. CreateGridColumn asks the
 * subclass for its cell-specific column, then applies caption, width, resizing and sortability.
 * Because those settings are copied at that point, configuration calls made afterwards do not
 * reach the created column.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public abstract class EtoGridColumn<TObj, TCol> : IEtoGridColumn
    {
        private readonly string caption;
        private readonly int width;
        private bool _fixedWidth;
        private bool _frozen;
        private bool _sortable;
        private Func<TObj, object> _sortKeyGetter;
        private readonly EtoGridConfig<TObj> container;
        protected readonly Func<TObj, TCol> getter;
        protected Action<TObj, TCol> _setter;
        private Func<TObj, bool> _isEditable;
        private Func<TObj, Color> _getForeColor;
        private Func<TObj, Color> _getBackColor;
        private Func<TObj, bool> _getIsBold;
        private Func<TObj, bool> _getIsStrikeout;
        private Func<TObj, string> _getToolTip;

        internal EtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, TCol> getter)
        {
            this.container = container;
            this.caption = caption;
            this.getter = getter;
            this.width = width;
            _fixedWidth = false;
            _sortable = false;
            _frozen = false;
            _getIsStrikeout = null;
            _sortKeyGetter = null;
            _getForeColor = null;
            _getBackColor = null;
            _isEditable = null;
            _getIsBold = null;
            _setter = null;
        }

        public virtual EtoGridColumn<TObj, TCol> Set(Action<TObj, TCol> setter)
        {
            // A null setter is rejected. HasSetter, IsEditable and the subclasses' Editable flags
            // all depend on this field being non-null.
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
            _setter = setter;
            return this;
        }

        public EtoGridColumn<TObj, TCol> FixedWidth(bool fixedWidth)
        {
            _fixedWidth = fixedWidth;
            return this;
        }

        /// <summary>
        /// The sort itself is handled by the container. This only forwards the column and
        /// direction, then returns the column for chaining.
        /// </summary>
        public EtoGridColumn<TObj, TCol> Sort(bool ascending)
        {
            container.Sort(this, ascending);
            return this;
        }

        public EtoGridColumn<TObj, TCol> Sortable(bool sortable)
        {
            _sortable = sortable;
            return this;
        }

        /// <summary>
        /// A null key getter also switches sorting off. A non-null one switches it on, overriding
        /// an earlier Sortable(false).
        /// </summary>
        public EtoGridColumn<TObj, TCol> SortableBy([Zenranix.Common.CanBeNull] Func<TObj, object> sortKeyGetter)
        {
            _sortKeyGetter = sortKeyGetter;
            _sortable = sortKeyGetter != null;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Frozen(bool frozen)
        {
            _frozen = frozen;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Editable(Func<TObj, bool> isEditable)
        {
            _isEditable = isEditable;
            return this;
        }

        public EtoGridColumn<TObj, TCol> ForeColor(Func<TObj, Color> getForeColor)
        {
            _getForeColor = getForeColor;
            return this;
        }

        public EtoGridColumn<TObj, TCol> BackColor(Func<TObj, Color> getBackColor)
        {
            _getBackColor = getBackColor;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Bold(Func<TObj, bool> getIsBold)
        {
            _getIsBold = getIsBold;
            return this;
        }

        public bool IsBold(object obj)
        {
            // When no Bold callback was set, the cell is not bold. The object must be a TObj or
            // the cast throws.
            return _getIsBold?.Invoke((TObj)obj) ?? false;
        }

        public Color? GetForeColor(object obj)
        {
            // Null means no foreground color callback was configured for this column.
            return _getForeColor?.Invoke((TObj)obj);
        }

        public EtoGridColumn<TObj, TCol> Strikeout(Func<TObj, bool> getIsStrikeout)
        {
            _getIsStrikeout = getIsStrikeout;
            return this;
        }

        public EtoGridColumn<TObj, TCol> ToolTip(Func<TObj, string> getToolTip)
        {
            _getToolTip = getToolTip;
            return this;
        }
        
        object IEtoGridColumn.GetValue(object obj)
        {
            return getter((TObj)obj);
        }

        bool IEtoGridColumn.HasSetter => _setter != null;

        void IEtoGridColumn.SetValue(object obj, object value)
        {
            // The value must be a TCol for the cast to succeed. Without a setter, the call does
            // nothing.
            _setter?.Invoke((TObj)obj, (TCol)value);
        }

        public virtual bool IsEditable(TObj obj)
        {
            return IsEditable(obj, true);
        }

        /// <summary>
        /// If no Editable predicate is set, every row counts as editable. For example, with no
        /// predicate and no setter, the result is true when takeSetterIntoAccount is false (as for
        /// button cells) and false when it is true.
        /// </summary>
        protected bool IsEditable(TObj obj, bool takeSetterIntoAccount)
        {
            bool editable = _isEditable == null || _isEditable(obj);
            if (!takeSetterIntoAccount)
            {
                return editable;
            }
            return _setter != null && editable;
        }

        void IEtoGridColumn.ProcessCell(object obj, Cell cell)
        {
        }

        Utility.Result IEtoGridColumn.ValidateValue(string value)
        {
            return DoValidateValue(value);
        }

        protected virtual Utility.Result DoValidateValue(string value)
        {
            return Utility.Result.Success();
        }

        void IEtoGridColumn.ExecuteClickAction(object obj)
        {
        }

        /// <summary>
        /// Each call builds a new column and replaces Column. Column stays null until this runs.
        /// </summary>
        SortableEtoGridColumn IEtoGridColumn.CreateGridColumn()
        {
            Column = CreateColumn();

            Column.HeaderText = caption;
            Column.Width = width;
            // Resizable is only ever set to false here. When FixedWidth was not requested, the
            // column keeps its default resizing.
            if (_fixedWidth)
            {
                Column.Resizable = false;
            }
            Column.Sortable = _sortable;

            return Column;
        }

        /// <summary>
        /// Without a custom sort key, rows sort by the column's raw value from the getter.
        /// </summary>
        object IEtoGridColumn.GetSortKey(object obj)
        {
            if (_sortKeyGetter != null)
            {
                return _sortKeyGetter((TObj)obj);
            }
            return getter((TObj)obj);
        }

        public SortableEtoGridColumn Column { get; private set; }

        protected abstract SortableEtoGridColumn CreateColumn();
    }
}
