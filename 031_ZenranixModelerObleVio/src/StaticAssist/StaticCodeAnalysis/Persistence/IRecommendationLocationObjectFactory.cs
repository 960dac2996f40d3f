/*
 * Contract that maps a location to a persisted location object and builds a read-side
 * recommendation entity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Persistence {
    public interface IRecommendationLocationObjectFactory {
        /// <summary>
        /// The result is an Option, so callers must handle a location that yields no object.
        /// </summary>
        Option<RecommendationLocationObject> Create (ILocation location);

        StaticAssistReadRecommendation BuildRecommendationEntity (PerformanceBotRecommendation recommendation);
    }
}
