/*
 * Replaces an activity's action with a newly created action of the requested type, looking that
 * type up through the action manager resolved from the service locator.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public static class ActionActivityExtension
    {
        public static MicroflowAction SetActionType(this ActionActivity actionActivity, Type actionType)
        {
            var microflowActionManager = ServiceLocator.Resolve<IMicroflowActionManager>();

            // Single throws unless exactly one registered type matches; for microflow calls the
            // match is also narrowed by category and name to the "Microflow call" entry.
            var microflowActionType = actionType == typeof(MicroflowCallAction)
                ? microflowActionManager.GetTypes().Single(t =>
                    t.ActionType == actionType && string.CompareOrdinal(t.Category, "Action call activities") == 0 &&
                    string.CompareOrdinal(t.Name, "Microflow call") == 0)
                : microflowActionManager.GetTypes().Single(t => t.ActionType == actionType);

            // The action is created for this activity and then assigned to it, so the caller
            // receives the same instance the activity now holds.
            var microflowAction = microflowActionType.Create(actionActivity);
            actionActivity.Action = microflowAction;

            return microflowAction;
        }
    }
}
