/*
 * Translates a parsed XPath constraint expression into a tree of QueryConstraint objects relative
 * to a context entity. Function calls, literals, variables and attribute paths map directly. An
 * association path becomes either an object-reference attribute on the current entity or a
 * RelatedEntityQueryConstraint that joins to the next entity and converts its predicates
 * recursively against that entity. One AliasGenerator per top-level conversion gives every entity
 * occurrence its own relation name, so repeated or self-referencing joins stay distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    public class XPathToQueryFilterConverter
    {
        private const string IdProperty = "id";

        public static QueryConstraint Convert(Expr expr, IEntity contextEntity)
        {
            var aliasGenerator = new AliasGenerator();
            // The context entity takes the first alias, which is its plain full name.
            return Convert(expr, contextEntity, aliasGenerator.NewAlias(contextEntity), aliasGenerator);
        }

        private static QueryConstraint Convert(Expr expr, IEntity contextEntity, string contextRelation, AliasGenerator aliasGenerator)
        {
            switch (expr)
            {
                case FunctionCallExpr functionCallExpr:
                    return new FunctionQueryConstraint(functionCallExpr.FunctionName, functionCallExpr.Arguments.Select(arg => Convert(arg, contextEntity, contextRelation, aliasGenerator)).ToArray());
                case LiteralExpr literal when literal.IsToken:
                    // Token literals keep their content, with only the first letter lower-cased.
                    return new TokenQueryConstraint(StringUtil.LowerCaseFirst(literal.TokenContent));
                case LiteralExpr literal: return new ValueQueryConstraint(literal.GetValueContent());
                // A variable's member is passed on only when it is an attribute step other than
                // "id"; a variable with no member, or with its id, maps to the variable alone.
                case VariableExpr variable: return new VariableQueryConstraint(variable.VariableName, Option.When<string>(variable.Member is AttributeStep memberStep && memberStep.Attribute != "id", (variable.Member as AttributeStep)?.Attribute));
                case LocationPath path when path.Path is AttributeStep attributeStep:
                    return CreateAttributeQueryFilter(attributeStep, contextRelation);
                case LocationPath path when path.Path is AssociationStep associationStep:
                    // A final association step owned by the context entity needs no join: the
                    // association is read as an ObjectReference column on the current relation.
                    if (associationStep.NextStep == null && AssociationIsOwnedByContext(contextEntity, associationStep))
                    {
                        return CreateAttributeQueryFilter(associationStep, contextRelation);
                    }
                    return CreateRelatedEntityQueryFilter(associationStep, contextEntity, contextRelation, aliasGenerator);
            }

            // Expression kinds not handled above throw instead of being dropped.
            throw new ArgumentOutOfRangeException($"Unsupported expression: {expr.GetType()}: {expr}");
        }

        private static AttributeQueryConstraint CreateAttributeQueryFilter(XPathStep memberStep, string contextRelation)
        {
            switch (memberStep)
            {
                case AttributeStep attributeMemberStep:
                    return new AttributeQueryConstraint(attributeMemberStep.Attribute, contextRelation, attributeMemberStep.Type.ToStorage());
                case AssociationStep associationMemberStep:
                    return new AttributeQueryConstraint(associationMemberStep.AssociationId.ToString(), contextRelation, "ObjectReference");
                // A null step yields a null constraint; any other step type throws.
                case null:
                    return null;
            }

            throw new ArgumentException();
        }

        private static RelatedEntityQueryConstraint CreateRelatedEntityQueryFilter(AssociationStep associationStep,
                                                                                    IEntity contextEntity,
                                                                                    string contextRelation,
                                                                                    AliasGenerator aliasGenerator)
        {
            var associationOwned = AssociationIsOwnedByContext(contextEntity, associationStep);
            var association = associationStep.Association;
            var entityStep = associationStep.EntityStep;

            // related is true when the context owns the association and the step is not the
            // reversed direction of a self-reference. In that case the join matches the
            // association column on the context relation to the id of the next entity; otherwise
            // it matches the context id to the association column on the next entity.
            var related = associationOwned && (!association.IsSelfReference || !associationStep.IsReversed());
            var usedAssociationProperty = related ? association.Identifier.ToString() : IdProperty;
            var relatedAssociationProperty = !related ? association.Identifier.ToString() : IdProperty;
            // An explicit entity step takes precedence; otherwise the far end is the child entity
            // when related and the parent when not.
            var nextEntity = entityStep?.EntityId.Resolve(association) ?? (related ? association.ChildEntity : association.Parent);
            var nextContextRelation = aliasGenerator.NewAlias(nextEntity);

            var predicates = new List<Expr>();
            predicates.AddRange(entityStep?.Predicates.Select(pred => pred.Expr) ?? Array.Empty<Expr>());
            if (entityStep?.NextStep != null)
            {
                // The rest of the path after the entity step becomes one more predicate, so longer
                // paths nest as joins inside joins.
                predicates.Add(new LocationPath(entityStep.NextStep));
            }

            var predicateFilters = predicates.Select(e => Convert(e, nextEntity, nextContextRelation, aliasGenerator)).ToList();
            // With no predicates the join still needs a condition, so the next entity's id
            // reference is used; two or more predicates are combined with "and".
            QueryConstraint query = predicateFilters.Count switch
                                    {
                                        0 => new AttributeQueryConstraint(IdProperty, nextContextRelation, "ObjectReference"),
                                        1 => predicateFilters.First(),
                                        _ => new FunctionQueryConstraint("and", predicateFilters.ToArray())
                                    };
            return new RelatedEntityQueryConstraint(new AttributeQueryConstraint(usedAssociationProperty, contextRelation, "ObjectReference"),
                                                    nextEntity.FullName,
                                                    new AttributeQueryConstraint(relatedAssociationProperty, nextContextRelation, "ObjectReference"),
                                                    query);
        }

        private static bool AssociationIsOwnedByContext(IEntity contextEntity, AssociationStep associationStep)
        {
            // Ownership here means the context entity is the association's parent.
            return associationStep.Association.Parent == contextEntity;
        }

        /// <summary>
        /// Hands out relation names keyed by entity full name: the first request returns the name
        /// itself and later requests append a counter. For example, three requests for M.Item give
        /// "M.Item", "M.Item1" and "M.Item2".
        /// </summary>
        private class AliasGenerator
        {
            private readonly Dictionary<string, int> entityToNumber = new Dictionary<string, int>();

            public string NewAlias(IEntity entity)
            {
                var entityFullName = entity.FullName;
                if (entityToNumber.TryAdd(entityFullName, 0)) return entityFullName;
                entityToNumber[entityFullName] += 1;
                return $"{entityFullName}{entityToNumber[entityFullName]}";
            }
        }
    }
}
