/*
 * Implements the analytics contract for the high-volume channel. Each method maps its inputs onto
 * the event classes beside it and hands IHighVolumeAnalyticsManager a delegate that yields those
 * events. Collections become lazy Select queries, so event objects and description lookups are
 * created only when the sequence is enumerated, and again on every enumeration. Callers pass
 * timestamps in seconds, and LogNewlyAutoFixedIssue is the only method that reads the clock
 * itself. Document changes arrive as two whole suppression sets, and a set difference turns them
 * into enabled and disabled events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics.HighVolume;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class PerformanceBotAnalyticsManagerHighVolume : IPerformanceBotAnalyticsManager
    {
        /// <summary>
        /// Maps a best-practice code to its display name and is read for every use-case and issue
        /// event.
        /// </summary>
        private readonly ICodeDescriptionsHolder codeDescriptionsHolder;
        /// <summary>
        /// Read only by LogNewlyAutoFixedIssue, which stores its value as a seconds timestamp.
        /// </summary>
        private readonly ITimestampProvider timestampProvider;
        private readonly IHighVolumeAnalyticsManager highVolumeAnalyticsManager;

        public PerformanceBotAnalyticsManagerHighVolume(ICodeDescriptionsHolder codeDescriptionsHolder, ITimestampProvider _timestampProvider, IHighVolumeAnalyticsManager _highVolumeAnalyticsManager)
        {
            this.codeDescriptionsHolder = codeDescriptionsHolder;
            timestampProvider = _timestampProvider;
            highVolumeAnalyticsManager = _highVolumeAnalyticsManager;
        }

        /// <summary>
        /// Duration is sent as given in milliseconds, and the event's ToDictionary scales utcNow
        /// from seconds to milliseconds.
        /// </summary>
        public void LogInspectionFinished(long elapsedMilliseconds, Guid inspectionId, long utcNow)
        {
            highVolumeAnalyticsManager.SendEvent(() => new InspectionFinishedAnalyticsEvent
            {
                Duration = elapsedMilliseconds,
                InspectionId = inspectionId,
                PayloadTimestampUtcSeconds = utcNow
            });
        }

        public void LogNewlyEnabledBestPractices(IEnumerable<string> newlyEnabledPractices, long utcNow)
        {
            // Deferred query: the CodeDescriptions lookup for each code runs when the sequence is
            // enumerated after SendEvents receives it, so any lookup error surfaces there and not
            // in this method.
            IEnumerable<UseCaseEnabledAnalyticsEvent> events = newlyEnabledPractices.Select(bestPractice => new UseCaseEnabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = bestPractice,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
            });
            // An empty input still leads to a SendEvents call, with an empty sequence.
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyDisabledBestPractices(IEnumerable<string> newlyDisabledPractices, long utcNow)
        {
            // Mirrors LogNewlyEnabledBestPractices with the disabled event type, and the lookups
            // are deferred in the same way.
            IEnumerable<UseCaseDisabledAnalyticsEvent> events = newlyDisabledPractices.Select(bestPractice => new UseCaseDisabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = bestPractice,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
            });
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyEnabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow)
        {
            // Documents that are in the old suppression set but not in the new one. Except
            // compares them by the type's default equality and also drops duplicates, so old {A,
            // B} with new {B, C} gives {A}.
            IEnumerable<DocumentIdForAnalytics> newlyEnabledDocuments = oldSuppressionDocuments.Except(newSuppressionDocuments);
            // Ids are turned into strings here because ProjectModelAnalyticsEventBase stores them
            // as strings, unlike the module and issue events.
            IEnumerable<DocumentEnabledAnalyticsEvent> events = newlyEnabledDocuments.Select(document => new DocumentEnabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, 
                DocumentId = document.DocumentId.ToString(),
                DocumentType = document.DocumentType,
                ModuleId = document.ModuleId.ToString()
            });
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyDisabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow) 
        {
            // The reverse difference: with old {A, B} and new {B, C}, only C is newly suppressed
            // and reported as disabled.
            IEnumerable<DocumentIdForAnalytics> newlyDisabledDocuments = newSuppressionDocuments.Except(oldSuppressionDocuments);
            IEnumerable<DocumentDisabledAnalyticsEvent> events = newlyDisabledDocuments.Select(document => new DocumentDisabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, 
                DocumentId = document.DocumentId.ToString(),
                DocumentType = document.DocumentType,
                ModuleId = document.ModuleId.ToString()
            });
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyEnabledModules(IEnumerable<Guid> newlyEnabledModules, long utcNow)
        {
            // Module ids stay Guids here; ModuleAnalyticsEventBase turns them into strings when it
            // serializes the event.
            IEnumerable<ModuleEnabledAnalyticsEvent> events = newlyEnabledModules.Select(moduleId => new ModuleEnabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, ModuleId = moduleId
            });
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyDisabledModules(IEnumerable<Guid> newlyDisabledModules, long utcNow)
        {
            IEnumerable<ModuleDisabledAnalyticsEvent> events = newlyDisabledModules.Select(moduleId => new ModuleDisabledAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow, ModuleId = moduleId
            });
            highVolumeAnalyticsManager.SendEvents(() => events);
        }

        public void LogNewlyAutoFixedIssue(PerformanceBotRecommendation recommendation, Guid inspectionId)
        {
            // Unlike the other methods, the timestamp comes from the provider at call time and not
            // from a value passed in by the caller.
            long timestampUtcSeconds = timestampProvider.Now;
            var code = recommendation.Code;
            var causeLocation = recommendation.AnalyticsCauseLocation;

            // Built eagerly, so the CodeDescriptions lookup runs inside this call, and the
            // delegate then returns this single instance.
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
            
            highVolumeAnalyticsManager.SendEvent(() => analyticEvent);
        }

        public void LogNewlyDetectedIssues(IEnumerable<PerformanceBotRecommendation> recommendations, Guid inspectionId, long utcNow)
        {
            // Carries the same fields as the auto-fixed event, but each event is built lazily per
            // recommendation, stamped with the caller's utcNow and tagged with the shared
            // inspectionId.
            IEnumerable<IssueDetectedAnalyticsEvent> analyticEvent = recommendations.Select(recommendation => new IssueDetectedAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = recommendation.Code,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
                DocumentId = recommendation.AnalyticsCauseLocation.DocumentId,
                DocumentType = recommendation.AnalyticsCauseLocation.DocumentType,
                LocationId = recommendation.AnalyticsCauseLocation.CauseLocationId,
                LocationType = recommendation.AnalyticsCauseLocation.CauseLocationType,
                InspectionId = inspectionId,
                ModuleId = recommendation.AnalyticsCauseLocation.ModuleId,
            });
            highVolumeAnalyticsManager.SendEvents(() => analyticEvent);
        }
    }
}
