/*
 * Provides the shared base for typed grid columns. A fluent setup phase records the getter, an
 * optional setter, sizing, sorting and per-row styling functions. CreateGridColumn then builds the
 * toolkit column through the subclass's CreateColumn and applies the recorded settings. The grid
 * calls back through IEtoGridColumn with untyped row objects to read values, sort keys, fonts,
 * colors and tooltips; these are cast to TObj. The getter is wrapped so exceptions are logged and
 * give a default value. The setter is wrapped to skip unchanged values, block re-entrant writes
 * and raise CellValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Eto.Forms;
using static Zenranix.Modeler.Utility.Validate;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public abstract class EtoGridColumn<TObj, TCol> : IEtoGridColumn
        where TObj : class
    {
        private bool isGridEditable = true;
        private readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used by Sort to hand the request to the owning grid configuration.
        /// </summary>
        protected readonly EtoGridConfig<TObj> container;
        private readonly LocalizableString caption;
        private readonly int width;
        private int _minWidth;
        protected readonly Func<TObj, TCol> getter;
        /// <summary>
        /// Stays null until Set is called; while it is null, data-editing columns are disabled and
        /// SetValue does nothing.
        /// </summary>
        protected Action<TObj, TCol> _setter;
        private bool _autoSize;
        private bool _fixedWidth;
        private bool _expand;
        private bool _frozen;
        /// <summary>
        /// Null means the sortability chosen by the subclass's CreateColumn is kept.
        /// </summary>
        private bool? _sortable;
        private string _sortMemberPath;
        private Func<TObj, object> _sortKeyGetter;
        /// <summary>
        /// The raw getter as passed in; everything else reads through getter, which wraps it in
        /// SafeGetter.
        /// </summary>
        private readonly Func<TObj, TCol> unsafeGetter;
        private Func<TObj, bool> _isEditable;
        private Func<TObj, Color> _getForeColor;
        private Func<TObj, Color> _getBackColor;
        private Func<TObj, bool> _getIsBold;
        private Func<TObj, bool> _getIsStrikeout;
        private Func<TObj, LocalizableString> _getToolTip;

        /// <summary>
        /// Gets or sets whether the editable colum should be editable for the user.
        /// For example, the grid might not be temporarily editable because there is no "current" row
        /// </summary>
        public bool IsGridEditable
        {
            get { return isGridEditable; }
            // Once the column exists, a change here is pushed straight into its Editable flag.
            set
            {
                isGridEditable = value;
                if (Column != null)
                {
                    Column.Editable = IsColumnEnabled();
                }
            }
        }

        /// <summary>
        /// Interactive columns, such as links or clickable images, stay enabled even when they do
        /// not edit data.
        /// </summary>
        protected virtual bool IsInteractive => CanEditData;
        protected virtual bool CanEditData => false;
        bool IEtoGridColumn.HasSetter => _setter != null;
        /// <summary>
        /// Null until CreateGridColumn runs.
        /// </summary>
        public SortableEtoGridColumn Column { get; private set; }
        private Func<TObj, Font> _getFont;
        /// <summary>
        /// Set while the wrapped setter runs, so a write that triggers another write to the same
        /// column is dropped.
        /// </summary>
        private bool _isEditing;


        internal EtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, TCol> getter)
        {
            this.container = container;
            this.caption = caption;
            unsafeGetter = getter;
            this.getter = SafeGetter;
            this.width = width;
            _minWidth = 0;
            _fixedWidth = false;
            _frozen = false;
            _expand = true;
            _sortMemberPath = string.Empty;
            _getIsStrikeout = null;
            _sortKeyGetter = null;

            //cell property setters
            _getForeColor = null;
            _getBackColor = null;
            _getToolTip = null;
            _isEditable = null;
            _getIsBold = null;
            _setter = null;
            _getFont = null;
        }

        protected abstract SortableEtoGridColumn CreateColumn();

        /// <summary>
        /// Wraps the setter: it returns at once while a write is in progress, skips values equal to
        /// the current one, and raises CellValueChanged only after a real change.
        /// </summary>
        public virtual EtoGridColumn<TObj, TCol> Set(Action<TObj, TCol> setter)
        {
            ArgumentNotNull(setter, nameof(setter));
            _setter = (obj, val) =>
            {
                if (_isEditing)
                {
                    return;
                }

                try
                {
                    // Compares against the safe getter, so if the getter throws, the new value is
                    // compared with default(TCol).
                    if (EqualityComparer<TCol>.Default.Equals(getter(obj), val))
                    {
                        return;
                    }

                    _isEditing = true;
                    setter(obj, val);

                    CellValueChanged?.Invoke(this, EventArgs.Empty);
                }
                finally
                {
                    _isEditing = false;
                }
            };
            return this;
        }

        public EtoGridColumn<TObj, TCol> SizeToContent()
        {
            _autoSize = true;
            return this;
        }

        public EtoGridColumn<TObj, TCol> FixedWidth(bool fixedWidth = true)
        {
            _fixedWidth = fixedWidth;
            return this;
        }

        /// <summary>
        /// Zero is kept as "unset", so CreateGridColumn only applies a minimum width above zero.
        /// </summary>
        public EtoGridColumn<TObj, TCol> MinWidth(int minWidth)
        {
            Argument(minWidth > 0, "min width should be greater than zero");
            _minWidth = minWidth;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Expand(bool expand)
        {
            _expand = expand;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Sort(bool ascending = true)
        {
            container.Sort(this, ascending);
            return this;
        }

        /// <summary>
        /// Lets the user sort by this column through its header; without a call the column type
        /// decides.
        /// </summary>
        public EtoGridColumn<TObj, TCol> Sortable(bool sortable = true)
        {
            _sortable = sortable;
            return this;
        }

        /// <summary>
        /// A non-null key getter makes the column sortable even after Sortable(false) and is used
        /// by GetSortKey in place of the shown value.
        /// </summary>
        public EtoGridColumn<TObj, TCol> SortableBy([CanBeNull] Func<TObj, object> sortKeyGetter)
        {
            _sortKeyGetter = sortKeyGetter;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Frozen(bool frozen)
        {
            _frozen = frozen;
            return this;
        }

        public EtoGridColumn<TObj, TCol> SortMemberPath(string sortMemberPath)
        {
            _sortMemberPath = sortMemberPath;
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

        /// <summary>
        /// On macOS the background color function is not stored, so GetBackColor returns null
        /// there.
        /// </summary>
        public EtoGridColumn<TObj, TCol> BackColor(Func<TObj, Color> getBackColor)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return this;
            }

            _getBackColor = getBackColor;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Bold(Func<TObj, bool> getIsBold)
        {
            _getIsBold = getIsBold;
            return this;
        }

        public EtoGridColumn<TObj, TCol> Font(Func<TObj, Font> getFont)
        {
            _getFont = getFont;
            return this;
        }

        /// <summary>
        /// A font function wins over the bold flag.
        /// </summary>
        public Font GetFont(object obj)
        {
            if (_getFont != null)
            {
                return _getFont((TObj)obj);
            }

            // The ?? binds tighter than ?:, so a missing bold function counts as false and gives
            // the regular font.
            return _getIsBold?.Invoke((TObj)obj) ?? false ? Styling.GridFontBold : Styling.GridFontRegular;
        }

        object IEtoGridColumn.GetValue(object obj) => getter((TObj)obj);

        public Color? GetForeColor(object obj) => _getForeColor?.Invoke((TObj)obj);
        public Color? GetBackColor(object obj) => _getBackColor?.Invoke((TObj)obj);

        /// <summary>
        /// Unlike the color getters, this checks the type and returns null for objects that are not
        /// TObj.
        /// </summary>
        public LocalizableString GetToolTip(object obj) => obj is TObj typedObj && _getToolTip != null
            ? _getToolTip(typedObj)
            : null;

        public EtoGridColumn<TObj, TCol> Strikeout(Func<TObj, bool> getIsStrikeout)
        {
            _getIsStrikeout = getIsStrikeout;
            return this;
        }

        public EtoGridColumn<TObj, TCol> ToolTip(Func<TObj, LocalizableString> getToolTip)
        {
            _getToolTip = getToolTip;
            return this;
        }


        /// <summary>
        /// Any exception from the raw getter is logged and turned into default(TCol), null for
        /// reference types, so a faulty getter cannot break rendering.
        /// </summary>
        private TCol SafeGetter(TObj obj)
        {
            try
            {
                return unsafeGetter(obj);
            }
            catch (Exception e)
            {
                logger.ErrorException("An error occurred while getting a value of a grid cell", e);
                return default(TCol);
            }
        }

        void IEtoGridColumn.SetValue(object obj, object value) => _setter?.Invoke((TObj)obj, (TCol)value);

        /// <summary>
        /// Per-row enabled state: the column must be enabled, and the optional Editable function
        /// must accept the row.
        /// </summary>
        protected bool IsCellControlEnabled(TObj obj)
        {
            if (!IsColumnEnabled())
            {
                return false;
            }
            return _isEditable == null || _isEditable(obj);
        }

        /// <summary>
        /// For example, a link column (CanEditData false, IsInteractive true) is enabled while the
        /// grid is editable, but a drop-down column without Set stays disabled.
        /// </summary>
        private bool IsColumnEnabled()
        {
            if (!IsGridEditable)
            {
                return false;
            }
            if (CanEditData && _setter == null)
            {
                return false;
            }
            return CanEditData || IsInteractive;
        }

        void IEtoGridColumn.ProcessCell(object obj, Cell cell)
        {
        }

        Result IEtoGridColumn.ValidateValue(string value) => DoValidateValue(value);
        protected virtual Result DoValidateValue(string value) => Result.Success();
        void IEtoGridColumn.ExecuteClickAction(object obj)
        {
        }

        /// <summary>
        /// Must be called after the fluent setup, because every recorded option is read here.
        /// </summary>
        SortableEtoGridColumn IEtoGridColumn.CreateGridColumn()
        {
            Column = CreateColumn();
            Column.Editable = IsColumnEnabled();
            Column.HeaderText = (string)caption;
            if (_autoSize)
            {
                Column.AutoSize = true;
            }
            else
            {
                Column.Width = width;
            }
            if (_minWidth > 0)
            {
                Column.MinWidth = _minWidth;
            }

            // Fixed width turns off both resizing and expanding; otherwise the Expand option
            // applies only if the created column is resizable.
            if (_fixedWidth)
            {
                Column.Resizable = false;
                Column.Expand = false;
            }
            else if (Column.Resizable)
            {
                Column.Expand = _expand;
            }

            // For example, the drop-down column creates a non-sortable column, but calling
            // SortableBy still makes it sortable.
            Column.Sortable = (_sortable ?? Column.Sortable) || _sortKeyGetter != null;
            Column.SortMemberPath = _sortMemberPath;

            return Column;
        }

        object IEtoGridColumn.GetSortKey(object obj)
        {
            return _sortKeyGetter != null ? _sortKeyGetter((TObj)obj) : getter((TObj)obj);
        }

        //event handling
        public event EventHandler CellValueChanged;
    }
}
