/*
 * A suggestion point holds an origin object and scope variables and inserts a microflow object at
 * a location; its view adds its own location, hit testing, drawing and insertion without a
 * location argument.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface ISuggestionPoint
    {
        IMicroflowObject OriginObject { get; }
        IReadOnlyList<Variable> ScopeVariables { get; }
        T InsertMicroflowObject<T>(Location suggestionPointLocation) where T : MicroflowObject;
    }

    public interface ISuggestionPointView
    {
        Location Location { get; }
        ISuggestionPoint SuggestionPoint { get; }
        bool IsHovered(Location mouseLocation);
        void Draw(Graphics graphics);
        TMfObject InsertMicroflowObject<TMfObject>() where TMfObject : MicroflowObject;
    }
}
