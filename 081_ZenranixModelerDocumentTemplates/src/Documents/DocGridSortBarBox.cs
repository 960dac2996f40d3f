/*
 * Base for sort-bar elements of a document grid that repeats Box's members instead of deriving
 * from it. Its bounds live in a Rectangle field exposed through a property hidden from the
 * property grid. It selects itself on a left mouse press and builds its context menu from the
 * legacy generator, adding no extra items unless overridden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
  [SelectableElement]
  public abstract class DocGridSortBarBox <TContainer> : DocumentObject <TContainer>, IBox where TContainer : class, IDocumentObject
  {
    protected Rectangle rectangle;

    protected DocGridSortBarBox(TContainer container)
      : base(container)
    {
    }

    [Browsable(false)]
    public Rectangle Rectangle
    {
      get
      {
        return rectangle;
      }
      set
      {
        rectangle = value;
      }
    }

    #region IContextMenu Members

    public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
    {
      return new List<MenuItemModel>();
    }


    public List<ToolStripItem> GetContextMenu(TabbedEditorControl editor, Point location)
    {
      // Splits the point into X and Y because the generator takes separate coordinates.
      return ContextMenuGenerator.GetLegacyMenuItems(this, editor, location.X, location.Y);
    }
    #endregion

    #region IMouseOnLeftMouseDown Members

    public void LeftMouseDown(DocumentTemplateBuilder formEditor)
    {
      formEditor.Selection.Set(this);
    }
    #endregion

    #region IMouseOnDoubleClick Members

    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    public virtual void OnDoubleClick()
    {
    }
    #endregion

  }
}
