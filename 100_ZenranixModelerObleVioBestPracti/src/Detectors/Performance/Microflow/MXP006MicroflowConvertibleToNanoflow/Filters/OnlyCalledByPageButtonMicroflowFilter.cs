/*
 * Accepts only microflows whose every usage is a page's call-microflow client action outside a
 * grid action button.
 */
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;

[Service]
internal class OnlyCalledByPageButtonMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
{
    /// <summary>
    /// A microflow with no usages is absent from the lazy result, so it fails this filter.
    /// </summary>
    public bool Filter(Zenranix.Modeler.Microflows.Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext) =>
        filterContext.MicroflowsOnlyUsedFromPageWithCallMicroflowClientAction.Value.Contains(microflow.Identifier);

    /// <summary>
    /// The highest cost reflects that it partitions every microflow usage.
    /// </summary>
    public MXP006FilterCost Cost => MXP006FilterCost.VeryHigh;
}
