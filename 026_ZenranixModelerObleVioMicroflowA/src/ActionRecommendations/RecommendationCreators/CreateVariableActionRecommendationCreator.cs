/*
 * Maps the variable type suggested for a create-variable action onto one or more concrete data
 * types. It yields a recommendation for each, and every recommendation gets the injected name
 * generator. Enumerations expand to one recommendation per enumeration document in the project,
 * and numbers to both integer and decimal. Boolean, date-time and string map to their direct data
 * type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class CreateVariableActionRecommendationCreator : ComplexActionRecommendationCreatorBase<CreateVariableActionModel>
    {
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;

        public CreateVariableActionRecommendationCreator(IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.variableNameGenerator = variableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(CreateVariableActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            MxType variableType = recommendedAction.VariableType;
            switch (variableType)
            {
                case MxType.Enumeration:
                    // A project with three enumerations yields three recommendations; a project
                    // with none yields nothing for this type.
                    var enumerations = origin.GetProject().GetDocuments<IEnumeration>();
                    foreach (var enumeration in enumerations)
                    {
                        yield return new CreateVariableActionRecommendation(DataType.FromEnumeration(enumeration), variableNameGenerator);
                    }
                    break;

                case MxType.Number:
                    //Can't know if it's an Integer or decimal, so just show them menu both options
                    yield return new CreateVariableActionRecommendation(DataType.Integer, variableNameGenerator);
                    yield return new CreateVariableActionRecommendation(DataType.Decimal, variableNameGenerator);
                    break;

                case MxType.Boolean:
                case MxType.DateTime:
                case MxType.String:
                    // These three types convert directly through GetDataType, so they share one
                    // branch.
                    yield return new CreateVariableActionRecommendation(variableType.GetDataType(), variableNameGenerator);
                    break;

                default:
                    // Any other type throws. Because the method is an iterator, the exception
                    // surfaces only when the result is enumerated, not when CreateInternal is
                    // called.
                    throw new ArgumentException("Invalid type for create variable suggestion", "dataType");
            }
        }
    }
}
