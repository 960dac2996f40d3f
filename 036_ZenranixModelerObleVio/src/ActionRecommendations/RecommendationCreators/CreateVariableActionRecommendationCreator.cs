/*
 * Turns a create-variable model into recommendations for concrete data types within the requested
 * category. Enumeration expands to one recommendation per enumeration document in the origin's
 * project. Number gives Integer and then Decimal, while Boolean, DateTime and String map directly
 * through GetDataType. Every recommendation receives the same name generator, and any other type
 * throws.
 */
using System;
using System.Collections.Generic;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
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
            var variableType = recommendedAction.VariableType;
            switch (variableType)
            {
                case MxType.Enumeration:
                    // A project with no enumeration documents yields no recommendations for this
                    // case.
                    var enumerations = origin.GetProject().GetDocuments<Zenranix.Modeler.Enumerations.IEnumeration>();
                    foreach (var enumeration in enumerations)
                    {
                        yield return new CreateVariableActionRecommendation(DataType.FromEnumeration(enumeration), variableNameGenerator);
                    }
                    break;
                case MxType.Number:
                    // Number does not say which numeric type is meant, so both are offered,
                    // integer first.
                    yield return new CreateVariableActionRecommendation(DataType.Integer, variableNameGenerator);
                    yield return new CreateVariableActionRecommendation(DataType.Decimal, variableNameGenerator);
                    break;
                case MxType.Boolean:
                case MxType.DateTime:
                case MxType.String:
                    yield return new CreateVariableActionRecommendation(variableType.GetDataType(), variableNameGenerator);
                    break;
                default:
                    // Because the method is an iterator, this exception surfaces only when the
                    // result is first enumerated, not when Create is called.
                    throw new ArgumentException("Invalid type for create variable suggestion", "dataType");
            }
        }
    }
}
