/*
 * Folded entry for an action type that builds its action through a supplied factory, instead of
 * the type-based SetActionType call in its base class. The description is fixed at construction,
 * and the group comes from the prototype.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal class FoldedGenericActionRecommendation<TAction> : FoldedMicroflowActionRecommendation<TAction>
        where TAction : MicroflowAction
    {
        private readonly Func<ActionActivity, TAction> createActionFunction;


        public FoldedGenericActionRecommendation(
            MicroflowObjectRecommendation<ActionActivity> prototype,
            String foldedDescription,
            Func<ActionActivity, TAction> createActionFunction)
            : base(prototype)
        {
            this.Description = foldedDescription;
            this.createActionFunction = createActionFunction;
        }


        protected override Boolean ConfigureInsertedObject(ActionActivity insertedObject)
        {
            // The factory receives the activity just inserted, creates the action for it, and the
            // result is assigned back to that activity.
            insertedObject.Action = this.createActionFunction(insertedObject);
            // Always true, so every folded entry of this kind reports that the user must finish
            // the action.
            return true;
        }


        public override String Description { get; }
    }
}
