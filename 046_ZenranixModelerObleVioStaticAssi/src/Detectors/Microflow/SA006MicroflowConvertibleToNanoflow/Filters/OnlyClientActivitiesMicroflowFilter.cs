/*
 * Accepts a microflow only when every top-level object in it is on a whitelist of client-side
 * elements. Allowed are start and end events, annotations, parameters, and action activities whose
 * action is one of the listed page, message, validation, variable, list or aggregate actions. A
 * change action is also allowed, but only when it does not commit. Any loop makes the microflow
 * unsupported.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using MoreLinq;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters
{
  [Service]
  internal class OnlyClientActivitiesMicroflowFilter : ISA006MicroflowConvertibleToNanoflowFilter
  {
    public bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext)
    {
      return OnlyHasSupportedObjects(microflow);
    }

    private bool OnlyHasSupportedObjects(IMicroflow microflow)
    {
      return OnlyHasSupportedObjects(microflow.ObjectCollection);
    }

    private bool OnlyHasSupportedObjects(IMicroflowObjectCollection objectCollection)
    {
      // All returns true for an empty collection, so a microflow with no objects passes this
      // filter.
      return objectCollection.Objects.All(IsSupported);
    }

    private bool IsSupported(IMicroflowObject microflowObject)
    {
      // Loops are turned down before the whitelist is consulted. Because of this, objects nested
      // inside a loop never need to be inspected.
      if (microflowObject is LoopedActivity)
      {
        return false;
      }

      return IsInWhiteList(microflowObject);
    }

    private static bool IsInWhiteList(IMicroflowObject microflowObject)
    {
      // For an action activity, the wrapped action decides the result, not the activity itself.
      if (microflowObject is ActionActivity actionActivity)
        return IsInWhiteList(actionActivity.Action);

      return microflowObject is StartEvent
        || microflowObject is EndEvent
        || microflowObject is Annotation
        || microflowObject is MicroflowParameter;
    }

    private static bool IsInWhiteList(MicroflowAction actionActivity)
    {
      // Only the listed action types pass. Any other action, such as a call to another microflow,
      // makes the whole microflow fail this filter.
      return actionActivity is ShowPageAction
        || actionActivity is ShowMessageAction
        || actionActivity is ValidationFeedbackAction
        || actionActivity is CloseFormAction
        || actionActivity is CreateVariableAction
        || actionActivity is ChangeVariableAction
        || actionActivity is AggregateAction
        || actionActivity is ChangeListAction
        || actionActivity is CreateListAction
        || IsNotCommittingChangeActivity(actionActivity); // Nanoflows do not support committing
    }

    private static bool IsNotCommittingChangeActivity(MicroflowAction actionActivity)
    {
      // A ChangeItemsAction passes only when Commit is No. For example, a change action set to
      // commit yields false, and that rejects the microflow.
      return actionActivity is ChangeItemsAction changeActivity && changeActivity.Commit == CommitEnum.No;
    }

    public M2FilterCost Cost
    {
      get
      {
        return M2FilterCost.Low;
      }
    }
  }

}
