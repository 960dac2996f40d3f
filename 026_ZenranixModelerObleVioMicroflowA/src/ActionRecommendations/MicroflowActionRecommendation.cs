/*
 * Base for recommendations that insert an action activity. Insertion sets the activity's action by
 * type, passes the typed action to the ConfigureAction hook, and returns NeedsUserInput. The
 * non-generic base lets callers handle all action recommendations through one type.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public abstract class MicroflowActionRecommendation : MicroflowObjectRecommendation<ActionActivity>
    {
    }

    public abstract class MicroflowActionRecommendation<TMfAction> : MicroflowActionRecommendation
        where TMfAction : MicroflowAction
    {
        public override string Description => Utility.Description.Type(typeof(TMfAction));

        public override string RecommendationGroup => Utility.Description.Type(typeof(TMfAction));

        protected override string GetUndoMessage()
        {
            return "insert " + Utility.Description.Type(typeof(TMfAction), true);
        }

        protected override bool ConfigureInsertedObject(ActionActivity insertedObject)
        {
            // The result of SetActionType is cast to TMfAction, and subclasses then configure that
            // same instance through ConfigureAction.
            var action = (TMfAction) ActionActivity.SetActionType(insertedObject, typeof(TMfAction));

            ConfigureAction(action);

            return NeedsUserInput;
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return new FoldedMicroflowActionRecommendation<TMfAction>(this);
        }

        /// <summary>
        /// Reports the action type rather than ActionActivity, which the inherited property would
        /// give.
        /// </summary>
        public override Type MicroflowObjectType => typeof(TMfAction);

        protected virtual void ConfigureAction(TMfAction action)
        {
        }
    }
}
