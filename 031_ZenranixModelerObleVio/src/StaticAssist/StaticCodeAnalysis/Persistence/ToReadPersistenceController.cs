/*
 * Tracks which recommendations the user has already read, storing each read one as a
 * code-plus-locations record in an in-memory set and in the project's performance bot
 * configuration. Anything not in the set counts as still to read. LoadSettings must be called
 * while a project is open, to swap in the stored configuration and rebuild the set. After
 * analysis, RemoveObsoleteEntries prunes read records that are no longer produced, except those
 * whose best practice is suppressed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Persistence
{
    using Interfaces;
    using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;

    [Service]
    class ToReadPersistenceController : IToReadPersistenceController
    {
        /// <summary>
        /// Built from the factory only on first use, which happens inside RemoveObsoleteEntries.
        /// </summary>
        private Lazy<IPerformanceBotSuppressionChecker> SuppressionChecker { get; }
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IRecommendationLocationObjectFactory recommendationLocationObjectFactory;
        private IPerformanceBotConfiguration settings = new PerformanceBotConfiguration();
        private HashSet<StaticAssistReadRecommendation> readRecommendationSet = new HashSet<StaticAssistReadRecommendation>();

        public ToReadPersistenceController(
            [NotNull]IProjectUserSettingsManager projectUserSettingsManager,
            [NotNull]IProjectManager projectManager,
            [NotNull] IPerformanceBotSuppressionCheckerFactory factory,
            [NotNull] IRecommendationLocationObjectFactory recommendationLocationObjectFactory)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.projectManager = projectManager;
            this.recommendationLocationObjectFactory = recommendationLocationObjectFactory;
            SuppressionChecker = new Lazy<IPerformanceBotSuppressionChecker>(factory.Create);
        }

        public IPerformanceBotConfiguration PerformanceBotConfiguration => settings;

        public bool IsToRead(PerformanceBotRecommendation problem)
        {
            return !ContainsReadRecommendation(problem);
        }

        /// <summary>
        /// When isToRead is true the read record is removed; when it is false the record is added
        /// unless already present. Example: calling MarkAsRead(p, false) twice leaves one record,
        /// and a later MarkAsRead(p, true) makes IsToRead(p) true again.
        /// </summary>
        public void MarkAsRead(PerformanceBotRecommendation problem, bool isToRead)
        {
            if (isToRead)
            {
                RemoveReadRecommendation(problem);
            }
            else if (!ContainsReadRecommendation(problem))
            {
                AddReadRecommendation(problem);
            }
        }

        private void AddReadRecommendation(PerformanceBotRecommendation problem)
        {
            // Two separate records are built, one kept in the set and one handed to the
            // configuration.
            readRecommendationSet.Add(recommendationLocationObjectFactory.BuildRecommendationEntity(problem));
            settings.AddReadRecommendation(recommendationLocationObjectFactory.BuildRecommendationEntity(problem));
        }

        private bool ContainsReadRecommendation(PerformanceBotRecommendation problem)
        {
            // The lookup relies on the record type's Equals and GetHashCode, because a fresh
            // record is built on each call.
            return readRecommendationSet.Contains(recommendationLocationObjectFactory.BuildRecommendationEntity(problem));
        }

        private void RemoveReadRecommendation(PerformanceBotRecommendation problem)
        {
            RemoveReadRecommendation(recommendationLocationObjectFactory.BuildRecommendationEntity(problem));
        }

        private void RemoveReadRecommendation(StaticAssistReadRecommendation recommendation)
        {
            // The set and the configuration are changed together, so IsToRead matches the stored
            // state.
            readRecommendationSet.Remove(recommendation);
            settings.RemoveReadRecommendation(recommendation);
        }

        /// <summary>
        /// Update the recommendations set to hold a copy of currently loaded settings
        /// this is necessary to prevent 'invalid' references to deleted settings objects.
        /// </summary>
        private void CreateReadRecommendationSet()
        {
            readRecommendationSet = settings.ReadRecommendations.ToSet<StaticAssistReadRecommendation>();
        }

        public void LoadSettings()
        {
            // With no project open, the current configuration and set are kept unchanged.
            if (projectManager.Project != null)
            {
                settings = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(projectManager.Project);
                CreateReadRecommendationSet();
            }
        }

        /// <summary>
        /// The purpose of this step is to remove obsolete ToRead entries once analysis has completed.
        /// </summary>
        public void RemoveObsoleteEntries(IEnumerable<PerformanceBotRecommendation> problems)
        {
            var recommendationsToBeRemoved = new List<StaticAssistReadRecommendation>();
            // Holds the records for the recommendations just produced; any stored read record
            // absent from this set is a candidate for pruning.
            var readEntriesSet = problems.Select(recommendationLocationObjectFactory.BuildRecommendationEntity).ToSet();

            foreach (var readRecommendation in settings.ReadRecommendations)
            {
                // contains checks equality on path + uuid + code
                if (!readEntriesSet.Contains(readRecommendation) && 
                    !(SuppressionChecker.Value?.IsBestPracticeSuppressed(readRecommendation.Code) ?? false)) // If a best practice is disabled, we dont remove the "to read" data
                {
                    // A record is pruned only when it is absent from the current results and its
                    // best practice is not suppressed; a null checker counts as not suppressed.
                    // Example: a stored record for code X with no matching result is kept while X
                    // is suppressed, and removed once it is not.
                    recommendationsToBeRemoved.Add(readRecommendation);
                }
            }

            // Removal runs only after enumeration of the configuration's read list ends, so that
            // list is not changed mid-loop.
            foreach (var recommendation in recommendationsToBeRemoved)
            {
                RemoveReadRecommendation(recommendation);
            }
        }
    }
}
