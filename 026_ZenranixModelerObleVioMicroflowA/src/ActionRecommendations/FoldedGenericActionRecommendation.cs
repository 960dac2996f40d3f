/*
 * Folded action entry whose label and action come from the caller. The description is fixed at
 * construction, and insertion assigns whatever the factory builds for the new activity instead of
 * setting the action by type.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    internal class FoldedGenericActionRecommendation<TAction> : FoldedMicroflowActionRecommendation<TAction>
        where TAction : MicroflowAction
    {
        private readonly Func<ActionActivity, TAction> createActionFunction;

        public FoldedGenericActionRecommendation(
            MicroflowObjectRecommendation<ActionActivity> prototype,
            string foldedDescription,
            Func<ActionActivity, TAction> createActionFunction) : base(prototype)
        {
            Description = foldedDescription;
            this.createActionFunction = createActionFunction;
        }

        /// <summary>
        /// Returns true, so the caller treats the newly created action as still needing user input.
        /// </summary>
        protected override bool ConfigureInsertedObject(ActionActivity insertedObject)
        {
            insertedObject.Action = createActionFunction.Invoke(insertedObject);
            return true;
        }

        public override string Description { get; }
    }
}
