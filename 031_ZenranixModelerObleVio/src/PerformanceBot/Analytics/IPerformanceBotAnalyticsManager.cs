/*
 * Defines how performance-bot activity is reported: finished inspections, best-practice, document
 * and module enable or disable changes, and detected or auto-fixed issues. Every method except the
 * auto-fixed one takes utcNow in seconds.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    public interface IPerformanceBotAnalyticsManager
    {
        void LogInspectionFinished(long elapsedMilliseconds, Guid inspectionId, long utcNow);
        void LogNewlyEnabledBestPractices(IEnumerable<string> newlyEnabledPractices, long utcNow);
        void LogNewlyDisabledBestPractices(IEnumerable<string> newlyDisabledPractices, long utcNow);
        /// <summary>
        /// Both document methods take the whole old and new suppression sets; in the high-volume
        /// implementation, each method works out its own difference.
        /// </summary>
        void LogNewlyEnabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow);
        void LogNewlyDisabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow);
        void LogNewlyEnabledModules(IEnumerable<Guid> newlyEnabledModules, long utcNow);
        void LogNewlyDisabledModules(IEnumerable<Guid> newlyDisabledModules, long utcNow);
        /// <summary>
        /// Takes no timestamp; the implementations read it from their ITimestampProvider.
        /// </summary>
        void LogNewlyAutoFixedIssue(PerformanceBotRecommendation recommendation, Guid inspectionId);
        void LogNewlyDetectedIssues(IEnumerable<PerformanceBotRecommendation> recommendations, Guid inspectionId, long utcNow);
    }
}
