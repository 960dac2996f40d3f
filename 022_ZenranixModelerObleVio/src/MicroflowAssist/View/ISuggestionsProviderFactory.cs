/*
 * Builds a suggestions provider bound to one microflow. It passes in the point finder, selection
 * handler and animation renderer manager that the provider needs.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface ISuggestionsProviderFactory
    {
        ISuggestionsProvider Create(IObleVioSuggestionPointFinder suggestionPointFinder, IMicroflowBase microflow, ISelectionHandler selectionHandler, IAnimationRendererManager animationRendererManager);
    }
}
