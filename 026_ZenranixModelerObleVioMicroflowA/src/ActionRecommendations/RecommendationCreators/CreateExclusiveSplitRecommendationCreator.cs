/*
 * Proposes conditions for an exclusive split from the variables in scope. Lists get an emptiness
 * check, enumerations a split on their value, and booleans a true check. Objects get an existence
 * check, followed by one check per boolean or enumeration attribute of their entity. Every
 * recommendation pairs a microflow expression with a quoted description.
 */
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class CreateExclusiveSplitRecommendationCreator : ComplexActionRecommendationCreatorBase<ExclusiveSplitModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ExclusiveSplitModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            foreach (var scopeVariable in scopeVariables)
            {
                var dataType = scopeVariable.DataType;
                // The type checks are separate ifs, so a type that matches several of them yields
                // one recommendation for each match.
                if (dataType.IsList)
                {
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name} != empty"), $"Check if \"{scopeVariable.Name}\" contains any items");
                }
                if (dataType.IsEnumeration)
                {
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name}"), $"Check based on \"${scopeVariable.Name}\"");
                }
                if (dataType.IsBoolean)
                {
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name} = true"), $"Check if \"${scopeVariable.Name}\" is true");
                }
                if (dataType.IsObject)
                {
                    // If the entity id does not resolve, the variable is skipped, including its
                    // existence check. The continue skips nothing else, since the object branch is
                    // the last one for this variable.
                    IEntity entity = IdentifierUtil.Resolve(dataType.EntityId, origin);
                    if (entity == null) continue;
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name} != empty"), $"Check if \"{scopeVariable.Name}\" exists");
                    // For example, an entity with two boolean attributes and one enumeration
                    // attribute yields the existence check plus three attribute checks, four in
                    // all.
                    foreach (var attribute in entity.GetAttributes(true, true))
                    {
                        var attributeDataType = attribute.Type.GetDataType();
                        if (attributeDataType.IsBoolean)
                        {
                            // The attribute path, the variable then a slash then the attribute, is
                            // used in the expression and, quoted with a leading $, in the
                            // description.
                            yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name}/{attribute.Name} = true"), $"Check if \"${scopeVariable.Name}/{attribute.Name}\" is true");
                        }
                        if (attributeDataType.IsEnumeration)
                        {
                            yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString($"${scopeVariable.Name}/{attribute.Name}"), $"Check based on \"${scopeVariable.Name}/{attribute.Name}\"");
                        }
                    }
                }
            }
        }
    }
}
