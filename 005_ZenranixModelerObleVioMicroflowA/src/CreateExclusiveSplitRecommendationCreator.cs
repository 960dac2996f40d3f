/*
 * Proposes conditions for an exclusive split from the variables in scope, pairing each expression
 * with a readable description. The type checks are independent, so one variable can give several
 * suggestions. For an object variable, the entity's attributes are also scanned for further
 * boolean and enumeration conditions. Suggestions are produced lazily as the caller enumerates.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Splits;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class CreateExclusiveSplitRecommendationCreator :
        ComplexActionRecommendationCreatorBase<ExclusiveSplitModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            ExclusiveSplitModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            foreach (IVariable variable in scopeVariables)
            {
                DataType dataType = variable.DataType;
                // A list yields an emptiness check, e.g. "$Orders != empty".
                if (dataType.IsList)
                {
                    yield return new ExclusiveSplitRecommendation(
                        MicroflowExpression.FromString("$" + variable.Name + " != empty"),
                        "Check if \"" + variable.Name + "\" contains any items");
                }

                // An enumeration variable becomes the whole expression, e.g. "$Status".
                if (dataType.IsEnumeration)
                {
                    yield return new ExclusiveSplitRecommendation(
                        MicroflowExpression.FromString("$" + variable.Name),
                        "Check based on \"$" + variable.Name + "\"");
                }

                // A boolean is compared with true rather than used bare.
                if (dataType.IsBoolean)
                {
                    yield return new ExclusiveSplitRecommendation(
                        MicroflowExpression.FromString("$" + variable.Name + " = true"),
                        "Check if \"$" + variable.Name + "\" is true");
                }

                if (dataType.IsObject)
                {
                    // The object's entity is needed to reach its attributes.
                    IEntity entity = dataType.EntityId.Resolve<IEntity>(origin);
                    if (entity == null)
                    {
                        break;
                    }

                    // An existence check on the object itself comes first, before any attribute
                    // checks.
                    yield return new ExclusiveSplitRecommendation(
                        MicroflowExpression.FromString("$" + variable.Name + " != empty"),
                        "Check if \"" + variable.Name + "\" exists");

                    // Example: an Order entity with boolean IsPaid and enumeration Status adds
                    // "$Order/IsPaid = true" and "$Order/Status" after "$Order != empty";
                    // attributes of other types add nothing.
                    foreach (IAttr attribute in entity.GetAttributes())
                    {
                        // Each attribute's type is converted to a DataType so that the same
                        // boolean and enumeration tests apply.
                        DataType attributeDataType = attribute.Type.GetDataType();
                        if (attributeDataType.IsBoolean)
                        {
                            yield return new ExclusiveSplitRecommendation(
                                MicroflowExpression.FromString("$" + variable.Name + "/" + attribute.Name + " = true"),
                                "Check if \"$" + variable.Name + "/" + attribute.Name + "\" is true");
                        }

                        if (attributeDataType.IsEnumeration)
                        {
                            yield return new ExclusiveSplitRecommendation(
                                MicroflowExpression.FromString("$" + variable.Name + "/" + attribute.Name),
                                "Check based on \"$" + variable.Name + "/" + attribute.Name + "\"");
                        }
                    }
                }
            }
        }
    }
}
