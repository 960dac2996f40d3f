/*
 * Tracks which static-analysis problems the user has already read and stores them in the project's
 * performance-bot settings. Each problem is reduced to a recommendation made of its code plus its
 * location records. An in-memory set mirrors the settings list for lookups, and every add or
 * remove updates both. LoadSettings must run once a project is open so that the default empty
 * configuration is replaced and the set is rebuilt. SaveSettings writes the changes through the
 * settings manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using C = Zenranix.Modeler.IModelerComponents;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.ToRead {
	[Service]
	class ToReadPersistenceController : IToReadPersistenceController {
		private IProjectUserSettingsManager projectUserSettingsManager;
		private IProjectManager projectManager;
		private IRecommendationLocationObjectFactory recommendationLocationObjectFactory;
		/// <summary>
		/// Lazy, so the factory's Create runs on first use, and whether a project is open at that
		/// moment picks the no-op checker or the real one.
		/// </summary>
		private Lazy<IStaticAssistSuppressionChecker> SuppressionChecker { get; }
		/// <summary>
		/// A fresh configuration, so calls made before LoadSettings work on unsaved in-memory
		/// state.
		/// </summary>
		private IStaticAssistConfiguration settings = new PerformanceBotConfiguration();
		private HashSet<StaticAssistReadRecommendation> readRecommendationSet = new HashSet<StaticAssistReadRecommendation>();


		public ToReadPersistenceController(
			[NotNull] IProjectUserSettingsManager projectUserSettingsManager,
			[NotNull] IProjectManager projectManager,
			[NotNull] IStaticAssistSuppressionCheckerFactory factory,
			[NotNull] IRecommendationLocationObjectFactory recommendationLocationObjectFactory)
		{
			this.projectUserSettingsManager = projectUserSettingsManager;
			this.projectManager = projectManager;
			this.recommendationLocationObjectFactory = recommendationLocationObjectFactory;
			SuppressionChecker = new Lazy<IStaticAssistSuppressionChecker>(factory.Create);
		}


		/// <summary>
		/// A problem counts as unread until the set holds a recommendation that compares equal to
		/// the one built from it.
		/// </summary>
		public bool IsToRead(StaticCodeAnalysisProblem problem) => !ContainsReadRecommendation(problem);

		public void MarkAsRead(StaticCodeAnalysisProblem problem, bool isToRead) {
			// True removes the entry. False adds it only when it is absent, so the settings list
			// gains no repeat.
			if (isToRead)
				RemoveReadRecommendation(problem);
			else if (!ContainsReadRecommendation(problem))
				AddReadRecommendation(problem);
		}

		private void AddReadRecommendation(StaticCodeAnalysisProblem problem) {
			readRecommendationSet.Add(MakeReadRecommendation(problem));
			// Builds a second instance for the settings, so the set and the settings do not share
			// one object.
			settings.AddReadRecommendation(MakeReadRecommendation(problem));
		}

		private bool ContainsReadRecommendation(StaticCodeAnalysisProblem problem) => readRecommendationSet.Contains(MakeReadRecommendation(problem));

		private void RemoveReadRecommendation(StaticCodeAnalysisProblem problem) => RemoveReadRecommendation(MakeReadRecommendation(problem));

		private void RemoveReadRecommendation(StaticAssistReadRecommendation recommendation) {
			readRecommendationSet.Remove(recommendation);
			settings.RemoveReadRecommendation(recommendation);
		}

		private void CreateReadRecommendationSet() {
			// Replaces the set entirely with the loaded entries, dropping anything recorded
			// before.
			readRecommendationSet = settings.ReadRecommendations.ToSet();
		}

		public void LoadSettings() {
			// With no project open, the current settings and set stay as they are.
			if (projectManager.Project != null) {
				settings = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(projectManager.Project);
				CreateReadRecommendationSet();
			}
		}

		public void SaveSettings() {
			projectUserSettingsManager.SaveSettings();
		}

		public void RemoveObsoleteEntries(IEnumerable<StaticCodeAnalysisProblem> problems) {
			var toRemove = new List<StaticAssistReadRecommendation>();
			// Recommendations for the problems still reported, compared against the stored
			// entries.
			var setFound = problems.Select(this.MakeReadRecommendation).ToSet();
			foreach (var recommendation in settings.ReadRecommendations) {
				if (!setFound.Contains(recommendation)) {
					// Don't remove if the check is disabled for this project
					if (!(SuppressionChecker.Value?.IsBestPracticeSuppressed(recommendation.Code) ?? false)) {
						toRemove.Add(recommendation);
					}
				}
			}

			// Removal waits for a second loop because the first loop enumerates
			// settings.ReadRecommendations.
			foreach (var recommendation in toRemove) {
				RemoveReadRecommendation(recommendation);
			}
		}

		internal StaticAssistReadRecommendation MakeReadRecommendation(StaticCodeAnalysisProblem problem) {
			var recommendationLocationObjects = new List<RecommendationLocationObject>();

			// Locations without a record are skipped, so a problem whose locations are all of that
			// kind is identified by its code alone, with an empty list.
			foreach (var location in problem.NonFilteredLocations) {
				var locationObject = recommendationLocationObjectFactory.Create(location);
				if (locationObject.HasValue)
					recommendationLocationObjects.Add(locationObject.Value);
			}

			return new StaticAssistReadRecommendation() {
				Code = problem.Code,
				LocationObjects = recommendationLocationObjects
			};
		}
	}
}
