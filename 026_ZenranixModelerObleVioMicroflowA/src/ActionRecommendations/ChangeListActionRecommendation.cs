/*
 * Recommends a change-list action for one kind of list change taken from the MARS model.
 * Description and ConfigureAction both switch on the model's ChangeFunction: one picks the label,
 * the other sets the action's operation type. The group is cut down to its top five entries plus a
 * generic one. The generic form comes from FoldedChangeListActionRecommendation built from this
 * instance.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Model = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using static Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.MicroflowObjectsExtensions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ChangeListActionRecommendation : MicroflowActionRecommendation<ChangeListAction>
    {
        private readonly Model.ChangeListActionModel model;
        /// <summary>
        /// Public field holding an optional variable name, set once in the constructor.
        /// </summary>
        public readonly Option<string> changeVariableName;

        public ChangeListActionRecommendation(Model.ChangeListActionModel model, Option<string> changeVariableName)
        {
            this.model = model;
            this.changeVariableName = changeVariableName;
        }

        public override string Description
        {
            get
            {
                switch (model.ChangeFunction)
                {
                    case MarsService.Model.ChangeFunctionType.Add: return "Add to a list";
                    case MarsService.Model.ChangeFunctionType.Clear: return "Clear a list";
                    case MarsService.Model.ChangeFunctionType.Remove: return "Remove from a list";
                    case MarsService.Model.ChangeFunctionType.Set: return "Replace a list";
                    // Any ChangeFunction value outside Add, Clear, Remove and Set throws, and the
                    // message includes that value.
                    default: throw new InvalidOperationException(
                                    $"Not a recognized ChangeFunction {model.ChangeFunction}");
                }
            }
        }

        public override string RecommendationGroup => "Change list";

        public override RecommendationGroupProperties GroupProperties
            => new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        public override MicroflowRecommendation MakeGeneric()
        {
            // Delegates folding to FoldedChangeListActionRecommendation.Create, passing this whole
            // recommendation.
            return FoldedChangeListActionRecommendation.Create(this);
        }

        protected override void ConfigureAction(ChangeListAction action)
        {
            base.ConfigureAction(action);
            // Maps the model's change function onto the action's list operation through an
            // extension method.
            action.Type = model.ChangeFunction.GetChangeListOperation();
        }
    }
}
