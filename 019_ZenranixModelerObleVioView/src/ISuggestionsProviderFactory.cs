/*
 * Builds a suggestions provider for one microflow, its selection handler and its animation
 * renderer.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Animations;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface ISuggestionsProviderFactory
    {
        ISuggestionsProvider Create(IObleVioSuggestionPointFinder suggestionPointFinder,IMicroflowBase microflow, ISelectionHandler selectionHandler, IAnimationRendererManager animationRendererManager);
    }
}
