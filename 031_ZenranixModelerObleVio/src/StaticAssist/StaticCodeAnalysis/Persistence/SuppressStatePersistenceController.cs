/*
 * Keeps track of which recommendations the user has suppressed, holding each one as a
 * code-plus-locations record both in an in-memory set used for lookups and in the project's
 * performance bot configuration. LoadSettings must run once a project is open, to replace the
 * default configuration with the project's stored part and rebuild the set from it. Until then the
 * set starts empty and the configuration is a new default instance. Every query rebuilds the
 * record from the live recommendation, so matching relies on the record's equality rather than
 * object identity. After analysis, RemoveObsoleteRecommendations drops suppressions that no
 * current recommendation matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Persistence
{
    using Interfaces;
    using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
    using Zenranix.Modeler.Storage;

    [Service]
    public class SuppressStatePersistenceController : ISuppressStatePersistenceController
    {
        private readonly IRecommendationLocationObjectFactory recommendationLocationObjectFactory;
        private readonly IProjectManager projectManager;
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private HashSet<StaticAssistReadRecommendation> suppressedRecommendationSet = new HashSet<StaticAssistReadRecommendation>();
        private IPerformanceBotConfiguration settings = new PerformanceBotConfiguration();

        public SuppressStatePersistenceController(
            [NotNull]IRecommendationLocationObjectFactory recommendationLocationObjectFactory,
            [NotNull]IProjectManager projectManager,
            [NotNull]IProjectUserSettingsManager projectUserSettingsManager)
        {
            this.projectManager = projectManager;
            this.recommendationLocationObjectFactory = recommendationLocationObjectFactory;
            this.projectUserSettingsManager = projectUserSettingsManager;
        }

        public IPerformanceBotConfiguration PerformanceBotConfiguration => settings;

        public void Suppress(PerformanceBotRecommendation recommendation)
        {
            // The guard keeps a repeated Suppress call from adding a duplicate entry to the
            // configuration; two records are built, one for the set and one for the configuration.
            if (!IsSuppressed(recommendation))
            {
                suppressedRecommendationSet.Add(recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation));
                settings.SuppressRecommendation(recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation));
            }
        }

        /// <summary>
        /// Removes the recommendation of the Suppressed recommendations list
        /// </summary>
        public void Unsuppress(PerformanceBotRecommendation recommendation)
        {
            if (IsSuppressed(recommendation))
            {
                suppressedRecommendationSet.Remove(recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation));
                settings.UnsuppressRecommendation(recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation));
            }
        }

        public bool IsSuppressed(PerformanceBotRecommendation recommendation)
        {
            // The HashSet lookup uses the record type's Equals and GetHashCode, since the record
            // is freshly built here.
            return suppressedRecommendationSet.Contains(recommendationLocationObjectFactory.BuildRecommendationEntity(recommendation));
        }

        public void LoadSettings()
        {
            // Without an open project nothing changes, and the previous configuration and set stay
            // in use.
            if (projectManager.Project != null)
            {
                settings = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(projectManager.Project);
                CreateSuppressedRecommendationSet();
            }
        }

        /// <summary>
        /// Updates the suppressed recommendations set to  hold a word for word copy of the currently
        ///  loaded settings. This is necessary to prevent 'invalid' references to deleted/loaded
        ///  settings objects.
        /// </summary>
        private void CreateSuppressedRecommendationSet()
        {
            suppressedRecommendationSet = settings.SuppressedRecommendations.ToSet<StaticAssistReadRecommendation>();
        }

        /// <summary>
        /// The purpose of this step is to remove obsolete recommendation entries once analysis has completed.
        /// </summary>
        public void RemoveObsoleteRecommendations(IEnumerable<PerformanceBotRecommendation> nonFilteredRecommendations)
        {
            var recommendationsToBeRemoved = new List<StaticAssistReadRecommendation>();
            // Example: if the current recommendations map to records A and B while the
            // configuration lists A and C, only C is removed from both the set and the
            // configuration.
            var readEntriesSet = nonFilteredRecommendations.Select(recommendationLocationObjectFactory.BuildRecommendationEntity).ToSet();

            foreach (var suppressedRecommendation in settings.SuppressedRecommendations)
            {
                if (!readEntriesSet.Contains(suppressedRecommendation))
                {
                    recommendationsToBeRemoved.Add(suppressedRecommendation);
                }
            }

            // Removal happens only after the first loop finishes, so the configuration's list is
            // not changed while it is being enumerated.
            foreach (var recommendation in recommendationsToBeRemoved)
            {
                RemoveRecommendation(recommendation);
            }
        }

        private void RemoveRecommendation(StaticAssistReadRecommendation recommendation)
        {
            // The set and the configuration are updated together, so IsSuppressed agrees with what
            // is stored.
            suppressedRecommendationSet.Remove(recommendation);
            settings.UnsuppressRecommendation(recommendation);
        }
    }
}
