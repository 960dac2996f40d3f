/*
 * Pairs an indicator position with the connection point it leaves from. The calculator sets the
 * connection point only for ghost suggestion points.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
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
