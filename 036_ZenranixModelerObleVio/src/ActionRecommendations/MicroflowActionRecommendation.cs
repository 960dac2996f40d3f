/*
 * Bases for recommendations that insert an action activity. The non-generic class marks the
 * family. The generic class ties it to one action type and derives the default description, group
 * and undo text from that type. In ConfigureInsertedObject it sets the activity's action type,
 * casts the result, and passes it to ConfigureAction for subclasses to fill in.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public abstract class MicroflowActionRecommendation : MicroflowObjectRecommendation<ActionActivity>
    {
    }

    public abstract class MicroflowActionRecommendation<TMfAction> : MicroflowActionRecommendation
        where TMfAction : MicroflowAction
    {
        public override String Description
            => Zenranix.Modeler.Utility.Description.Type(typeof(TMfAction));

        public override String RecommendationGroup
            => Zenranix.Modeler.Utility.Description.Type(typeof(TMfAction));

        /// <summary>
        /// Passes true to Description.Type, unlike the description and group, for the undo message
        /// text.
        /// </summary>
        protected override String GetUndoMessage()
            => "insert " + Zenranix.Modeler.Utility.Description.Type(typeof(TMfAction), true);


        protected override Boolean ConfigureInsertedObject(ActionActivity insertedObject)
        {
            // The cast relies on SetActionType returning an instance of TMfAction. ConfigureAction
            // then receives it already typed.
            var action = (TMfAction)ActionActivity.SetActionType(insertedObject, typeof(TMfAction));
            this.ConfigureAction(action);
            return this.NeedsUserInput;
        }


        public override MicroflowRecommendation MakeGeneric()
            => new FoldedMicroflowActionRecommendation<TMfAction>(this);


        /// <summary>
        /// Reports the inner action type rather than ActionActivity, the object that is actually
        /// inserted.
        /// </summary>
        public override Type MicroflowObjectType => typeof(TMfAction);


        protected virtual void ConfigureAction(TMfAction action)
        {
        }
    }
}
