/*
 * Decides which best practice recommendations count as added or removed between inspections, using
 * a history object that the caller owns. Each call first compares the current recommendations with
 * the history and then overwrites the history with them. It also records whether analytics sending
 * was on at that point. When sending has just been turned on, the comparison is skipped and every
 * current recommendation is reported as added with the Reset reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

[Service]
public class InspectionHistoryController(IModelerSettingsManager modelerSettingsManager): IInspectionHistoryController
{
    /// <summary>
    /// Matching relies on the history entry's Equals against a live recommendation.
    /// </summary>
    private bool IsInHistory(BestPracticeBotRecommendation recommendation, SerializablePerformanceBotHistory history)
    {
        return history.RecommendationsInPreviousInspection.Any(h => h.Equals(recommendation));
    }

    public (IEnumerable<BestPracticeBotRecommendation>,
        IEnumerable<PerformanceBotHistoricalRecommendation>,
        RecommendationAnalyticsAddedReason)
        IdentifyAddedAndRemoved(
            IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations,
            Guid inspectionId,
            SerializablePerformanceBotHistory history)
    {
        // Built once, before the branch, so the removed check and the history update both use the
        // same converted list.
        var newHistoricalUnfilteredRecommendations = unfilteredRecommendations
            .Select(r => PerformanceBotHistoricalRecommendation.BuildFrom(r, inspectionId))
            .ToList();

        IEnumerable<BestPracticeBotRecommendation> addedRecommendations;
        IEnumerable<PerformanceBotHistoricalRecommendation> removedHistoricalRecommendations;
        RecommendationAnalyticsAddedReason addedReason;

        // Reset applies only to a loaded history whose last inspection ran with sending off while
        // sending is on now. An unloaded history goes to the normal comparison instead.
        if (history.IsDefaultUnloadedState == false
            && IsAnalyticsEnabledSincePreviousInspection(history)
        )
        {
            (addedRecommendations, removedHistoricalRecommendations) = ResetHistory(unfilteredRecommendations);
            addedReason = RecommendationAnalyticsAddedReason.Reset;
        }
        else
        {
            (addedRecommendations, removedHistoricalRecommendations) = IdentifyAddedAndRemovedFromHistory(unfilteredRecommendations, newHistoricalUnfilteredRecommendations, history);
            // Initialising marks a history that was never loaded, so all recommendations count as
            // added against an empty previous list.
            addedReason = history.IsDefaultUnloadedState ? RecommendationAnalyticsAddedReason.Initialising : RecommendationAnalyticsAddedReason.New;
        }

        // Runs after the comparison in both branches, because the comparison must read the
        // previous list before this call replaces it.
        UpdateHistory(newHistoricalUnfilteredRecommendations, history);

        return (addedRecommendations, removedHistoricalRecommendations, addedReason);
    }

    private (IEnumerable<BestPracticeBotRecommendation>, IEnumerable<PerformanceBotHistoricalRecommendation>) ResetHistory(
        IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations)
    {
        var addedRecommendations = unfilteredRecommendations;
        var removedRecommendations = Enumerable.Empty<PerformanceBotHistoricalRecommendation>();
        return (addedRecommendations, removedRecommendations);
    }

    private (IEnumerable<BestPracticeBotRecommendation>, IEnumerable<PerformanceBotHistoricalRecommendation>) IdentifyAddedAndRemovedFromHistory(
        IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations,
        List<PerformanceBotHistoricalRecommendation> newHistoricalUnfilteredRecommendations,
        SerializablePerformanceBotHistory history)
    {
        // Example: previous {A,B}, current {B,C}. Here C is added, and A is returned below as
        // removed.
        var addedRecommendations = unfilteredRecommendations
            .Where(r => !IsInHistory(r, history))
            .ToList();

        // Uses Contains on the historical entries, so this direction depends on their own equality
        // rather than on IsInHistory.
        var removedHistoricalRecommendations = history.RecommendationsInPreviousInspection
            .Where(h => !newHistoricalUnfilteredRecommendations.Contains(h))
            .ToList();

        return (addedRecommendations, removedHistoricalRecommendations);
    }

    private void UpdateHistory(
        List<PerformanceBotHistoricalRecommendation> newHistoricalUnfilteredRecommendations,
        SerializablePerformanceBotHistory history)
    {
        // The list is cleared and refilled in place, so the caller's history object holds the new
        // state after the call.
        history.RecommendationsInPreviousInspection.Clear();
        newHistoricalUnfilteredRecommendations.ForEach(r =>
        {
            history.RecommendationsInPreviousInspection.Add(r);
        });
        UpdateWasSendAnalyticsEventsEnabled(history);
    }

    /// <summary>
    /// True only for a change from off to on, checked against the value stored at the previous
    /// inspection.
    /// </summary>
    private bool IsAnalyticsEnabledSincePreviousInspection(SerializablePerformanceBotHistory history)
    {
        return history.WasSendAnalyticsEventsEnabled == false && modelerSettingsManager.Settings.SendAnalyticsEvents;
    }

    private void UpdateWasSendAnalyticsEventsEnabled(SerializablePerformanceBotHistory history)
    {
        // Stored for the next call's off-to-on check.
        history.WasSendAnalyticsEventsEnabled = modelerSettingsManager.Settings.SendAnalyticsEvents;
    }
}
