/*
 * Implements the same garbage-collector contract for suppressions: Collect passes the current
 * recommendations straight to the injected suppression controller's RemoveObsoleteSuppressions.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot
{
    [Service]
    public class BestPracticeSuppressionCleaner : IBestPracticeGarbageCollector
    {
        private readonly IBestPracticeSuppressionController controller;

        public BestPracticeSuppressionCleaner(IBestPracticeSuppressionController controller)
        {
            this.controller = controller;
        }

        public void Collect(IReadOnlyCollection<BestPracticeBotRecommendation> existingRecommendations)
        {
            // The collection is passed on as is, so the controller also receives an empty set and
            // decides how to handle it.
            controller.RemoveObsoleteSuppressions(existingRecommendations);
        }
    }
}
