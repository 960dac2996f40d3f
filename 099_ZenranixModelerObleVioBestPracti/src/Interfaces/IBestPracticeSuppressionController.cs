/*
 * Declares what the rest of the best practice checks rely on to keep track of the user's
 * suppressions and disabled best practice codes. Callers subscribe to SuppressionsChanged to
 * refresh, read the two collections, and ask one of the IsDisabled overloads or IsSuppressed
 * before showing a recommendation.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using PerformanceBotSuppression = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistSuppression;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    /// <summary>
    /// The user's suppressions (of documents and modules, of single recommendations) and disabled
    /// best practices, kept in the project user settings.
    /// </summary>
    public interface IBestPracticeSuppressionController
    {
        event Action SuppressionsChanged;

        IReadOnlyCollection<PerformanceBotSuppression> Suppressions { get; }

        IReadOnlyCollection<string> DisabledBestPractices { get; }

        void AddSuppression(BestPracticeBotRecommendation recommendation);

        void RemoveSuppression(BestPracticeBotRecommendation recommendation);

        /// <summary>
        /// Receives the recommendations that still exist, so that suppressions with no matching
        /// recommendation in that collection can be dropped.
        /// </summary>
        void RemoveObsoleteSuppressions(IReadOnlyCollection<BestPracticeBotRecommendation> existingRecommendations);

        /// <summary>
        /// Takes both the document suppressions and the disabled codes in one call, so the whole
        /// configuration is replaced together rather than one entry at a time.
        /// </summary>
        void UpdateConfiguration(IEnumerable<PerformanceBotSuppression> documentSuppressions, IEnumerable<string> disabledCodes);

        bool IsDisabled(string code);

        bool IsDisabled(ILocation location);

        bool IsDisabled(BestPracticeBotRecommendation recommendation);

        bool IsSuppressed(BestPracticeBotRecommendation recommendation);
    }
}
