/*
 * Decides whether static-analysis problems are hidden by the current project's performance-bot
 * settings. A problem is hidden if its code is a disabled best practice, or if each of its
 * unfiltered locations falls inside a suppressed module, domain model, page, microflow or rule.
 * The checker reads its configuration at construction and LoadSettings can replace it. While the
 * configuration is null, every check reports nothing suppressed. FilterLocations rebuilds a
 * problem so that it keeps only its unsuppressed locations. The factory builds the real checker
 * only while a project is open and otherwise hands out the no-op checker.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis {
	public class StaticAssistSuppressionChecker : IStaticAssistSuppressionChecker {
		/// <summary>
		/// Not readonly because LoadSettings replaces it, and it may be null.
		/// </summary>
		private PerformanceBotConfiguration configuration;
		private readonly IProjectUserSettingsManager projectUserSettingsManager;

		public StaticAssistSuppressionChecker(
			[NotNull] IProjectUserSettingsManager projectUserSettingsManager,
			[NotNull] IProjectManager projectManager
		) {
			this.projectUserSettingsManager = projectUserSettingsManager;
			var project = projectManager.Project;
			configuration = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(project);
		}

		public bool IsSuppressed(StaticCodeAnalysisProblem problem) {
			// Early out when the current project doesn't even have suppressions yet or no settings are loaded
			if (configuration == null)
				return false;

			// A disabled best practice hides the problem whatever its locations are.
			if (IsBestPracticeSuppressed(problem.Code))
				return true;

			// Don't mark locationless problems in the API as suppressed
			if (problem.NonFilteredLocations.Count == 0) return false;

			// Example: with one location in a suppressed page and one outside it, All gives false
			// and the problem stays visible; FilterLocations would drop only the suppressed
			// location.
			return problem.NonFilteredLocations.All(l => IsSuppressedForLocation(problem, l));
		}

		public void LoadSettings(IProject project) {
			// Get will just return null if project is null
			configuration = projectUserSettingsManager?.GetPart<PerformanceBotConfiguration>(project);
		}

		/// <summary>
		/// Starts from a copy without locations and adds back each entry of Locations that no
		/// suppression matches. A problem with no unfiltered locations keeps all of them, because
		/// IsSuppressedForLocation then returns false.
		/// </summary>
		public StaticCodeAnalysisProblem FilterLocations(StaticCodeAnalysisProblem p) =>
			StaticCodeAnalysisProblem
				.Build()
				.FromProblemWithoutLocations(p)
				.WithFilteredLocations(p.Locations, l => !IsSuppressedForLocation(p, l))
				.Build();

		private bool IsSuppressedForLocation(StaticCodeAnalysisProblem problem, ILocation location) {
			// Don't mark locationless problems in the API as suppressed
			if (problem.NonFilteredLocations.Count == 0 || configuration == null)
				return false;

			// One matching suppression is enough to hide the location.
			return configuration.Suppressions().Any(s => SuppressionMatches(s, location));
		}

		private static bool SuppressionMatches(StaticAssistSuppression suppression, ILocation location) {
			// Locations that are not document locations leave this null, so none of the checks
			// below can match them.
			var documentLocation = location as DocumentLocation;

			if (suppression.TypeOfElement == TypeOfElement.Module) {
				// Matches every document whose containing module's ID equals the suppression UUID,
				// whatever kind of document it is.
				return documentLocation?.Document?.GetModule()?.ID == suppression.Uuid;
			}
			
			if (suppression.TypeOfElement == TypeOfElement.DomainModel) {
				if (documentLocation?.Document is DomainModel domainModel) {
					// Compares the ID of the domain model reached through the container, not the
					// ID of the document itself.
					return domainModel.Container?.DomainModel?.ID == suppression.Uuid;
				}
			}

			// For these kinds, both the element type and the ID must agree. A DomainModel
			// suppression on a document that is not a domain model falls through to false.
			switch (documentLocation?.Document) {
				case Page page:
					return suppression.TypeOfElement == TypeOfElement.Page && page.ID == suppression.Uuid;
				case Microflow microflow:
					return suppression.TypeOfElement == TypeOfElement.Microflow && microflow.ID == suppression.Uuid;
				case global::Zenranix.Modeler.Microflows.Rule rule:
					return suppression.TypeOfElement == TypeOfElement.Rule && rule.ID == suppression.Uuid;
			}

			return false;
		}

		/// <summary>
		/// A missing configuration counts as not disabled.
		/// </summary>
		public bool IsBestPracticeSuppressed(string code) => configuration?.DisabledBestPractices.Contains(code) ?? false;
	}

	[Service]
	public class StaticAssistSuppressionCheckerFactory : IStaticAssistSuppressionCheckerFactory {
		private readonly IProjectUserSettingsManager projectUserSettingsManager;
		private readonly IProjectManager projectManager;

		public StaticAssistSuppressionCheckerFactory(IProjectUserSettingsManager projectUserSettingsManager,
			IProjectManager projectManager) {
			this.projectUserSettingsManager = projectUserSettingsManager;
			this.projectManager = projectManager;
		}

		/// <summary>
		/// The choice depends on whether a project is open at the moment Create is called.
		/// </summary>
		public IStaticAssistSuppressionChecker Create() =>
			projectManager.Project == null
				? new NoOpStaticAssistSuppressionChecker()
				as IStaticAssistSuppressionChecker
				: new StaticAssistSuppressionChecker(projectUserSettingsManager, projectManager);
	}
}
