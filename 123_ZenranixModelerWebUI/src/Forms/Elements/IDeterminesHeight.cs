/*
 * View that computes its size from a graphics context within a maximum width.
 */
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
  public interface IDeterminesHeight : IFormsView
  {
    Size CalculateSizeInner(Graphics graphics, int maxWidth);
  }
}
