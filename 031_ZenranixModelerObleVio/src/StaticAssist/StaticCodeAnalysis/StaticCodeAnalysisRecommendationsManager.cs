/*
 * Exposes static code analysis results to the editor: it counts the cached recommendations for a
 * document object, gated by a modeler setting, and forwards requests to show them as an event for
 * listeners to handle.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using System;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service]
    class StaticCodeAnalysisRecommendationsManager : IPerformanceBotRecommendationsManager
    {
        private readonly IStaticCodeAnalysisController staticCodeAnalysisController;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public StaticCodeAnalysisRecommendationsManager([NotNull] IStaticCodeAnalysisController staticCodeAnalysisController, [NotNull] IModelerSettingsManager modelerSettingsManager)
        {
            this.staticCodeAnalysisController = staticCodeAnalysisController;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public int GetRecommendationsCount(IDocumentObject obj)
        {
            var recommendationsCount = 0;
            // When the editor setting is off, the count stays 0 whatever is cached; an empty
            // option for the object also gives 0.
            if (ShowRecommendationsInEditor)
            {
                var recommendations = staticCodeAnalysisController.GetCachedRecommendationsByDocument(obj);
                recommendationsCount = recommendations.HasValue ? recommendations.Value.Count() : 0;
            }
            return recommendationsCount;
        }

        public void GoToRecommendationsFor(IDocumentObject obj)
        {
            // With no subscribers the request is ignored; otherwise each handler receives the
            // object unchanged.
            ShowRecommendationsRequested?.Invoke(obj);
        }

        public event Action<IDocumentObject> ShowRecommendationsRequested;

        /// <summary>
        /// Read from the modeler settings on each access, so a changed setting applies to the next
        /// count.
        /// </summary>
        public bool ShowRecommendationsInEditor => modelerSettingsManager.Settings.ShowZenranixAssistPerformanceBotRecommendationsInEditor;
    }
}
