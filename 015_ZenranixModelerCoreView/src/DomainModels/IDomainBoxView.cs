/*
 * Domain model box view with its bounds as a floating-point Eto rectangle and a Move by an offset
 * vector.
 */
using Zenranix.Modeler.Common;
using Point = Eto.Drawing.PointF;
using Rectangle = Eto.Drawing.RectangleF;
using Size = Eto.Drawing.SizeF;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IDomainBoxView : IDomainView, IDocumentObjectView
    {
        Rectangle Rectangle { get; }

        void Move(Size vector);
    }
}
