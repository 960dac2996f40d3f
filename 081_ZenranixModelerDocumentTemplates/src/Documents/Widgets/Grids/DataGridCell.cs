/*
 * Models a data grid cell that belongs to a column and hands every drop and connector-node request
 * straight to that column, so the cell adds no drag-and-drop rules of its own. It keeps only its
 * own style and layout box. The style sits in an undo-aware holder that the constructor fills with
 * a new style owned by the cell. The Style setter later swaps in a replacement and points it back
 * at this cell. Rectangle is set from outside and serves as the border box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Result = Zenranix.Modeler.Utility.Result;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [ModelClass("DocumentTemplates", "DataGridCell", SdkName = "DocumentTemplates$DataGridCell")]
    [SelectableElement]
    public sealed class DataGridCell : DocumentObject<DataGridColumn>, IConnectorTarget, IDragDropTarget, IHasStyling, IBox
    {
        /// <summary>
        /// Holds the style in an undo-aware wrapper created in the constructor, so the cell has a
        /// style from the moment it exists.
        /// </summary>
        readonly UndoAware<MxStyle> _style;

        [UIContainer]
        public DataGridColumn UIContainer
        {
            get { return Container; }
        }

        public Rectangle Rectangle {
            get; set;
        }

        /// <summary>
        /// The column decides for the cell, so a drop onto a cell is judged as a drop onto its
        /// column.
        /// </summary>
        public Result Accepts(object obj)
        {
            return Container.Accepts(obj);
        }

        public void Drop(object obj)
        {
            Container.Drop(obj);
        }

        public Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            return Container.GetConnectorNodes();
        }

        /// <summary>
        /// The overload with a drop point is also forwarded unchanged, with the location the caller
        /// gave.
        /// </summary>
        public void Drop(object obj, Point location)
        {
            Container.Drop(obj, location);
        }

        /// <summary>
        /// Fills disableReason through the column's own overload; the cell adds nothing to the node
        /// list.
        /// </summary>
        public List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes(ref string disableReason)
        {
            return Container.GetConnectorNodes(ref disableReason);
        }

        public bool IsRoot
        {
            get { return false; }
        }

        public bool HasFontStyling
        {
            get { return true; }
        }

        public bool HasBorderAndBackgroundStyling
        {
            get { return true; }
        }

        /// <summary>
        /// The border covers the whole Rectangle. Until someone assigns Rectangle, it is an empty
        /// rectangle.
        /// </summary>
        public Rectangle GetBorderRectangle()
        {
            return Rectangle;
        }

        public override string GetHelpPageName()
        {
            return "columns-document-template";
        }

        public void CascadeStyle(MxStyle contextStyle)
        {
            // Cascade runs on whichever style object Style holds at the time of the call.
            Style.Cascade(contextStyle);
        }

        public DataGridCell(DataGridColumn container) : base(container)
        {
            _style = new UndoAware<MxStyle>(this, new MxStyle(this));
        }

        [ModelProperty(SdkName = "style",
            Retention = RetentionType.Nesting)]
        public MxStyle Style
        {
            get { return _style.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _style.Value = value;
                // Sets the style's owner after storing it, so a style assigned from elsewhere now
                // refers back to this cell.
                value.Container = this;
            }
        }
    }
}
