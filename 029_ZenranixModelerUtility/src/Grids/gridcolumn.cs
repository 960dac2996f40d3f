/*
 * A typed column definition for a grid of TObj rows. A getter given at construction reads each
 * row's TCol value, and chained calls add an optional setter plus per-row delegates for
 * editability, colours, font style, tooltip and sort index. Each chained call returns the same
 * instance. The grid reaches the column through IGridColumn: CreateDataGridViewColumn copies
 * caption, width and flags into a new DataGridViewColumn tagged with this object, GetValue and
 * SetValue cast the untyped row and value before calling the delegates, and ProcessCell applies
 * the style delegates to one cell. Sort stores nothing here and forwards to the owning GridConfig.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.Grids
{
    public abstract class GridColumn<TObj, TCol> : IGridColumn
    {
        #region Public/internal methods

        /// <summary>
        /// Assigning a setter is what makes the column writable. Without one, HasSetter is false,
        /// SetValue drops values, IsEditable(obj) returns false and the built column is ReadOnly.
        /// The method is virtual, so derived columns can add their own handling.
        /// </summary>
        public virtual GridColumn<TObj, TCol> Set(Action<TObj, TCol> setter)
        {
            Validate.ArgumentNotNull(setter, "setter");
            _setter = setter;
            return this;
        }

        #endregion

        #region Additional customizings

        public GridColumn<TObj, TCol> FixedWidth(bool fixedWidth = true)
        {
            _fixedWidth = fixedWidth;
            return this;
        }

        public GridColumn<TObj, TCol> Sort(bool ascending = true)
        {
            // The sort column and direction are recorded on the owning config, which holds a
            // single sort column, so calling this on another column replaces the earlier choice.
            container.Sort(this, ascending);
            return this;
        }

        /// <summary>
        /// Supplying an index function is what makes HasCustomSorting true and lets CompareObjects
        /// run; without it CompareObjects throws.
        /// </summary>
        public GridColumn<TObj, TCol> SortByIndex(Func<TObj, int> getSortIndex)
        {
            _getSortIndex = getSortIndex;
            return this;
        }

        public GridColumn<TObj, TCol> Frozen(bool frozen = true)
        {
            _frozen = frozen;
            return this;
        }

        public GridColumn<TObj, TCol> WrapContents(bool wrapContents)
        {
            _wrapContents = wrapContents;
            return this;
        }

        #endregion

        #region Optional params

        public GridColumn<TObj, TCol> Editable(Func<TObj, bool> isEditable)
        {
            _isEditable = isEditable;
            return this;
        }

        public GridColumn<TObj, TCol> ForeColor(Func<TObj, Color> getForeColor)
        {
            _getForeColor = getForeColor;
            return this;
        }

        public GridColumn<TObj, TCol> BackColor(Func<TObj, Color> getBackColor)
        {
            _getBackColor = getBackColor;
            return this;
        }

        public GridColumn<TObj, TCol> Bold(Func<TObj, bool> getIsBold)
        {
            _getIsBold = getIsBold;
            return this;
        }

        public GridColumn<TObj, TCol> Strikeout(Func<TObj, bool> getIsStrikeout)
        {
            _getIsStrikeout = getIsStrikeout;
            return this;
        }

        public GridColumn<TObj, TCol> ToolTip(Func<TObj, string> getToolTip)
        {
            _getToolTip = getToolTip;
            return this;
        }

        #endregion

        #region Private/internal fields

        /// <summary>
        /// Caption, width, getter and container are fixed at construction. The underscore fields
        /// are optional and stay false or null until a chained call sets them, and a null delegate
        /// means that feature is not applied.
        /// </summary>
        private readonly string caption;
        private readonly int width;
        private bool _fixedWidth = false;
        private bool _frozen = false;
        private bool _wrapContents = false;
        private readonly Func<TObj, TCol> getter;
        private Action<TObj, TCol> _setter = null;
        private Func<TObj, bool> _isEditable = null;
        private Func<TObj, Color> _getForeColor = null;
        private Func<TObj, Color> _getBackColor = null;
        private Func<TObj, bool> _getIsBold = null;
        private Func<TObj, bool> _getIsStrikeout = null;
        private Func<TObj, string> _getToolTip = null;
        private Func<TObj, int> _getSortIndex;

        private readonly GridConfig<TObj> container;
        #endregion

        #region Internals

        protected abstract DataGridViewColumn CreateColumn();

        /// <summary>
        /// Internal so columns are created through GridConfig's Add methods, which check caption,
        /// width and getter before calling here; this constructor itself checks nothing.
        /// </summary>
        internal GridColumn(
            GridConfig<TObj> container,
            string caption,
            int width,
            Func<TObj, TCol> getter
            )
        {
            this.caption = caption;
            this.width = width;

            this.getter = getter;

            this.container = container;

        }

        bool IGridColumn.HasSetter => _setter != null;

        object IGridColumn.GetValue(object obj)
        {
            return getter((TObj)obj);
        }

        void IGridColumn.SetValue(object obj, object value)
        {
            // A column without a setter silently ignores the value instead of throwing.
            if (_setter != null)
                _setter((TObj)obj, (TCol)value);
        }

        public virtual bool IsEditable(object obj)
        {
            return IsEditable(obj, true);
        }

        /// <summary>
        /// A null _isEditable counts as editable. Example: with a setter and _isEditable returning
        /// false the result is false; with no setter and no _isEditable, passing false yields true
        /// while passing true yields false.
        /// </summary>
        protected bool IsEditable(object obj, bool takeSetterIntoAccount)
        {
            bool userIsEditable = _isEditable == null || _isEditable((TObj)obj);
            if (!takeSetterIntoAccount)
                return userIsEditable;
            else
                return _setter != null && userIsEditable;
        }

        public virtual void ProcessCell(object obj, DataGridViewCell cell)
        {
            if (_getForeColor != null)
                cell.Style.ForeColor = _getForeColor((TObj)obj);
            if (_getBackColor != null)
                cell.Style.BackColor = _getBackColor((TObj)obj);

            // A new Font is built only when a bold or strikeout delegate exists, based on the
            // cell's inherited font. If both delegates return false the style is Regular, which
            // still replaces the cell's font.
            if (_getIsBold != null || _getIsStrikeout != null)
            {
                FontStyle style = FontStyle.Regular;
                if (_getIsBold != null && _getIsBold((TObj)obj))
                    style |= FontStyle.Bold;
                if (_getIsStrikeout != null && _getIsStrikeout((TObj)obj))
                    style |= FontStyle.Strikeout;
                cell.Style.Font = new Font(cell.InheritedStyle.Font, style);
            }

            if (_getToolTip != null)
                cell.ToolTipText = _getToolTip((TObj)obj);
        }

        Result IGridColumn.ValidateValue(string value)
        {
            return DoValidateValue(value);
        }

        /// <summary>
        /// Rows are ordered by their integer index, e.g. indexes 3 and 7 give a negative result, so
        /// x sorts before y.
        /// </summary>
        public int CompareObjects(object x, object y)
        {
            if (_getSortIndex == null)
                throw new InvalidOperationException();

            int xIndex = _getSortIndex((TObj)x);
            int yIndex = _getSortIndex((TObj)y);
            return xIndex.CompareTo(yIndex);
        }

        public bool HasCustomSorting()
        {
            return _getSortIndex != null;
        }

        /// <summary>
        /// The default accepts any text; derived columns override this to reject input.
        /// </summary>
        protected virtual Result DoValidateValue(string value)
        {
            return Result.Success();
        }

        void IGridColumn.ExecuteClickAction(object obj)
        {
            //noop
        }

        DataGridViewColumn IGridColumn.CreateDataGridViewColumn()
        {
            DataGridViewColumn column = CreateColumn();
            {
                column.HeaderText = caption;
                // Width is scaled for DPI while FillWeight keeps the raw number, so Fill-mode
                // columns share space in proportion to their given widths, e.g. 100 and 300 split
                // it 1:3.
                column.Width = width.DpiAware();
                column.FillWeight = width;
                column.AutoSizeMode = _fixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
                column.ReadOnly = (_setter == null);
                // Grey background goes only on read-only columns, and only when the config's mark
                // mode asks for it.
                if (column.ReadOnly && ((IGridConfig)container).UseGrayBackColorForReadOnlyCells)
                    column.CellTemplate.Style.BackColor = SystemColors.Control;
                column.SortMode = container.EnableSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                column.Frozen = _frozen;
                if (_wrapContents)
                {
                    column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                    column.CellTemplate.Style.WrapMode = DataGridViewTriState.True;
                }
                // The Tag lets code holding the DataGridViewColumn get back to this definition.
                column.Tag = this;
            }
            return column;
        }

        #endregion
    }
}
