/*
 * Builds one AssistService per microflow by combining the shared services held by this factory
 * with the microflow and suggestion point finder supplied by the caller. Each service gets its own
 * new MicroflowSuggestionCache, so suggestions cached for one microflow are never read for
 * another. The returned service has fetched nothing yet: no suggestions exist until Initialize or
 * UpdateSuggestions runs. Constructing it also builds its change detector and its state object,
 * which subscribe to events straight away, so each created service must be disposed to release
 * those subscriptions.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    public class AssistServiceFactory : IAssistServiceFactory
    {
        private readonly IMicroflowActionRecommendationFactory microflowActionRecommendationFactory;
        private readonly IProjectManager projectManager;
        private readonly ILogManager logManager;
        private readonly ISuggestionItemFilter suggestionItemFilter;
        private readonly IAssistServiceCaller assistServiceCaller;
        private readonly IAssistServiceStateFactory assistServiceStateFactory;


        public AssistServiceFactory(IMicroflowActionRecommendationFactory microflowActionRecommendationFactory,
            IProjectManager projectManager, ILogManager logManager, ISuggestionItemFilter suggestionItemFilter,
            IAssistServiceCaller assistServiceCaller, IAssistServiceStateFactory assistServiceStateFactory)
        {
            this.microflowActionRecommendationFactory = microflowActionRecommendationFactory;
            this.projectManager = projectManager;
            this.logManager = logManager;
            this.suggestionItemFilter = suggestionItemFilter;
            this.assistServiceCaller = assistServiceCaller;
            this.assistServiceStateFactory = assistServiceStateFactory;
        }
        public IAssistService Create(IMicroflowBase microflowBase, IObleVioSuggestionPointFinder assistSuggestionPointFinder)
        {
            // A fresh cache per service keeps suggestions of different microflows apart.
            var microflowSuggestionStore = new MicroflowSuggestionCache();

            // The project manager is passed on only to build the service's change detector.
            return new AssistService(microflowBase, microflowActionRecommendationFactory, microflowSuggestionStore,
                assistSuggestionPointFinder, logManager, suggestionItemFilter, assistServiceStateFactory, assistServiceCaller, projectManager);
        }
    }
}
