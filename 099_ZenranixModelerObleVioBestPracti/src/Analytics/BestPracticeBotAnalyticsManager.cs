/*
 * Turns best-practice inspection results and user actions into analytics events and passes them to
 * the analytics event manager, with one SendEvent call for a single event or one SendEvents call
 * for a batch. Rule codes become display names through the code-descriptions holder. Cause
 * locations come from each recommendation's AnalyticsCauseLocation. Document events and newly
 * detected recommendation events are sent only while the DPA status manager reports DPA enabled,
 * and the other methods send without that check. Newly detected recommendations are first compared
 * with the persisted inspection history, which is loaded and saved on every such call whatever the
 * DPA state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

[Service]
class BestPracticeBotAnalyticsManager : IBestPracticeBotAnalyticsManager {
    private readonly ICodeDescriptionsHolder codeDescriptionsHolder;
    private readonly ITimestampProvider timestampProvider;
    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly IDPAStatusManager dpaStatusManager;
    private readonly IBestPracticeBotSettingsAnalyticsLogger settingsLogger;
    private readonly IInspectionHistoryPersistence inspectionHistoryPersistence;
    private readonly IInspectionHistoryController inspectionHistoryController;
    private readonly ILogger logger;

    /// <summary>
    /// Stores the collaborators and calls settingsLogger.Initialise once per manager instance,
    /// before any logging method can run; the class logger is fetched last from the log manager.
    /// </summary>
    public BestPracticeBotAnalyticsManager(ICodeDescriptionsHolder _codeDescriptionsHolder,
                                           ITimestampProvider _timestampProvider,
                                           IAnalyticsEventManager _analyticsEventManager,
                                           IDPAStatusManager _dpaStatusManager,
                                           IBestPracticeBotSettingsAnalyticsLogger _settingsLogger,
                                           IInspectionHistoryPersistence _inspectionHistoryPersistence,
                                           IInspectionHistoryController _inspectionHistoryController,
                                           ILogManager logManager) {
        codeDescriptionsHolder = _codeDescriptionsHolder;
        timestampProvider = _timestampProvider;
        analyticsEventManager = _analyticsEventManager;
        dpaStatusManager = _dpaStatusManager;
        settingsLogger = _settingsLogger;
        inspectionHistoryPersistence = _inspectionHistoryPersistence;
        inspectionHistoryController = _inspectionHistoryController;
        settingsLogger.Initialise();
        this.logger = logManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// The event is built inside the lambda passed to SendEvent, so it is created only when the
    /// event manager invokes that lambda; completeness comes from the caller, unlike in the
    /// exception variant.
    /// </summary>
    public void LogInspectionFinished(long elapsedMilliseconds,
                                      Guid inspectionId,
                                      long utcNow,
                                      BestPracticeBotRunKind runKind,
                                      BestPracticeBotRunCompleteOrPartial completeOrPartial,
                                      List<BestPracticeBotBestPracticeCount> bestPracticeCounts)
    {
        analyticsEventManager.SendEvent(() => new InspectionFinishedAnalyticsEvent
        {
            Duration = elapsedMilliseconds,
            InspectionId = inspectionId,
            PayloadTimestampUtcSeconds = utcNow,
            RunKind = runKind,
            CompleteOrPartial = completeOrPartial,
            BestPracticeCountList = bestPracticeCounts
        });
    }

    public void LogInspectionFinishedWithException(long elapsedMilliseconds,
                                                   Guid inspectionId,
                                                   long utcNow,
                                                   BestPracticeBotRunKind runKind,
                                                   Exception exceptionDuringInspection,
                                                   IEnumerable<string> failingBestPracticeCodes,
                                                   List<BestPracticeBotBestPracticeCount> bestPracticeCounts)
    {
        // Unlike LogInspectionFinished, the event is created up front because
        // SetExceptionDuringInspection must be applied to it before it is handed over; the lambda
        // then just returns the prepared instance.
        var analyticsEvent = new InspectionFinishedAnalyticsEvent
        {
            Duration = elapsedMilliseconds,
            InspectionId = inspectionId,
            PayloadTimestampUtcSeconds = utcNow,
            RunKind = runKind,
            CompleteOrPartial = BestPracticeBotRunCompleteOrPartial.PartialResultsDueToError,
            BestPracticeCountList = bestPracticeCounts
        };

        analyticsEvent.SetExceptionDuringInspection(exceptionDuringInspection, failingBestPracticeCodes);

        analyticsEventManager.SendEvent(() => analyticsEvent);
    }

    /// <summary>
    /// Select is lazy, so each UseCaseEnabled event and its CodeDescriptions lookup are built only
    /// when the event manager enumerates the sequence, not when this method is called; a code
    /// listed twice yields two events.
    /// </summary>
    public void LogNewlyEnabledBestPractices(IEnumerable<string> newlyEnabledPractices, long utcNow) {
        var events = newlyEnabledPractices.Select(bestPractice => new UseCaseEnabledAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = utcNow,
            UseCaseId = bestPractice,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
        });
        
        analyticsEventManager.SendEvents(() => events);
    }

    /// <summary>
    /// Mirror of LogNewlyEnabledBestPractices with disabled events; the same lazy enumeration
    /// applies, and an empty input gives an empty sequence.
    /// </summary>
    public void LogNewlyDisabledBestPractices(IEnumerable<string> newlyDisabledPractices, long utcNow) {
        var events = newlyDisabledPractices.Select(bestPractice => new UseCaseDisabledAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = utcNow,
            UseCaseId = bestPractice,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[bestPractice],
        });
        
        analyticsEventManager.SendEvents(() => events);
    }

    /// <summary>
    /// The timestamp comes from the timestamp provider at call time rather than from the caller.
    /// Document, module and location fields are copied from the recommendation's
    /// AnalyticsCauseLocation, and the display name is looked up from its code.
    /// </summary>
    public void LogNewlySuppressedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId) {
        var cause = recommendation.AnalyticsCauseLocation;
        var analyticEvent = new BestPracticeBotRecommendationSuppressedEvent()
        {
            PayloadTimestampUtcSeconds = timestampProvider.Now,
            DocumentId = cause.DocumentId,
            DocumentType = cause.DocumentType,
            ModuleId = cause.ModuleId,
            UseCaseId = recommendation.Code,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
            LocationId = cause.CauseLocationId,
            LocationType = cause.CauseLocationType,
            InspectionId = inspectionId,
        };
        
        analyticsEventManager.SendEvent(() => analyticEvent);
    }

    /// <summary>
    /// Same field mapping as LogNewlySuppressedRecommendation; only the event type, and so its
    /// event ID, differs.
    /// </summary>
    public void LogNewlyUnsuppressedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId) {
        var cause = recommendation.AnalyticsCauseLocation;
        var analyticEvent = new BestPracticeBotRecommendationUnsuppressedEvent()
        {
            PayloadTimestampUtcSeconds = timestampProvider.Now,
            DocumentId = cause.DocumentId,
            DocumentType = cause.DocumentType,
            ModuleId = cause.ModuleId,
            UseCaseId = recommendation.Code,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
            LocationId = cause.CauseLocationId,
            LocationType = cause.CauseLocationType,
            InspectionId = inspectionId,
        };
        
        analyticsEventManager.SendEvent(() => analyticEvent);
    }

    /// <summary>
    /// The arguments are suppression lists, so a document counts as newly enabled when it was in
    /// the old list but not the new one: old {A, B} and new {B, C} yield one event, for A. Except
    /// also drops duplicates, so a document listed twice gives one event.
    /// </summary>
    public void LogNewlyEnabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow) {
        // With DPA off, nothing is computed or sent, including the set difference.
        if (!dpaStatusManager.IsDpaEnabled) {
            return;
        }
        
        var newlyEnabledDocuments = oldSuppressionDocuments.Except(newSuppressionDocuments);
        var events = newlyEnabledDocuments.Select(document => new DocumentEnabledAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = utcNow,
            DocumentId = document.DocumentId.ToString(),
            DocumentType = document.DocumentType,
            ModuleId = document.ModuleId.ToString(),
        });
        
        analyticsEventManager.SendEvents(() => events);
    }

    /// <summary>
    /// Inverse of LogNewlyEnabledDocuments: documents that entered the suppression list are newly
    /// disabled, so old {A, B} and new {B, C} report only C.
    /// </summary>
    public void LogNewlyDisabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow) {
        if (!dpaStatusManager.IsDpaEnabled) {
            return;
        }
        
        var newlyDisabledDocuments = newSuppressionDocuments.Except(oldSuppressionDocuments);
        var events = newlyDisabledDocuments.Select(document => new DocumentDisabledAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = utcNow,
            DocumentId = document.DocumentId.ToString(),
            DocumentType = document.DocumentType,
            ModuleId = document.ModuleId.ToString(),
        });
        
        analyticsEventManager.SendEvents(() => events);
    }
    
    /// <summary>
    /// Unlike the document methods, module events have no DPA check; one event per module ID, built
    /// lazily as the sequence is enumerated.
    /// </summary>
    public void LogNewlyEnabledModules(IEnumerable<Guid> newlyEnabledModules, long utcNow) {
        var events = newlyEnabledModules.Select(moduleId => new ModuleEnabledAnalyticsEvent()
        {
            PayloadTimestampUtcSeconds = utcNow,
            ModuleId = moduleId
        });
        
        analyticsEventManager.SendEvents(() => events);
    }

    /// <summary>
    /// Same as LogNewlyEnabledModules with disabled events and no DPA check.
    /// </summary>
    public void LogNewlyDisabledModules(IEnumerable<Guid> newlyDisabledModules, long utcNow) {
        var events = newlyDisabledModules.Select(moduleId => new ModuleDisabledAnalyticsEvent()
        {
            PayloadTimestampUtcSeconds = utcNow,
            ModuleId = moduleId
        });
        
        analyticsEventManager.SendEvents(() => events);
    }

    public void LogNewlyAutoFixedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId) {
        // The provider is read once into utcNow. The fields mirror the suppression events, so an
        // auto-fixed issue is reported with the same location dimensions.
        var utcNow = timestampProvider.Now;
        var code = recommendation.Code;
        var cause = recommendation.AnalyticsCauseLocation;
        var analyticEvent = new IssueAutoFixedAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = utcNow,
            UseCaseId = code,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[code],
            DocumentId = cause.DocumentId,
            DocumentType = cause.DocumentType,
            LocationId = cause.CauseLocationId,
            LocationType = cause.CauseLocationType,
            InspectionId = inspectionId,
            ModuleId = cause.ModuleId,
        };
       
        analyticsEventManager.SendEvent(() => analyticEvent);
    }

    /// <summary>
    /// Compares this inspection's recommendations with the stored history, persists the history,
    /// then reports the additions and removals as one batch.
    /// </summary>
    public void LogNewlyDetectedRecommendations(
        IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations,
        Guid inspectionId,
        long utcNow) {
            // The history is loaded fresh on every call and passed to the controller. The
            // controller returns the added and removed entries plus a single reason that is copied
            // onto every added event.
            var inspectionHistory = inspectionHistoryPersistence.Load();

            var (addedRecommendations, removedRecommendations, addedReason) = inspectionHistoryController
                .IdentifyAddedAndRemoved(unfilteredRecommendations, inspectionId, inspectionHistory);

            // Saved before the DPA check, so the history object handed to the controller is
            // persisted even when no events are sent.
            inspectionHistoryPersistence.Save(inspectionHistory);

            if (!dpaStatusManager.IsDpaEnabled) {
                return;
            }

            // AddRange materializes both projections into one list at once, so every
            // CodeDescriptions lookup and cause-field read happens here rather than when the event
            // manager enumerates; added and removed events share the IssueAnalyticsEventBase
            // element type.
            var analyticEvents = new List<IssueAnalyticsEventBase>();
            analyticEvents.AddRange(addedRecommendations.Select((recommendation) => new RecommendationAddedAnalyticsEvent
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
                AddedReason = addedReason
            }));
            // Removed entries carry their cause fields directly as CauseDocumentId and related
            // properties rather than through AnalyticsCauseLocation, and their events have no
            // AddedReason.
            analyticEvents.AddRange(removedRecommendations.Select((recommendation) => new RecommendationRemovedAnalyticsEvent
            {
                PayloadTimestampUtcSeconds = utcNow,
                UseCaseId = recommendation.Code,
                UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
                DocumentId = recommendation.CauseDocumentId,
                DocumentType = recommendation.CauseDocumentType,
                LocationId = recommendation.CauseLocationId,
                LocationType = recommendation.CauseLocationType,
                InspectionId = inspectionId,
                ModuleId = recommendation.CauseModuleId
            }));

            analyticsEventManager.SendEvents(() => analyticEvents);
            
            // Logs the added and removed counts; when DPA is off the method returns before this
            // line.
            logger.Debug(
                $"PB [Inspection ID {inspectionId}] recommendations: {addedRecommendations.Count()} added, {removedRecommendations.Count()} removed");
    }

    /// <summary>
    /// One opened event per recommendation, all sharing the inspection ID and source.
    /// timestampProvider.Now is read inside the lambda, so each event takes the time at which the
    /// sequence is enumerated, not the time of this call.
    /// </summary>
    public void LogRecommendationsOpened(IEnumerable<BestPracticeBotRecommendation> recommendations, Guid inspectionId, RecommendationAnalyticsSource source) {
        var analyticEvent = recommendations.Select(recommendation => new RecommendationOpenedAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = timestampProvider.Now,
            DocumentId = recommendation.AnalyticsCauseLocation.DocumentId,
            DocumentType = recommendation.AnalyticsCauseLocation.DocumentType,
            ModuleId = recommendation.AnalyticsCauseLocation.ModuleId,
            UseCaseId = recommendation.Code,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
            LocationId = recommendation.AnalyticsCauseLocation.CauseLocationId,
            LocationType = recommendation.AnalyticsCauseLocation.CauseLocationType,
            InspectionId = inspectionId,
            Source = source
        });
        
        analyticsEventManager.SendEvents(() => analyticEvent);
    }

    /// <summary>
    /// Single-recommendation counterpart of LogRecommendationsOpened; here the timestamp is read
    /// when the event is built in this method.
    /// </summary>
    public void LogNavigatedToCause(BestPracticeBotRecommendation recommendation, Guid inspectionId, RecommendationAnalyticsSource source) {
        var analyticEvent = new NavigatedToCauseAnalyticsEvent
        {
            PayloadTimestampUtcSeconds = timestampProvider.Now,
            DocumentId = recommendation.AnalyticsCauseLocation.DocumentId,
            DocumentType = recommendation.AnalyticsCauseLocation.DocumentType,
            ModuleId = recommendation.AnalyticsCauseLocation.ModuleId,
            UseCaseId = recommendation.Code,
            UseCaseName = codeDescriptionsHolder.CodeDescriptions[recommendation.Code],
            LocationId = recommendation.AnalyticsCauseLocation.CauseLocationId,
            LocationType = recommendation.AnalyticsCauseLocation.CauseLocationType,
            InspectionId = inspectionId,
            Source = source
        };
        
        analyticsEventManager.SendEvent(() => analyticEvent);
    }
}

/// <summary>
/// An analytics event which indicates that a recommendation has been suppressed.
/// Analytics events are dimension-less, so don't explicitly include the InstanceId (Recommendation ID), which is a
/// fully identifying location which also depends on the code so has far too many possibilities for a dimension.
/// </summary>
class BestPracticeBotRecommendationSuppressedEvent : IssueAnalyticsEventBase
{
    /// <summary>
    /// Event identifier supplied to the base class for suppression events.
    /// </summary>
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_RECOMMENDATION_SUPPRESSED";
}

class BestPracticeBotRecommendationUnsuppressedEvent : IssueAnalyticsEventBase
{
    protected override string GetEventIdValue() => "PERFORMANCE_BOT_RECOMMENDATION_UNSUPPRESSED";
}
