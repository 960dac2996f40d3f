/*
 * Acts as a garbage-collection step for best-practice recommendations: Collect passes the current
 * recommendations unchanged to the injected to-read controller's RemoveObsoleteEntries.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot
{
    [Service]
    public class BestPracticeReadRecommendationsCleaner : IBestPracticeGarbageCollector
    {
        private readonly IToReadPersistenceController controller;

        public BestPracticeReadRecommendationsCleaner(IToReadPersistenceController controller)
        {
            this.controller = controller;
        }
        public void Collect(IReadOnlyCollection<BestPracticeBotRecommendation> existingRecommendations)
        {
            // Nothing is filtered or null-checked here, so the controller decides which entries
            // count as obsolete.
            controller.RemoveObsoleteEntries(existingRecommendations);
        }
    }
}
