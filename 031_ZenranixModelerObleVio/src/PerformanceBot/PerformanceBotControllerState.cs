/*
 * Holds the controller's cached inspection results, a lookup from document objects to
 * recommendations, together with the current inspection id. Storing new results also starts a new
 * inspection id, while resetting the cache leaves the id unchanged.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.PerformanceBot
{
    class PerformanceBotControllerState
    {
        /// <summary>
        /// None means nothing is cached. Some holds the lookup from the most recent update.
        /// </summary>
        private Option<ILookup<IDocumentObject, PerformanceBotRecommendation>> problemCache  = Option.None;

        public PerformanceBotControllerState()
        {
            InspectionId = Guid.NewGuid();
        }

        public Option<ILookup<IDocumentObject, PerformanceBotRecommendation>> Cache => problemCache;

        public void UpdateCacheForNewInspection(Option<ILookup<IDocumentObject, PerformanceBotRecommendation>> cache)
        {
            problemCache = cache;
            InspectionId = Guid.NewGuid();
        }

        public Guid InspectionId { get; private set; }

        public void ResetCache()
        {
            problemCache  = Option.None;
        }
    }
}
