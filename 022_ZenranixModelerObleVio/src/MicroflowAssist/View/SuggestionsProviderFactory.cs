/*
 * Assembles an ObleVioSuggestionsProvider for one microflow by combining injected services with
 * the caller's point finder, microflow, selection handler and animation renderer. Each Create call
 * makes a new recommendation applier bound to that selection handler and animation renderer. The
 * analytics and view factory services are shared across calls.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    public class SuggestionsProviderFactory : ISuggestionsProviderFactory
    {
        private readonly IIconManager iconManager;
        private readonly IAssistServiceFactory obleVioServiceFactory;
        private readonly IAssistAnalyticsEventManager assistAnalyticsEventManager;
        private readonly ISuggestionPointViewFactory suggestionPointViewFactory;
        /// <summary>
        /// Only handed on to the recommendation applier.
        /// </summary>
        private readonly IMicroflowAnalyticsEventManager microflowAnalyticsEventManager;

        public SuggestionsProviderFactory(IIconManager iconManager, IAssistServiceFactory obleVioServiceFactory, IAssistAnalyticsEventManager assistAnalyticsEventManager, ISuggestionPointViewFactory suggestionPointViewFactory, IMicroflowAnalyticsEventManager microflowAnalyticsEventManager)
        {
            this.iconManager = iconManager;
            this.obleVioServiceFactory = obleVioServiceFactory;
            this.assistAnalyticsEventManager = assistAnalyticsEventManager;
            this.suggestionPointViewFactory = suggestionPointViewFactory;
            this.microflowAnalyticsEventManager = microflowAnalyticsEventManager;
        }

        public ISuggestionsProvider Create(IObleVioSuggestionPointFinder suggestionPointFinder, IMicroflowBase microflow, ISelectionHandler selectionHandler, IAnimationRendererManager animationRendererManager)
        {
            // The applier and the provider receive the same assistAnalyticsEventManager instance.
            var recommendationApplier = new MicroflowRecommendationApplier(animationRendererManager, selectionHandler, assistAnalyticsEventManager, microflowAnalyticsEventManager);
            return new ObleVioSuggestionsProvider(iconManager, recommendationApplier, microflow, suggestionPointFinder, obleVioServiceFactory, assistAnalyticsEventManager, suggestionPointViewFactory);
        }
    }
}
