/*
 * Turns a create-variable model into create-variable suggestions based on the requested type kind.
 * An enumeration gives one suggestion per enumeration document in the project, a number gives both
 * integer and decimal, and boolean, date-time and string each give their single matching type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class CreateVariableActionRecommendationCreator :
        ComplexActionRecommendationCreatorBase<CreateVariableActionModel>
    {
        /// <summary>
        /// Handed to every suggestion for naming the new variable.
        /// </summary>
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;

        public CreateVariableActionRecommendationCreator(IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.variableNameGenerator = variableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            CreateVariableActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var dataType = recommendedAction.VariableType;
            switch (dataType)
            {
                case MxType.Enumeration:
                    // Every enumeration in the project is offered, so a project without
                    // enumerations yields no suggestions.
                    var enumerations = origin.GetProject().GetDocuments<IEnumeration>();
                    foreach (IEnumeration enumeration in enumerations)
                    {
                        yield return new CreateVariableActionRecommendation(DataType.FromEnumeration(enumeration),
                            variableNameGenerator);
                    }

                    break;
                // A number request gives two suggestions, integer first and then decimal.
                case MxType.Number:
                    yield return new CreateVariableActionRecommendation(DataType.Integer, variableNameGenerator);
                    yield return new CreateVariableActionRecommendation(DataType.Decimal, variableNameGenerator);
                    break;
                case MxType.Boolean:
                case MxType.DateTime:
                case MxType.String:
                    // These kinds map one-to-one onto a data type.
                    yield return new CreateVariableActionRecommendation(dataType.GetDataType(), variableNameGenerator);
                    break;
                default:
                    // Because this method is an iterator, the exception surfaces when the result
                    // is first enumerated, not when CreateInternal is called.
                    throw new ArgumentException("Invalid type for create variable suggestion", nameof(dataType));
            }
        }
    }
}
