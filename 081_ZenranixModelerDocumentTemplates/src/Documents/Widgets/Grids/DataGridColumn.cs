using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Result = Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    /// <summary>
    /// A column of a document template data grid (written from its callers: MxDataGrid, DataGridCell,
    /// the paths-to-refs conversion and the summary provider). It holds a caption, the attribute
    /// (path) of the grid's entity it shows, the style of its header, and the cell of the odd rows
    /// and, only while the grid is striped, the cell of the even rows. Its cells hand dropping,
    /// acceptance and connector nodes to it.
    /// </summary>
    [ModelClass("DocumentTemplates", "DataGridColumn", SdkName = "DocumentTemplates$DataGridColumn")]
    [UIName("Column")]
    public sealed class DataGridColumn : GridAttributeElement<MxDataGrid>, IConnectorTarget, IDragDropTarget, IHasStyling, IHasCaption
    {
        private readonly UndoAware<string> _caption;
        private readonly UndoAware<MxStyle> _style;
        private readonly UndoAware<DataGridCell> _oddRowsCell;
        private readonly UndoAware<DataGridCell> _evenRowsCell;

        public DataGridColumn(MxDataGrid container) : this(container, "", null)
        {
        }

        /// <summary>
        /// The language code plays no part in document templates (see
        /// DocumentTemplate.CreateWidgetInstance): the caption is one plain text.
        /// </summary>
        public DataGridColumn(MxDataGrid container, string caption, string languageCode) : base(container)
        {
            _caption = new UndoAware<string>(this, caption ?? "");
            _style = new UndoAware<MxStyle>(this, new MxStyle(this));
            _oddRowsCell = new UndoAware<DataGridCell>(this, new DataGridCell(this));
            // Null until the grid is striped; MxDataGrid.EnableStriping creates and removes it.
            _evenRowsCell = new UndoAware<DataGridCell>(this, null);
        }

        /// <summary>
        /// Legacy stored path kept for loading; the paths-to-refs conversion moves it into
        /// AttributePath.
        /// </summary>
        [ModelProperty("AttributePath", RetentionType.Mandatory)]
        internal AttributePath OldAttributePath { get; set; }

        [ModelProperty("Caption", RetentionType.Persistent, SdkName = "caption")]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Owned, SdkName = "style")]
        public MxStyle Style
        {
            get { return _style.Value; }
            // A null value is rejected, and the new style is re-parented to this column.
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _style.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("OddRowsCell", RetentionType.Owned, SdkName = "oddRowsCell")]
        public DataGridCell OddRowsCell
        {
            get { return _oddRowsCell.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _oddRowsCell.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("EvenRowsCell", RetentionType.Owned, SdkName = "evenRowsCell", Optional = true)]
        public DataGridCell EvenRowsCell
        {
            get { return _evenRowsCell.Value; }
            set
            {
                _evenRowsCell.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        public bool IsRoot => false;

        public bool HasFontStyling => true;

        public bool HasBorderAndBackgroundStyling => true;

        public Rectangle GetBorderRectangle() => Rectangle;

        /// <summary>
        /// The header takes the grid's style; the cells take the header's.
        /// </summary>
        public void CascadeStyle(MxStyle contextStyle)
        {
            Style.Cascade(contextStyle);
            OddRowsCell.CascadeStyle(Style);
            EvenRowsCell?.CascadeStyle(Style);
        }

        /// <summary>
        /// The attributes offered are those of the grid's entity.
        /// </summary>
        protected override IEntityPathContainer FindMetaObjectWidget()
        {
            return Container;
        }

        public override Result Accepts(object attributePath)
        {
            if (!(attributePath is AttributePath))
            {
                return Result.Failure((LocalizableString)"A column only accepts an attribute (path).");
            }
            return Result.Success();
        }

        /// <summary>
        /// A dropped attribute path becomes the column's attribute (as GridAttributeElement.Drop).
        /// </summary>
        public void Drop(object obj)
        {
            Drop(obj, Point.Empty);
        }

        /// <summary>
        /// The column's attribute tree, in the form its cells hand on.
        /// </summary>
        public Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            var node = GetAttributePathsNode(AttributePath);
            return node.Then(x => (IReadOnlyList<INode>)new INode[] { x });
        }

        internal void Check(IProblems problems)
        {
            if (AttributePath == null)
            {
                problems.AddError(ProblemDescriptions.CE0399__NO_ATTRIBUTE_PATH_SPECIFIED).At(this);
            }
        }

        public override string GetHelpPageName()
        {
            return "columns-document-template";
        }
    }
}
