/*
 * Reports widget converters whose target widget definition is missing or out of date, and runs
 * only when new widget generation is enabled. It gathers the converters registered for the
 * distinct platforms of the project's navigation profiles and splits them by IsGenerationOnly.
 * With the modern client off both groups are checked; with it on, only the first group is.
 * Converters are deduplicated by TargetWidgetId, so each target widget is reported at most once
 * per run.
 */
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util.WidgetConverter;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class ConversionCheck : IProjectCheck
    {
        /// <summary>
        /// Resolved once when the type is initialized and shared by every instance.
        /// </summary>
        private static readonly IWidgetConverterRegistry widgetConverterRegistry = ServiceLocator.ObsoleteResolve<IWidgetConverterRegistry>();
        public int Weight => 1;
        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            if (!ModernWebClientUtil.IsNewWidgetGenerationEnabled(project))
                return;

            // Distinct ensures each platform is queried only once, even when several profiles
            // share it.
            var (unusedGenerationOnlyList, usedGenerationOnlyList) = project.GetNavigation()
            .Profiles.Select(p => p.GetPlatform()).Distinct()
            .SelectMany(p => widgetConverterRegistry.GetConvertersFor(p, selectGenerationOnly: true))
            .Partition(c => c.IsGenerationOnly);


            if (!ModernWebClientUtil.IsModernClientEnabled(project))
            {
                usedGenerationOnlyList.Union(unusedGenerationOnlyList).DistinctBy(c => c.TargetWidgetId)
                    .ForEach(c =>
                    {
                        CheckGenerationOnly(project, problems, c);
                    });
                return;
            }

            unusedGenerationOnlyList.DistinctBy(c => c.TargetWidgetId).ForEach(c =>
            {
                CheckGenerationOnly(project, problems, c);
            });
        }

        public void OnProjectClosed()
        {
        }

        private static void CheckGenerationOnly(IProject project, IProblems problems, IWidgetConverter converter)
        {
            var targetWidgetDefinition = converter.GetTargetType();
            // Migration mode or the global ignore flag lowers every problem to Warning. Otherwise
            // the modern client setting chooses between Error and Info, so with the modern client
            // off the check only informs.
            var severity = ModernWebClientUtil.IsMigrationModeEnabled(project) || ModernWebClientUtil.ShouldIgnoreUnsupportedWidgets
                ? ProblemSeverity.Warning
                : (ModernWebClientUtil.IsModernClientEnabled(project) ? ProblemSeverity.Error : ProblemSeverity.Info);
            // A missing target definition ends the check for this converter, so the version check
            // below runs only when a definition exists. The message names the module to download
            // when the converter has one.
            if (targetWidgetDefinition is null)
            {
                problems.AddProblem(
                    converter.ModuleName is not null
                        ? ProblemDescriptions.CE0812__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND_DOWNLOAD_MODULE(converter.ModuleName)
                        : ProblemDescriptions.CE0813__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_NOT_FOUND(converter.TargetWidgetName),
                    severity);
                    return;
            }

            // The problem carries the installed target version and the widget name, plus the
            // module when there is one.
            if (!converter.IsTargetVersionValid(validateOrder: true))
            {
                problems.AddProblem(
                    converter.ModuleName is not null
                        ? ProblemDescriptions.CE0814__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE_DONWLOAD_MODULE(targetWidgetDefinition.Version, converter.TargetWidgetName, converter.ModuleName)
                        : ProblemDescriptions.CE0815__CONTENT_GENERATION_WIDGET_NOT_SUPPORTED_AND_TARGET_WIDGET_IS_NOT_UP_TO_DATE(targetWidgetDefinition.Version, converter.TargetWidgetName),
                    severity);
            }
        }
    }
}
