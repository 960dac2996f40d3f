/*
 * Pairs a diagram location with a connection point, both set once in the constructor and read-only
 * afterwards.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.View
{
    public class SuggestionPointLocation
    {
        public SuggestionPointLocation(Location location, IConnectionPoint connectionPoint)
        {
            Location = location;
            ConnectionPoint = connectionPoint;
        }

        public Location Location { get; }
        public IConnectionPoint ConnectionPoint { get; }
    }
}
