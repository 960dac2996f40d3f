/*
 * Rejects a microflow that refers to any listed built-in variable, in the variables of its action
 * activities or in any of its expressions.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;

[Service]
internal class OnlyUsesNanoflowCompatibleVariablesMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
{
    /// <summary>
    /// Disabled objects are skipped only at the top level; expressions are gathered from the whole
    /// collection and are not filtered by disabled state.
    /// </summary>
    public bool Filter(Zenranix.Modeler.Microflows.Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext) =>
        !microflow.ObjectCollection.Objects.Where(o => !o.IsDisabled()).Any(UsesIncompatibleVariables)
        && !microflow.ObjectCollection.GetAllExpressions().Any(e => UsesIncompatibleVariables(e.Item2));

    /// <summary>
    /// Names are matched exactly and case-sensitively, because Intersect uses the default string
    /// comparer.
    /// </summary>
    private readonly string[] variablesBlackList =
    {
        "latestError", "latestSoapFault",
        "latestHttpResponse", "currentSession",
        "currentUser", "currentDeviceType"
    };

    private bool UsesIncompatibleVariables(MicroflowExpression expression) =>
        expression.GetReferredVariables().Intersect(variablesBlackList).Any();

    /// <summary>
    /// Loops are scanned through their whole body, including disabled objects; any object that is
    /// neither a loop nor an action activity never fails this check.
    /// </summary>
    private bool UsesIncompatibleVariables(IMicroflowObject mfo) =>
        mfo switch
        {
            LoopedActivity loopedActivity => loopedActivity.ObjectCollection.Objects.Any(UsesIncompatibleVariables),
            ActionActivity activityActivity => activityActivity.Variables.Select(v => v.Get()).Intersect(variablesBlackList).Any(),
            _ => false
        };

    public MXP006FilterCost Cost => MXP006FilterCost.High;
}
