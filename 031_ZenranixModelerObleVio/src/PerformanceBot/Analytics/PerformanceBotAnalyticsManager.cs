/*
 * Reports performance-bot activity through IAnalyticsEventManager, wrapping each event in a
 * factory delegate or a deferred Select query. The two document methods and LogNewlyDetectedIssues
 * have empty bodies here, so those calls send nothing. As in the high-volume manager, the display
 * names come from codeDescriptionsHolder, and timestampProvider is read only for an auto-fixed
 * issue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class PerformanceBotAnalyticsManager : IPerformanceBotAnalyticsManager
    {
        private readonly IAnalyticsEventManager analytics;
        private readonly ICodeDescriptionsHolder codeDescriptionsHolder;
        /// <summary>
        /// Read only by LogNewlyAutoFixedIssue.
        /// </summary>
        private readonly ITimestampProvider timestampProvider;

        public PerformanceBotAnalyticsManager(IAnalyticsEventManager analytics, ICodeDescriptionsHolder codeDescriptionsHolder, ITimestampProvider _timestampProvider)
        {
            this.analytics = analytics;
            this.codeDescriptionsHolder = codeDescriptionsHolder;
            timestampProvider = _timestampProvider;
        }

        public void LogInspectionFinished(long elapsedMilliseconds, Guid inspectionId, long utcNow)
        {
            analytics.SendEvent(() => new InspectionFinishedAnalyticsEvent
            {
                Duration = elapsedMilliseconds,
                InspectionId = inspectionId,
                PayloadTimestampUtcSeconds = utcNow
            });
        }

        /// <summary>
        /// The query is deferred, so the CodeDescriptions lookup for each code runs only when the
        /// sequence is enumerated after it reaches SendEvents.
        /// </summary>
        public void LogNewlyEnabledBestPractices(IEnumerable<string> newlyEnabledPractices, long utcNow)
        {
            IEnumerable<UseCaseEnabledAnalyticsEvent> events = newlyEnabledPractices.Select(bestPractice => new UseCaseEnabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = bestPractice,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
            });
            analytics.SendEvents(() => events);
        }

        public void LogNewlyDisabledBestPractices(IEnumerable<string> newlyDisabledPractices, long utcNow)
        {
            IEnumerable<UseCaseDisabledAnalyticsEvent> events = newlyDisabledPractices.Select(bestPractice => new UseCaseDisabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = bestPractice,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
            });
            analytics.SendEvents(() => events);
        }

        /// <summary>
        /// Empty body: nothing is derived from the suppression sets and no event is sent.
        /// </summary>
        public void LogNewlyEnabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow) { }

        public void LogNewlyDisabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow) { }

        /// <summary>
        /// Each module id is copied into its own event, and all of them share the caller's utcNow.
        /// </summary>
        public void LogNewlyEnabledModules(IEnumerable<Guid> newlyEnabledModules, long utcNow)
        {
            IEnumerable<ModuleEnabledAnalyticsEvent> events = newlyEnabledModules.Select(moduleId => new ModuleEnabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, ModuleId = moduleId
            });
            analytics.SendEvents(() => events);
        }

        public void LogNewlyDisabledModules(IEnumerable<Guid> newlyDisabledModules, long utcNow)
        {
            IEnumerable<ModuleDisabledAnalyticsEvent> events = newlyDisabledModules.Select(moduleId => new ModuleDisabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, ModuleId = moduleId
            });
            analytics.SendEvents(() => events);
        }

        public void LogNewlyAutoFixedIssue(PerformanceBotRecommendation recommendation, Guid inspectionId)
        {
            // Taken from the provider at call time, since this method has no utcNow parameter.
            long timestampUtcSeconds = timestampProvider.Now;
            var code = recommendation.Code;
            var causeLocation = recommendation.AnalyticsCauseLocation;

            // Built eagerly, so the description lookup happens inside this call, not when the
            // delegate runs.
            var analyticEvent = new IssueAutoFixedAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = timestampUtcSeconds,
                UseCaseId = code,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[code],
                DocumentId = causeLocation.DocumentId,
                DocumentType = causeLocation.DocumentType,
                LocationId = causeLocation.CauseLocationId,
                LocationType = causeLocation.CauseLocationType,
                InspectionId = inspectionId,
                ModuleId = causeLocation.ModuleId,
            };
            
            analytics.SendEvent(() => analyticEvent);
        }

        /// <summary>
        /// Empty body, so detected issues produce no events through this manager.
        /// </summary>
        public void LogNewlyDetectedIssues(IEnumerable<PerformanceBotRecommendation> recommendations, Guid inspectionId, long utcNow) { }
    }
}
