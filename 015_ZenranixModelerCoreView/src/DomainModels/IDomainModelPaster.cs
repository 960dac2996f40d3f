/*
 * Contract pasting a clipboard domain model into a target domain model at a floating-point point.
 */
using Zenranix.Modeler.DomainModels;
using Point = Eto.Drawing.PointF;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IDomainModelPaster
    {
        void Paste(DomainModel clipboardDomainModel, DomainModel targetDomainModel, Point location);
    }
}
