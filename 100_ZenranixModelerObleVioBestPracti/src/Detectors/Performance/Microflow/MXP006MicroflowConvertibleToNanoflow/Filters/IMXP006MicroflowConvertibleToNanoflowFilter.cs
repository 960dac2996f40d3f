/*
 * Declares a filter that decides, from the bot and MXP006 filter contexts, whether a microflow
 * passes, and reports the cost of that check.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    using Microflow = Zenranix.Modeler.Microflows.Microflow;
    [RegisterAll]
    internal interface IMXP006MicroflowConvertibleToNanoflowFilter
    {
        bool Filter(Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext);

        MXP006FilterCost Cost { get; }
    }
}
