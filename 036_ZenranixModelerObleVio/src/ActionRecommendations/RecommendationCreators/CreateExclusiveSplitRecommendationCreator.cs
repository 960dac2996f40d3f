/*
 * Builds exclusive-split suggestions from the scope variables, each as an expression string paired
 * with a label. Lists are checked for being non-empty, enumerations split on their value, and
 * booleans are compared to true. Objects are first checked for existence, then get one check for
 * each boolean or enumeration attribute of their entity. The type checks are separate ifs, so a
 * single variable can yield several suggestions.
 */
using System.Collections.Generic;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    class CreateExclusiveSplitRecommendationCreator : ComplexActionRecommendationCreatorBase<ExclusiveSplitModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ExclusiveSplitModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            foreach (var variable in scopeVariables)
            {
                var dataType = variable.DataType;
                // The expression refers to the variable as "$" plus its name, e.g. "$Orders !=
                // empty".
                if (dataType.IsList)
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name + " != empty"), "Check if \"" + variable.Name + "\" contains any items");
                if (dataType.IsEnumeration)
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name), "Check based on \"$" + variable.Name + "\"");
                if (dataType.IsBoolean)
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name + " = true"), "Check if \"$" + variable.Name + "\" is true");

                if (dataType.IsObject)
                {
                    var entity = dataType.EntityId.Resolve<Zenranix.Modeler.DomainModels.IEntity>(origin);
                    if (entity == null)
                        break;
                   
                    // A variable Customer whose entity has a boolean attribute IsActive yields
                    // "$Customer != empty" and then "$Customer/IsActive = true".
                    yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name + " != empty"), "Check if \"" + variable.Name + "\" exists");

                    // Includes inherited attributes, fetched recursively and unsorted, so
                    // suggestions follow the order the entity returns.
                    foreach (var attribute in entity.GetAttributes(inherited: true, recursive: true, sorted: false))
                    {
                        // Converting the attribute type to a data type lets the same boolean and
                        // enumeration tests apply as for variables.
                        var attributeDataType = attribute.Type.GetDataType();
                        if (attributeDataType.IsBoolean)
                            yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name + "/" + attribute.Name + " = true"), "Check if \"$" + variable.Name + "/" + attribute.Name + "\" is true");
                        if (attributeDataType.IsEnumeration)
                            yield return new ExclusiveSplitRecommendation(MicroflowExpression.FromString("$" + variable.Name + "/" + attribute.Name), "Check based on \"$" + variable.Name + "/" + attribute.Name + "\"");
                    }
                }
            }
        }
    }
}
