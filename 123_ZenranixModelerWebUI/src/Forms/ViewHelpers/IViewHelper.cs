/*
 * Layout and paint contract for view helpers: sizing within a maximum width, taking a preferred
 * height, placement and painting, plus listing and removing child views; the resulting bounds are
 * read through Rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	public interface IViewHelper
	{
		void CalculateSize(Graphics graphics, int maxWidth);
		void SetPreferredHeight(int preferredHeight);
		Rectangle Rectangle { get; }
		void SetLocation(Graphics graphics, Point location);
		IEnumerable<IView> GetChildren();
		IView RemoveChild(IMoveableView childView);
		void Paint(Graphics graphics);
	}
}
