/*
 * Service that builds a suggestion point finder bound to the given microflow, returning a new
 * instance on each call.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    public class ObleVioSuggestionPointFinderFactory : IObleVioSuggestionPointFinderFactory
    {
        public IObleVioSuggestionPointFinder Create(IMicroflowBase microflowBase) =>
            new ObleVioSuggestionPointFinder(microflowBase);
    }
}
