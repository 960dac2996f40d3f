/*
 * Rejects any microflow found in the shared calculated-attribute set, so those microflows are not
 * offered as nanoflow candidates.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;

[Service]
internal class NoCalculatedAttributesInMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
{
    /// <summary>
    /// Reading Value triggers the project-wide usage scan on first use; later filters reuse the
    /// result.
    /// </summary>
    public bool Filter(Zenranix.Modeler.Microflows.Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext) =>
        !filterContext.MicroflowIdsWithCalculatedAttributesReferences.Value.Contains(microflow.Identifier);

    /// <summary>
    /// High cost signals that this filter relies on that usage scan.
    /// </summary>
    public MXP006FilterCost Cost => MXP006FilterCost.High;
}
