/*
 * Declares storage for suppression state: a query, suppress and unsuppress, a reload, and removal
 * of obsolete entries given the current recommendations.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface ISuppressStatePersistenceController
    {
        bool IsSuppressed(PerformanceBotRecommendation problem);

        void Suppress(PerformanceBotRecommendation problem);

        void Unsuppress(PerformanceBotRecommendation problem);

        void LoadSettings();

        void RemoveObsoleteRecommendations(IEnumerable<PerformanceBotRecommendation> recommendations);
    }
}
