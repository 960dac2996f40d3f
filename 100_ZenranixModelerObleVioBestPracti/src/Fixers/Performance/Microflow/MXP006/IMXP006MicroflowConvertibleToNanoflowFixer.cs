/*
 * A best practice bot fixer for MXP006 whose bot context is settable, so callers can assign it
 * after construction.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006
{
    public interface IMXP006MicroflowConvertibleToNanoflowFixer : IBestPracticeBotFixer
    {
        BestPracticeBotContext BestPracticeBotContext { get; set; }
    }
}
