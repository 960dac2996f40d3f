/*
 * The top-level container of the form editor. It holds the current selection and can rebuild its
 * views or recalculate dimensions. It also supplies context menu items for a selection at a point,
 * creates text views, and turns dragged objects into moveable views.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IFormView : IContainerView
    {
        IView Selection { get; set; }
        void RaiseRebuildContentsPlease();
        void RebuildView();
        IList<ToolStripItem> GetContextMenuItems(IView selection, Point location);
        ITextView CreateText();
        IView DeleteSelection(IDeletableView selection);
        IMoveableView GetDragDropObject(object obj);
        void CalculateDimensions();
    }
}
