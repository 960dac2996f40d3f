/*
 * Accepts a microflow only when each object in it, including those nested in loops, is an action
 * or element type on a fixed list that can run on the client. An empty object collection passes,
 * since All on nothing is true. Any object not on the list fails the whole microflow.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters;

[Service]
internal class OnlyClientActivitiesMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
{
    public bool Filter(Zenranix.Modeler.Microflows.Microflow microflow, BestPracticeBotContext context, MXP006FilterContext filterContext) =>
        OnlyHasSupportedObjects(microflow);

    /// <summary>
    /// Starts at the top-level collection; loops are entered by recursion in IsSupported.
    /// </summary>
    private static bool OnlyHasSupportedObjects(Zenranix.Modeler.Microflows.Microflow microflow) => OnlyHasSupportedObjects(microflow.ObjectCollection);

    private static bool OnlyHasSupportedObjects(IMicroflowObjectCollection objectCollection) =>
        objectCollection.Objects.All(IsSupported);

    /// <summary>
    /// A disabled action activity is rejected outright, rather than skipped.
    /// </summary>
    private static bool IsSupported(IMicroflowObject microflowObject)
    {
        if (microflowObject is ActionActivity actionActivity)
            return !actionActivity.IsDisabled() && IsSupportedMicroflowAction(actionActivity.Action);

        // A loop passes only if it is an allowed type and every object in its body passes too, so
        // nesting of any depth is checked.
        return IsAllowedAndAcceptableForPerformance(microflowObject) && (microflowObject is not LoopedActivity loopedActivity ||
               loopedActivity.ObjectCollection.Objects.All(IsSupported));
    }

    /// <summary>
    /// Exclusive splits pass only when their condition is not a rule condition; the disabled state
    /// of these objects is not checked.
    /// </summary>
    private static bool IsAllowedAndAcceptableForPerformance(IMicroflowObject microflowObject) =>
        microflowObject is StartEvent or EndEvent or LoopedActivity or Annotation or MicroflowParameter or ExclusiveSplit { SplitCondition: not RuleSplitCondition } or ExclusiveMerge;

    /// <summary>
    /// Show-page, message, validation, close-form and variable or list actions pass unchanged; an
    /// object change passes only through the no-commit check below.
    /// </summary>
    private static bool IsSupportedMicroflowAction(MicroflowAction actionActivity) =>
        actionActivity is ShowPageAction or ShowMessageAction or ValidationFeedbackAction or CloseFormAction or
            CreateVariableAction or ChangeVariableAction or AggregateAction or ChangeListAction or CreateListAction ||
        IsNotCommittingChangeActivity(actionActivity);

    /// <summary>
    /// Only ChangeItemsAction with Commit set to No passes; any commit setting rejects it.
    /// </summary>
    private static bool IsNotCommittingChangeActivity(MicroflowAction actionActivity) =>
        actionActivity is ChangeItemsAction { Commit: CommitEnum.No };

    /// <summary>
    /// Low cost, because it only walks the microflow's own objects.
    /// </summary>
    public MXP006FilterCost Cost => MXP006FilterCost.Low;
}
