/*
 * Contract that creates a suggestion-point finder for one microflow.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public interface IObleVioSuggestionPointFinderFactory
    {
        IObleVioSuggestionPointFinder Create(IMicroflowBase microflowBase);
    }
}
