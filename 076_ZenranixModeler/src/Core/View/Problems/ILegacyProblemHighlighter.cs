/*
 * Paints problem outlines and problem counts for a document object with System.Drawing graphics;
 * the font used for the counts can be overridden.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Problems
{
	public interface ILegacyProblemHighlighter
	{
		void PaintProblemOutline(Graphics graphics, IDocumentObject element, Rectangle bounds);
		void PaintProblemCounts(Graphics graphics, IDocumentObject element, Point anchorPoint, bool alignCenterX, Font overrideFont = null);
	}
}
