/*
 * Supplies an updater factory and a nanoflow creator to the MXP006 fixer code.
 */
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006
{
    internal interface IMXP006Context
    {
        IUpdaterFactory UpdaterFactory { get; }

        INanoflowCreator NanoflowCreator { get; }
    }
}
