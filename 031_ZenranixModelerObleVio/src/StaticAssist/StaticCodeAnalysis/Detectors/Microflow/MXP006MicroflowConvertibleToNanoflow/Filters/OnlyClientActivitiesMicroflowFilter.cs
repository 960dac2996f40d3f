/*
 * Accepts a microflow only when every top-level object in it is on a fixed whitelist of
 * client-capable elements, so the check is a single pass over the object collection with no usage
 * lookup.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    [Service]
    internal class OnlyClientActivitiesMicroflowFilter : IMXP006MicroflowConvertibleToNanoflowFilter
    {
        public bool Filter(IMicroflow microflow, 
            StaticCodeAnalysisContext context, 
            MXP006FilterContext m2FilterContext)
        {
            return OnlyHasSupportedObjects(microflow);
        }

        private bool OnlyHasSupportedObjects(IMicroflow microflow)
        {
            return OnlyHasSupportedObjects(microflow.ObjectCollection);
        }

        private bool OnlyHasSupportedObjects(IMicroflowObjectCollection objectCollection)
        {
            // All returns true for an empty collection, so a microflow with no objects passes.
            return objectCollection.Objects.All(IsSupported);
        }

        private bool IsSupported(IMicroflowObject microflowObject)
        {
            // Any loop is rejected at once, so objects nested inside a loop are never inspected.
            if (microflowObject is LoopedActivity)
                return false;
            return IsInWhiteList(microflowObject);
        }

        private static bool IsInWhiteList(IMicroflowObject microflowObject)
        {
            // Action activities are judged by the action they wrap; of the other object kinds only
            // start and end events, annotations and parameters pass, and any other type returns
            // false.
            if (microflowObject is ActionActivity actionActivity)
                return IsInWhiteList(actionActivity.Action);
            return (microflowObject is StartEvent ||
                    microflowObject is EndEvent ||
                    microflowObject is Annotation ||
                    microflowObject is MicroflowParameter);
        }

        private static bool IsInWhiteList(MicroflowAction actionActivity)
        {
            // Any action type not listed, and not a non-committing change, makes the whole
            // microflow fail.
            return (
                actionActivity is ShowPageAction ||
                actionActivity is ShowMessageAction ||
                actionActivity is ValidationFeedbackAction ||
                actionActivity is CloseFormAction ||
                actionActivity is CreateVariableAction ||
                actionActivity is ChangeVariableAction ||
                actionActivity is AggregateAction ||
                actionActivity is ChangeListAction ||
                actionActivity is CreateListAction ||
                IsNotCommittingChangeActivity(actionActivity)
            );
        }

        private static bool IsNotCommittingChangeActivity(MicroflowAction actionActivity)
        {
            // Change-items actions pass only when Commit is CommitEnum.No; any other commit
            // setting fails the match.
            return actionActivity is ChangeItemsAction chia && chia.Commit == CommitEnum.No;
        }

        public MXP006FilterCost Cost => MXP006FilterCost.Low;
    }
}
