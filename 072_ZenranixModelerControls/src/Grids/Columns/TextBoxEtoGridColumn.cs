/*
 * An editable text grid column configured with fluent calls. Searchable, Sortable, TextAlignment
 * and WrapContents only record settings, and CreateColumn applies them when it builds the
 * highlighting text box cell. Supplying a setter through Set makes the cell binding two-way. Null
 * text is turned into an empty string before it reaches that setter.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class TextBoxEtoGridColumn<TObj> : EtoGridColumn<TObj, string> where TObj : class
    {
        private bool sortable;
        private TextAlignment textAlignment;

        protected override bool CanEditData => true;

        internal TextBoxEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, string> getter)
            : base(container, caption, width, getter)
        {
            // Defaults are left-aligned and sortable; searching and wrapping start off.
            textAlignment = Eto.Forms.TextAlignment.Left;
            sortable = true;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            // Without a setter the binding is read-only; with one, edited text is written through
            // _setter.
            var binding = (_setter == null)
                ? Binding.Delegate((TObj obj) => getter(obj))
                : Binding.Delegate(
                    (TObj obj) => getter(obj),
                    (TObj obj, string str) => _setter(obj, str));

            // A searchable cell reads container.SearchText each time filter text is requested, so
            // it follows later changes to the search.
            HighlightingTextBoxCell cell = IsSearchEnabled
                ? new HighlightingTextBoxCell(() => container.SearchText)
                : new HighlightingTextBoxCell();

            cell.Binding = binding;
            cell.Style = GridStyling.GetTextBoxDataGridCellStyle(Wrap, textAlignment);
            return new SortableEtoGridColumn { DataCell = cell, Sortable = sortable };
        }

        internal bool Wrap { get; private set; }

        internal bool IsSearchEnabled { get; private set; }

        [PublicAPI]
        public TextBoxEtoGridColumn<TObj> Searchable(bool searchable = true)
        {
            IsSearchEnabled = searchable;
            return this;
        }


        /// <summary>
        /// Hides the base Sortable so the fluent chain keeps returning this column type.
        /// </summary>
        public new TextBoxEtoGridColumn<TObj> Sortable(bool _sortable = true)
        {
            sortable = _sortable;
            return this;
        }

        public TextBoxEtoGridColumn<TObj> TextAlignment(TextAlignment _textAlignment)
        {
            textAlignment = _textAlignment;
            return this;
        }

        public TextBoxEtoGridColumn<TObj> WrapContents(bool wrapContents = true)
        {
            Wrap = wrapContents;
            return this;
        }

        public override EtoGridColumn<TObj, string> Set(Action<TObj, string> setter)
        {
            Validate.ArgumentNotNull(setter, nameof(setter));
            // The setter is checked for null first, then wrapped so that a null value reaches it
            // as "".
            return base.Set((o, s) => setter(o, s ?? ""));
        }
    }
}
