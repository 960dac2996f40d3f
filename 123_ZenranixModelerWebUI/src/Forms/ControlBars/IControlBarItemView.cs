/*
 * Item view inside a control bar that can be moved and deleted, points to its bar view and its
 * item, and sizes itself against the container width using a graphics context.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
	public interface IControlBarItemView : IMoveableView, IDeletableView, IHasElement, IFormsView
	{
    IControlBarView ContainerView { get; }
    void CalculateSize(System.Drawing.Graphics graphics, int containerWidth);
    ControlBarItem ControlBarItem { get; }
  }
}
