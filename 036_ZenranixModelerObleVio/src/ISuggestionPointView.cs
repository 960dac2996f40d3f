/*
 * View of a suggestion point at a location that can be drawn, hit-tested for hover and used to
 * insert a microflow object of a requested type.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public interface ISuggestionPointView
    {
        Location Location { get; }

        ISuggestionPoint SuggestionPoint { get; }

        bool IsHovered(Location mouseLocation);

        void Draw(Graphics graphics);

        TMfObject InsertMicroflowObject<TMfObject>() where TMfObject : MicroflowObject;
    }
}
