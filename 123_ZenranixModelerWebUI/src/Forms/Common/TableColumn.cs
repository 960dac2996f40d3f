/*
 * Model object for a single table column. Its only state is an integer width, kept in an
 * undo-aware field and stored as the model property Value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    [ModelClass("Forms", "TableColumn", OldQualifiedNames = new[] { "Forms$ColumnWidth" }),FocusObject]
    public class TableColumn : DocumentObject<IFormsElementContainer>, IColumn, IFormsElement
    {
        private readonly UndoAware<int> _width;

        public TableColumn(IFormsElementContainer container, int width)
            : base(container)
        {
            _width = new UndoAware<int>(this, width);
        }

        // Used when the object is created without a width; the width then starts at 0.
        [UsedImplicitly]
        protected TableColumn(IFormsElementContainer container)
            : this(container, 0)
        {
        }

        [ModelProperty("Value")]
        public int Width
        {
            get { return _width.Value; }
            set { _width.Value = value; }
        }

        public string Caption
        {
            // Columns have no caption, so the IColumn caption is always empty.
            get { return ""; }
        }
        
        IFormsElementContainer IFormsElement.Container
        {
            get { return base.Container; }
            set { base.Container = value; }
        }
    }
}
