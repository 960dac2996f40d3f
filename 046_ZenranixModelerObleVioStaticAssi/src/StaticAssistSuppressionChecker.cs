/*
 * Decides whether analysis problems are hidden by the project's static-assist configuration. A
 * problem is hidden entirely when its use case code is disabled or when every one of its locations
 * matches a suppression. Otherwise FilterLocations strips the matching locations and keeps the
 * full list as the non-filtered locations. The configuration is read from the current project at
 * construction and can be re-read for another project through LoadSettings. A location matches by
 * comparing a suppression's UUID against the ID of the page, microflow, rule or module behind a
 * document location, or against the domain model reached through the document's container.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Configuration;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    public class StaticAssistSuppressionChecker : IStaticAssistSuppressionChecker
    {
        /// <summary>
        /// May be null, in which case IsSuppressed and the per-location check report nothing as
        /// suppressed.
        /// </summary>
        private StaticAssistConfiguration configuration;

        private readonly IProjectUserSettingsManager projectUserSettingsManager;

        public StaticAssistSuppressionChecker([NotNull] IProjectUserSettingsManager projectUserSettingsManager, [NotNull] IProjectManager projectManager)
        {
            this.projectUserSettingsManager = projectUserSettingsManager;
            configuration = projectUserSettingsManager.GetPart<StaticAssistConfiguration>(projectManager.Project);
        }

        public bool IsSuppressed(StaticCodeAnalysisProblem problem)
        {
            if (configuration == null)
            {
                return false;
            }

            // A disabled use case hides the problem regardless of its locations.
            if (IsUseCaseSuppressed(problem.Code))
            {
                return true;
            }

            // Requires all locations to match, for example three locations with two suppressed
            // leaves the problem visible, and FilterLocations then keeps just the one unsuppressed
            // location.
            return problem.Locations.Count != 0 && problem.Locations.All(l => IsSuppressedForLocation(problem, l));
        }

        public void LoadSettings(IProject project)
        {
            // If the settings manager is null, the configuration becomes null and suppression is
            // turned off.
            configuration = projectUserSettingsManager?.GetPart<StaticAssistConfiguration>(project);
        }

        public StaticCodeAnalysisProblem FilterLocations(StaticCodeAnalysisProblem p)
        {
            return StaticCodeAnalysisProblem.Build()
                .FromProblemWithoutLocations(p)
                .WithLocations(p.Locations.Where(l => !IsSuppressedForLocation(p, l)))
                .WithNonFilteredLocations(p.Locations)
                .Build();
        }

        /// <summary>
        /// Shared by IsSuppressed and FilterLocations; true when any configured suppression matches
        /// this location.
        /// </summary>
        private bool IsSuppressedForLocation(StaticCodeAnalysisProblem problem, ILocation location)
        {
            if (problem.Locations.Count == 0 || configuration == null)
            {
                return false;
            }

            return configuration.Suppressions.Any(s => SuppressionMatches(s, location));
        }

        private static bool SuppressionMatches(StaticAssistSuppression suppression, ILocation location)
        {
            // Locations that are not document locations become null here, so they never match any
            // suppression.
            var documentLocation = location as DocumentLocation;
            // Each element kind compares the suppression UUID with a different ID; a module
            // suppression matches any document inside that module.
            return suppression.TypeOfElement switch
            {
                TypeOfElement.DomainModelOrEntityOrAssociationOrOption => (documentLocation?.Document as DomainModel)?.Container?.DomainModel?.ID is { } odmid && suppression.Uuid == odmid,
                TypeOfElement.Form => documentLocation?.Document is Page page && suppression.TypeOfElement == TypeOfElement.Form && page.ID == suppression.Uuid,
                TypeOfElement.Microflow => documentLocation?.Document is Microflow mf && suppression.TypeOfElement == TypeOfElement.Microflow && mf.ID == suppression.Uuid,
                TypeOfElement.Rule => documentLocation?.Document is Rule r && suppression.TypeOfElement == TypeOfElement.Rule && r.ID == suppression.Uuid,
                TypeOfElement.Module => documentLocation?.Document?.GetModule()?.ID is { } omid && suppression.Uuid == omid,
                _ => false
            };
        }

        public bool IsUseCaseSuppressed(string code)
        {
            // Matching is an exact membership test on the detector code.
            return configuration.DisabledUseCases.Contains(code);
        }
    }
}
