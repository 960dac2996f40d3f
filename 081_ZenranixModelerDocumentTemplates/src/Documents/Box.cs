/*
 * Base for rectangular document elements that keep their bounds in a mutable Rectangle field and
 * react to editor input. A left mouse press hands the box to the editor's selection. Context menus
 * are built by the shared legacy menu generator. Subclasses can override the hooks that add extra
 * menu items and resolve hit tests.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
  [SelectableElement]
  public abstract class Box <TContainer> : DocumentObject <TContainer>, IBox where TContainer : class, IDocumentObject
  {
    protected Rectangle rectangle;

    protected Box(TContainer container) : base(container) {}

    [Browsable(false)]
    public Rectangle Rectangle
    {
      get {
        return rectangle;
      }
      set {
        rectangle = value;
      }
    }

    internal void SetHeight(int height)
    {
      // Writes the field directly because Rectangle is a struct, so setting Height through the
      // property would change only a copy.
      rectangle.Height = height;
    }

    internal virtual IBox FindBox(Point point)
    {
      // Any point resolves to this box; overrides can return a nested box instead.
      return this;
    }

    #region IContextMenu Members

    public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
    {
      return new List<MenuItemModel>();
    }

    public List<ToolStripItem> GetContextMenu(TabbedEditorControl editor, Point location)
    {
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

    public void OnDoubleClick() {}

    #endregion
  }
}
