/*
 * Checker that suppresses nothing: every recommendation and best practice is reported as not
 * suppressed, and loading settings does nothing.
 */
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    internal class NoOpPerformanceBotSuppressionChecker : IPerformanceBotSuppressionChecker
    {
        public bool IsSuppressed(PerformanceBotRecommendation problem)
        {
            return false;
        }

        public void LoadSettings(Core.IProject project)
        {
            // noop, no settings to load
        }

        /// <summary>
        /// Returns the same instance, with no locations removed.
        /// </summary>
        public PerformanceBotRecommendation FilterLocations(PerformanceBotRecommendation p)
        {
            return p;
        }

        public bool IsBestPracticeSuppressed(string code)
        {
            return false;
        }
    }
}
