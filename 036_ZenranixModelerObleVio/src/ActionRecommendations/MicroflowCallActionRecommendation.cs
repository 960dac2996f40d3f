/*
 * Recommends calling one specific microflow, labeled with its UI name under "Call microflow". On
 * insertion, ConfigureAction names an output variable when the target returns a value. It then
 * points a new MicroflowCall at the target's identifier and has the mapping updater work on that
 * call. The group uses ToTopNWithGeneric with a maximum size of 5, and MakeGeneric gives the
 * "Other microflow" entry.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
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


        public override String Description
            => this.microflow.UIName;


        public override String RecommendationGroup
            => "Call microflow";


        protected override void ConfigureAction(MicroflowCallAction action)
        {
            base.ConfigureAction(action);

            // A void target yields no result, so no variable name is generated. Otherwise the
            // generator gets the containing microflow and the target's return type.
            if (!microflow.ReturnType.IsVoid)
            {
                action.VariableName = this.variableNameGenerator.GenerateVariableName(
                    action.Container.GetMicroflow(),
                    microflow.ReturnType);
            }

            var microflowCall =
                new MicroflowCall(action)
                {
                    MicroflowId = this.microflow.Identifier
                };
            // The call is attached to the action before the updater runs.
            action.MicroflowCall = microflowCall;

            // Runs after MicroflowId is set, so the updater works on a call that already
            // references the target microflow.
            this.parameterMappingUpdater.Update<MicroflowCall, IMicroflow>(microflowCall);
        }

        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        public override MicroflowRecommendation MakeGeneric()
            => FoldedMicroflowCallActionRecommendation.Create(this);
    }
}
