/*
 * Reports MXP006 recommendations for user-module microflows that pass every registered filter.
 * Filters are injected as a collection, ordered by their declared Cost, and applied with All,
 * which stops at the first rejection, so a later filter in that order runs only for microflows the
 * earlier ones accepted. One MXP006FilterContext is shared by all microflows of a run, and the
 * microflow scan is a parallel query. Each surviving microflow becomes one recommendation carrying
 * its fixed texts, its location and each distinct place it is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow
{
    [Service]
    internal class MXP006MicroflowConvertibleToNanoflowDetector : IStaticCodeAnalysisDetector
    {
        private const String MXP006 = "MXP006";
        const string L2_POTENTIAL_IMPACT = "This may affect the time taken to load and display the page.";
        const string L2_HOW_TO_FIX = "Convert the Microflow Call activity to a Nanoflow Call.";

        private IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> Filters { get; }

        public MXP006MicroflowConvertibleToNanoflowDetector(IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> filters)
        {
            Filters = filters;
        }

        public String Code => MXP006;
        public String CodeDescription => "Microflow convertible to nanoflow";
        public string DocumentationUrl => PerformanceBotDocCategoryToUrl.Mxp006;
        public PerformanceBotCodeGroup CodeGroup => PerformanceBotCodeGroup.Microflow;

        private string ShortDescription(string microflowName) => $"The microflow '{microflowName}' could be converted to a nanoflow";
        private string L2Identified(string microflowName) => $"{Code}: The microflow '{microflowName}' contains actions that can run directly in a browser or on a device.";

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            // The result is deferred; filtering and recommendation building happen only when the
            // caller enumerates it.
            return FilterMicroflows(context).Select(mf => CreateProblemForMicroflow(mf, context));
        }

        IEnumerable<IMicroflow> FilterMicroflows(StaticCodeAnalysisContext context)
        {
            // AsParallel makes the Where below run across threads, so filters and the shared
            // filter context can be used concurrently and result order is not fixed.
            var microflows = context.Project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.GetDocuments<IMicroflow>(false)).AsParallel();

            var orderedFilters = Filters.OrderBy(f => f.Cost);

            // Built once per FilterMicroflows call, before the deferred query runs, so its lazy
            // sets are computed at most once per run rather than once per microflow.
            var filterContext = new MXP006FilterContext(context);

            return microflows.Where(m => IsMicroflowConvertibleToNanoflow(m, context, filterContext, orderedFilters));
        }

        private static bool IsMicroflowConvertibleToNanoflow(IMicroflow microflow, StaticCodeAnalysisContext context, MXP006FilterContext m2FilterContext, IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> filters)
        {
            return filters.All(f => f.Filter(microflow, context, m2FilterContext));
        }

        private PerformanceBotRecommendation CreateProblemForMicroflow(IMicroflow microflow, StaticCodeAnalysisContext context)
        {
            var builder = PerformanceBotRecommendation.CreateBuilder()
                .WithCode(Code)
                .WithShortDescriptionForL1(ShortDescription(microflow.Name))
                .WithL2Identified(L2Identified(microflow.Name))
                .WithL2HowToFix(L2_HOW_TO_FIX)
                .WithL2PotentialImpact(L2_POTENTIAL_IMPACT)
                .WithCauseLocation(ObleVio.PerformanceBot.Interfaces.Analytics.RecommendationAnalyticsCauseLocation.ForMicroflow(microflow))
                .WithDocumentationUrl(this.DocumentationUrl);
            // Duplicate usages are dropped with Distinct before each adds its origin as a usage
            // location.
            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(context.Usages
                .FindUsagesOf(microflow, microflow.Identifier, true, true)
                .Distinct(),
                u => builder.WithUsageLocation(u.Origin));
            return builder.Build();
        }
    }
}
