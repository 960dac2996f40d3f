/*
 * Creates a suggestion point finder bound to the given microflow. The factory holds no state, so
 * each call returns an independent finder.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    public class ObleVioSuggestionPointFinderFactory : IObleVioSuggestionPointFinderFactory
    {
        public IObleVioSuggestionPointFinder Create(IMicroflowBase microflowBase)
        {
            return new ObleVioSuggestionPointFinder(microflowBase);
        }
    }
}
