/*
 * Decides whether performance-bot recommendations are hidden by the project's user settings. The
 * configuration part is read at construction and can be re-read for another project through
 * LoadSettings. A recommendation counts as suppressed when its code is in the disabled best
 * practices, or when every one of its unfiltered locations matches some suppression entry.
 * FilterLocations instead keeps the recommendation and drops only its matched locations. While the
 * configuration is null, nothing is suppressed and no location is dropped.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    public class PerformanceBotSuppressionChecker : IPerformanceBotSuppressionChecker
    {
        /// <summary>
        /// May become null through LoadSettings; every check below then treats that as no
        /// suppressions.
        /// </summary>
        private PerformanceBotConfiguration configuration;
        private readonly IProjectUserSettingsManager projectUserSettingsManager;

        public PerformanceBotSuppressionChecker([NotNull] IProjectUserSettingsManager projectUserSettingsManager, [NotNull] IProjectManager projectManager)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            var project = projectManager.Project;
            configuration = projectUserSettingsManager.GetPart<PerformanceBotConfiguration>(project);
        }

        /// <summary>
        /// Is it suppressed because of some configuration files for one or all locations?
        /// </summary>
        public bool IsSuppressed(PerformanceBotRecommendation problem)
        {
            if (configuration == null) return false;
            // A disabled code suppresses the problem regardless of its locations, so even a
            // problem with no locations can be suppressed this way.
            if (IsBestPracticeSuppressed(problem.Code)) return true;

            // if there are no locations it is not suppressed
            if (problem.NonFilteredLocations.Count == 0) return false;

            // is it suppressed for all locations?
            return problem.NonFilteredLocations.All(l => IsSuppressedForLocation(problem, l));
        }

        public void LoadSettings(IProject project)
        {
            configuration = projectUserSettingsManager?.GetPart<PerformanceBotConfiguration>(project);
        }

        /// <summary>
        /// Returns a new recommendation with all the suppressed locations filtered from problem.NonFilteredLocations
        /// </summary>
        public PerformanceBotRecommendation FilterLocations(PerformanceBotRecommendation p)
        {
            // Copies everything but the locations, then keeps only those no suppression matches.
            // Example: with locations A and B and a suppression on A's module, only B remains.
            return PerformanceBotRecommendation.CreateBuilder().FromRecommendationWithoutLocations(p)
                .WithFilteredLocations(p.NonFilteredLocations, l => !IsSuppressedForLocation(p, l))
                .Build();
        }

        private bool IsSuppressedForLocation(PerformanceBotRecommendation problem, ILocation location)
        {
            if (problem.NonFilteredLocations.Count == 0 || configuration == null) return false;
            // A single matching suppression entry is enough.
            return configuration.Suppressions().Any(s => SuppressionMatches(s, location));
        }

        private static bool SuppressionMatches(StaticAssistSuppression suppression, ILocation location)
        {
            // Any other location type yields null, so no branch matches and the result is false.
            DocumentLocation documentLocation = location as DocumentLocation;
            bool suppressed = false;

            // A module suppression applies to any document inside that module. The other branches
            // are chosen by the document's kind, and the suppression's element type must also
            // match. For example, a Page suppression never matches a location whose document is a
            // microflow.
            if (suppression.TypeOfElement == TypeOfElement.Module)
            {
                suppressed = documentLocation?.Document?.GetModule()?.ID == suppression.Uuid;
            }
            else if (suppression.TypeOfElement == TypeOfElement.DomainModel && documentLocation?.Document is DomainModel dm)
            {
                // The ID of the domain model reached through the container is compared, not the
                // document's own ID.
                suppressed = dm.Container?.DomainModel?.ID == suppression.Uuid;
            }
            else if (documentLocation?.Document is Page page)
            {
                suppressed = suppression.TypeOfElement == TypeOfElement.Page && page.ID == suppression.Uuid;
            }
            else if (documentLocation?.Document is Microflow microflow)
            {
                suppressed = suppression.TypeOfElement == TypeOfElement.Microflow && microflow.ID == suppression.Uuid;
            }
            else if (documentLocation?.Document is Rule rule)
            {
                suppressed = suppression.TypeOfElement == TypeOfElement.Rule && rule.ID == suppression.Uuid;
            }

            return suppressed;
        }

        public bool IsBestPracticeSuppressed(string code)
        {
            return configuration != null && configuration.DisabledBestPractices.Contains(code);
        }
    }
}
