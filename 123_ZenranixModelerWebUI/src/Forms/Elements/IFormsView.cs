/*
 * Base contract for form views: placement at a point using a graphics context, a settable width
 * and height, and an element type.
 */
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
  public interface IFormsView : IView
  {
    void SetLocation(Graphics graphics, Point location);
    int Width { get; set; }
    int Height { get; set; }
    IElementType ElementType { get; }
  }
}
