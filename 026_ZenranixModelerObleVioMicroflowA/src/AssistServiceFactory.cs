/*
 * Creates one AssistService per microflow. The shared services it received in its constructor are
 * passed into each service. Every service gets a fresh MicroflowSuggestionCache, so the
 * suggestions of different microflows never share a cache.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [ServiceAttribute]
    public class AssistServiceFactory : IAssistServiceFactory
    {
        private readonly IMicroflowActionRecommendationFactory microflowActionRecommendationFactory;
        private readonly IProjectManager projectManager;
        private readonly ILogManager logManager;
        private readonly ISuggestionItemFilter suggestionItemFilter;
        private readonly IAssistServiceCaller assistServiceCaller;
        private readonly IAssistServiceStateFactory assistServiceStateFactory;
        private readonly ITabbedEditorManager tabbedEditorManager;

        public AssistServiceFactory(IMicroflowActionRecommendationFactory microflowActionRecommendationFactory,
            IProjectManager projectManager, ILogManager logManager, ISuggestionItemFilter suggestionItemFilter,
            IAssistServiceCaller assistServiceCaller, IAssistServiceStateFactory assistServiceStateFactory,
            ITabbedEditorManager tabbedEditorManager)
        {
            this.microflowActionRecommendationFactory = microflowActionRecommendationFactory;
            this.projectManager = projectManager;
            this.logManager = logManager;
            this.suggestionItemFilter = suggestionItemFilter;
            this.assistServiceCaller = assistServiceCaller;
            this.assistServiceStateFactory = assistServiceStateFactory;
            this.tabbedEditorManager = tabbedEditorManager;
        }

        /// <summary>
        /// Each call creates a new service, which in turn creates its own change detector and state
        /// object. Both subscribe to events, so the caller must dispose the service when the
        /// microflow is closed.
        /// </summary>
        public IAssistService Create(IMicroflowBase microflowBase, IObleVioSuggestionPointFinder assistSuggestionPointFinder)
        {
            // Fresh cache per service; it is shared with nothing else.
            var cache = new MicroflowSuggestionCache();
            return new AssistService(
                microflowBase,
                microflowActionRecommendationFactory,
                cache,
                assistSuggestionPointFinder,
                logManager,
                suggestionItemFilter,
                assistServiceStateFactory,
                assistServiceCaller,
                projectManager,
                tabbedEditorManager);
        }
    }
}
