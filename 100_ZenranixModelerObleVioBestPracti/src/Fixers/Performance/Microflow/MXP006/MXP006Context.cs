/*
 * Hands the updater factory and nanoflow creator it receives through its constructor to MXP006
 * fixer code, and exposes them only through explicit IMXP006Context members.
 */
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006;

[Service]
internal class MXP006Context : IMXP006Context
{
    private readonly IUpdaterFactory updaterFactory;

    private readonly INanoflowCreator nanoflowCreator;

    public MXP006Context(IUpdaterFactory updaterFactory, INanoflowCreator nanoflowCreator)
    {
        this.updaterFactory = updaterFactory;
        this.nanoflowCreator = nanoflowCreator;
    }

    IUpdaterFactory IMXP006Context.UpdaterFactory => updaterFactory;

    INanoflowCreator IMXP006Context.NanoflowCreator => nanoflowCreator;
}
