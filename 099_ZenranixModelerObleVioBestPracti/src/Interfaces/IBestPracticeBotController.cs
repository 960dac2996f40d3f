using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    /// <summary>
    /// Runs the Best Practice Bot detectors over a project and keeps the active and suppressed
    /// recommendations of the last run, per document and per element.
    /// </summary>
    public interface IBestPracticeBotController
    {
        event Action ActiveRecommendationsChanged;

        bool InspectionWasPartial { get; }

        IReadOnlyCollection<BestPractice> BestPractices { get; }

        BestPracticeBotResult PerformNewAnalysis(BestPracticeBotContext context);

        IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations();
        IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations();
        IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations(IDocument document);
        IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations(IDocument document);
        IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations(IDocumentObject obj);
        IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations(IDocumentObject obj);
    }

    /// <summary>
    /// Gives the id of the last inspection, sent with analytics of what the user does with its
    /// recommendations.
    /// </summary>
    public interface InspectionIdHolder
    {
        Guid InspectionId { get; }
    }

    public enum RecommendationFilterState
    {
        Active,
        UserSuppressed,
        Hidden
    }

    /// <summary>
    /// Decides which recommendations and locations stay active; every registered filter must agree.
    /// </summary>
    [Utility.RegisterAll]
    public interface IActiveRecommendationsFilter
    {
        event Action FilterChanged;

        RecommendationFilterState GetRecommendationState(BestPracticeBotRecommendation recommendation);

        bool ShouldInclude(ILocation location);
    }

    /// <summary>
    /// Drops stored state (suppressions, read marks) of recommendations that a complete run no
    /// longer finds.
    /// </summary>
    [Utility.RegisterAll]
    public interface IBestPracticeGarbageCollector
    {
        void Collect(IReadOnlyCollection<BestPracticeBotRecommendation> existingRecommendations);
    }

    public interface ICodeDescriptionsHolder
    {
        IReadOnlyDictionary<string, string> CodeDescriptions { get; }
    }

    public interface IToReadPersistenceController
    {
        event Action ReadRecommendationsChanged;

        bool IsRead(BestPracticeBotRecommendation recommendation);

        void MarkAsRead(BestPracticeBotRecommendation recommendation);

        void MarkAsUnread(BestPracticeBotRecommendation recommendation);

        void RemoveObsoleteEntries(IEnumerable<BestPracticeBotRecommendation> recommendations);
    }

    public interface IBestPracticeBotNotificationPersistenceController
    {
        bool HasShownRecommendationsNotificationForThisApp();

        void MarkRecommendationsNotificationAsShown();

        void MarkRecommendationsNotificationAsNotShown();
    }
}
