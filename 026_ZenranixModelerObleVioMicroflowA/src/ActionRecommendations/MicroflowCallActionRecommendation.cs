/*
 * Recommends calling one target microflow. The call action gets an output variable when the target
 * returns a value, a MicroflowCall pointing at the target's identifier, and parameter mappings
 * filled in by the injected updater. NeedsUserInput keeps its default of true.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class MicroflowCallActionRecommendation : MicroflowActionRecommendation<MicroflowCallAction>
    {
        private readonly Microflow microflow;
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;
        private readonly IFlowCallActionParameterMappingUpdater parameterMappingUpdater;

        public MicroflowCallActionRecommendation(Microflow microflow,
            IMicroflowVariableNameGenerator variableNameGenerator,
            IFlowCallActionParameterMappingUpdater parameterMappingUpdater)
        {
            this.microflow = microflow;
            this.variableNameGenerator = variableNameGenerator;
            this.parameterMappingUpdater = parameterMappingUpdater;
        }

        public override string Description => microflow.UIName;

        public override string RecommendationGroup => "Call microflow";

        protected override void ConfigureAction(MicroflowCallAction action)
        {
            base.ConfigureAction(action);

            // Void targets get no output variable. Otherwise the name is generated from the
            // target's return type within the microflow that contains the action.
            if (!microflow.ReturnType.IsVoid)
            {
                action.VariableName = variableNameGenerator.GenerateVariableName(
                    action.Container.GetMicroflow(), microflow.ReturnType);
            }

            var microflowCall = new MicroflowCall(action)
            {
                MicroflowId = microflow.Identifier
            };

            // The call is attached to the action before the mapping updater runs on it.
            action.MicroflowCall = microflowCall;

            parameterMappingUpdater.Update<MicroflowCall, IMicroflow>(microflowCall);
        }

        /// <summary>
        /// Uses ToTopNWithGeneric with a maximum size of 5; MakeGeneric folds this into the "Other
        /// microflow" entry.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        public override MicroflowRecommendation MakeGeneric()
        {
            return FoldedMicroflowCallActionRecommendation.Create(this);
        }
    }
}
