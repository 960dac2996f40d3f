/*
 * Generic folded entry for one action type. It inserts an action activity and sets its action type
 * to TAction without further configuration. It always reports that the user must finish the
 * action. Its group comes from the prototype.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class FoldedMicroflowActionRecommendation<TAction>
        : FoldedMicroflowRecommendation<ActionActivity>
        where TAction : MicroflowAction
    {
        public FoldedMicroflowActionRecommendation(MicroflowObjectRecommendation<ActionActivity> prototype)
            : base(prototype)
        {
        }


        protected override Boolean ConfigureInsertedObject(ActionActivity insertedObject)
        {
            ActionActivity.SetActionType(insertedObject, typeof(TAction));
            return true;
        }
    }
}
