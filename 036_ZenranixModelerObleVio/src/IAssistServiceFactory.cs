/*
 * Contract that builds an assist service for one microflow from the given suggestion-point finder.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public interface IAssistServiceFactory
    {
        IAssistService Create(IMicroflowBase microflowBase, IObleVioSuggestionPointFinder assistSuggestionPointFinder);
    }
}
