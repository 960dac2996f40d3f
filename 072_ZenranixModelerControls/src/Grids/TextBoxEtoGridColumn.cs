/*
 * String grid column shown in a TextBoxCell. Fluent methods record settings that CreateColumn
 * reads later, and its setter turns null edits into empty strings.
 */
namespace Zenranix.Modeler.Controls.Grids
{
    using System;
    using System.Linq.Expressions;
    using Common;
    using Eto.Drawing;
    using Eto.Forms;

    public class TextBoxEtoGridColumn<TObj> : EtoGridColumn<TObj, string>
    {
        private Font font;
        private bool wrap;
        /// <summary>
        /// Holds the column most recently built by CreateColumn.
        /// </summary>
        private SortableEtoGridColumn gridColumn;

        internal TextBoxEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, string> getter) : base(container, caption, width, getter)
        {
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            var getDisplay = Binding
                    .Property<TObj, string>(
                        a => getter((TObj)a));
            gridColumn = new SortableEtoGridColumn
            {
                DataCell = new TextBoxCell { Binding = getDisplay, Style = wrap ? "TextBoxWrapDataGridCellStyle" : "TextBoxNoWrapDataGridCellStyle" },
            };
            return gridColumn;
        }

        public TextBoxEtoGridColumn<TObj> Font(Font _font)
        {
            this.font = _font;
            return this;
        }
        
        public TextBoxEtoGridColumn<TObj> WrapContents(bool wrapContents = true)
        {
            this.wrap = wrapContents;
            return this;
        }

        /// <summary>
        /// Rejects a null setter, then wraps it so a null cell value is passed on as "".
        /// </summary>
        public override EtoGridColumn<TObj, string> Set(Action<TObj, string> setter)
        {
            Validate.ArgumentNotNull(setter, nameof(setter));

            return base.Set((o, s) => setter(o, s ?? ""));
        }

    }
}
