/*
 * Reports each microflow in any module that every injected filter accepts as a candidate for
 * conversion to a nanoflow. The detection run first hands the context to the fixer, then builds a
 * parallel query that tries the filters on each microflow in order of cost. Each microflow that
 * passes becomes a recommendation with the microflow as its cause and each of its usages as a
 * usage location. The sequence is lazy, so filtering happens only when the caller enumerates it.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;
using BestPracticeBotDocCategoryToUrl = Detectors.Utils.BestPracticeBotDocCategoryToUrl;

[Service]
internal class MXP006MicroflowConvertibleToNanoflowDetector : SingleBestPracticeDetectorBase {

    private readonly IMXP006MicroflowConvertibleToNanoflowFixer fixer;

    /// <summary>
    /// A microflow is reported only if all of these accept it, so adding a filter can only narrow
    /// the results.
    /// </summary>
    private IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> Filters { get; }

    protected override BestPractice BestPractice { get; } = new BestPractice(
        BestPracticeCategory.Performance,
        MXP006,
        "Microflow convertible to nanoflow",
        BestPracticeBotDocCategoryToUrl.Mxp006,
        BestPracticeBotCodeGroup.Microflow
    );

    private const string MXP006 = "MXP006";

    private const string L2_POTENTIAL_IMPACT = "This may affect the time taken to load and display the page.";

    private const string L2_HOW_TO_FIX = "Convert the Microflow Call activity to a Nanoflow Call.";

    public MXP006MicroflowConvertibleToNanoflowDetector(IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> filters,
        IMXP006MicroflowConvertibleToNanoflowFixer fixer) {
        this.Filters = filters;
        this.fixer = fixer;
    }

    private string ShortDescription(string microflowName) =>
        "The microflow '" + microflowName + "' could be converted to a nanoflow";

    private string L2Identified(string microflowName) =>
        "MXP006: The microflow '" + microflowName + "' contains actions that can run directly in a browser or on a device.";

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context) {
        // The fixer attached to every recommendation reads this context, so it is set before the
        // query is built and enumerated.
        this.fixer.BestPracticeBotContext = context;
        return FilterMicroflows(context).Select(mf => this.CreateRecommendationForMicroflow(mf, context));
    }

    private IEnumerable<IMicroflow> FilterMicroflows(BestPracticeBotContext context) {
        var microflows = context.ModuleProvider.GetModules().SelectMany(m => Zenranix.Modeler.Projects.FolderUtil.GetDocuments<Microflow>(m, false))
            .AsParallel();

        // Cheapest filters run first; because All stops at the first filter that rejects, costly
        // filters run only on microflows that passed the cheap ones.
        var filters = this.Filters.OrderBy(f => f.Cost);
        // A single filter context is shared by every microflow and filter checked in this run.
        var filterContext = new MXP006FilterContext(context);
        // The cancellation flag is read per microflow, so cancelling mid-run makes the remaining
        // microflows drop out of the results.
        return microflows.Where(m => !context.Progress.IsInspectionCancelled && IsMicroflowConvertibleToNanoflow(m, context, filterContext, filters));
    }

    private static bool IsMicroflowConvertibleToNanoflow(Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext,
        IEnumerable<IMXP006MicroflowConvertibleToNanoflowFilter> filters) =>
        filters.All(f => f.Filter(microflow, context, filterContext));

    private BestPracticeBotRecommendation CreateRecommendationForMicroflow(IMicroflow microflow, BestPracticeBotContext context) {
        var builder = BestPracticeBotRecommendation.CreateBuilder()
            .WithBestPractice(this.BestPractice)
            .WithShortDescriptionForL1(this.ShortDescription(microflow.Name))
            .WithL2Identified(this.L2Identified(microflow.Name))
            .WithL2HowToFix(L2_HOW_TO_FIX)
            .WithL2PotentialImpact(L2_POTENTIAL_IMPACT)
            .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflow(microflow))
            .WithFixer(this.fixer);
        // Each usage of the microflow's identifier adds its origin as a usage location, so a
        // microflow with no usages gets only the cause location.
        context.Usages.FindUsagesOf(microflow, microflow.Identifier, true, true).ForEach(u => {
            builder.WithUsageLocation(u.Origin);
        });
        return builder.Build();
    }
}
