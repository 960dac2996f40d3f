/*
 * Builds one suggestions provider per microflow editor. The constructor takes shared services,
 * which every provider receives. Create adds the objects tied to one editor: the point finder, the
 * microflow, the selection handler and the animation renderer manager. A fresh
 * MicroflowRecommendationApplier is built for each call from the editor's animation renderer
 * manager and selection handler, together with the shared event registry. The same registry
 * instance is handed to the provider too, so the applier and the provider report into one
 * registry.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
    [Service]
    public class SuggestionsProviderFactory : ISuggestionsProviderFactory
    {
        private readonly IIconManager iconManager;
        private readonly IAssistServiceFactory obleVioServiceFactory;
        private readonly IAssistApplicationEventRegistry assistApplicationEventRegistry;
        private readonly ISuggestionPointViewFactory suggestionPointViewFactory;
        private readonly ISuggestionPointLocationCalculator suggestionPointLocationCalculator;

        public SuggestionsProviderFactory(
            IIconManager iconManager,
            IAssistServiceFactory obleVioServiceFactory,
            IAssistApplicationEventRegistry assistApplicationEventRegistry,
            ISuggestionPointViewFactory suggestionPointViewFactory,
            ISuggestionPointLocationCalculator suggestionPointLocationCalculator)
        {
            this.iconManager = iconManager;
            this.obleVioServiceFactory = obleVioServiceFactory;
            this.assistApplicationEventRegistry = assistApplicationEventRegistry;
            this.suggestionPointViewFactory = suggestionPointViewFactory;
            this.suggestionPointLocationCalculator = suggestionPointLocationCalculator;
        }

        public ISuggestionsProvider Create(IObleVioSuggestionPointFinder suggestionPointFinder,
            IMicroflowBase microflow, ISelectionHandler selectionHandler,
            IAnimationRendererManager animationRendererManager)
        {
            // The applier is created per call because it depends on the caller's selection handler
            // and animation renderer manager.
            var applier = new MicroflowRecommendationApplier(animationRendererManager, selectionHandler, this.assistApplicationEventRegistry);

            // The provider receives the view factory, which carries its own location calculator,
            // rather than a location calculator directly.
            return new ObleVioSuggestionsProvider(iconManager, applier,
                microflow, suggestionPointFinder,
                obleVioServiceFactory, assistApplicationEventRegistry,
                suggestionPointViewFactory);
        }
    }
}
