/*
 * Validates XPath predicates against entities that come from remote sources.
 * RemoteEntityXPathConstraintChecker runs two visitors over each predicate's expression, reusing
 * them across predicates and sharing one ErrorCollection. RemoteEntitiesXPathFunctionChecker
 * infers the entity each sub-expression refers to and asks that entity's capabilities whether a
 * named function is supported. RemoteEntitiesXPathAssociationsChecker reports association steps
 * whose two ends do not come from the same remote document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
    /// <summary>
    /// Its result type is a single-value enum, so the visitor only collects errors and Combine has
    /// nothing to merge.
    /// </summary>
    public class RemoteEntitiesXPathAssociationsChecker : ExprVisitor<RemoteEntitiesXPathAssociationsChecker.NoResult>
    {
        public enum NoResult
        {
            NoResult
        }

        private readonly IXPathConstraintContext context;
        private readonly ErrorCollection errors;
        
        public RemoteEntitiesXPathAssociationsChecker(IXPathConstraintContext context, ErrorCollection errors)
        {
            this.context = context;
            this.errors = errors;
        }

        public override NoResult Visit(LocationPath locationPath)
        {
            // Only the direct step chain of this path is scanned; base.Visit then carries the walk
            // on as the base visitor defines.
            for (XPathStep step = locationPath.Path; step != null; step = step.NextStep)
            {
                if (step is AssociationStep associationStep)
                {
                    Check(associationStep, locationPath.Range);
                }
            }
            return base.Visit(locationPath);
        }

        private void Check(AssociationStep step, TextRange range)
        {
            var association = step.AssociationId.Resolve(context);
            if (association == null)
            {
                return;
            }

            // A local entity yields a null document id, so two local ends compare equal; an
            // association between a local and a remote entity, or between entities of two
            // different documents, is reported.
            var documentId = (association.Parent.Source as RemoteEntitySource)?.DocumentId;
            var childEntityDocumentId = (association.ChildEntity?.Source as RemoteEntitySource)?.DocumentId;

            if (!Equals(documentId, childEntityDocumentId))
            {
                // The error is attached to the range of the whole path, not of the step.
                errors.AddError(ProblemDescriptions.CE5120__CANNOT_USE_ASSOCIATION_IN_XPATH(step.AssociationId.ToString(), Source(association.Parent), Source(association.ChildEntity)), range);
            }
        }

        private static string Source(IEntity entity)
        {
            if (entity == null)
            {
                return "an unknown entity";
            }
            
            var remoteEntitySource = entity.Source as RemoteEntitySource;
            return remoteEntitySource != null ? $"an entity from '{remoteEntitySource.DocumentId}'" : "a local entity";
        }

        protected override NoResult Combine(List<NoResult> results)
        {
            return NoResult.NoResult;
        }
    }
    
    public class RemoteEntitiesXPathFunctionChecker : ExprVisitor<IEntity>
    {
        private readonly IXPathConstraintContext context;
        private readonly ErrorCollection errors;

        public RemoteEntitiesXPathFunctionChecker(IXPathConstraintContext context, ErrorCollection errors)
        {
            this.context = context;
            this.errors = errors;
        }

        public override IEntity Visit(FunctionCallExpr functionCallExpr)
        {
            // The children's entity comes first, so for contains(Name, 'x') with Name an attribute
            // path, the context entity is used; when no entity is found it also falls back to the
            // context entity.
            var entity = base.Visit(functionCallExpr) ?? context.Entity;

            if (context.Functions.ContainsKey(functionCallExpr.FunctionName))
            {
                // Only functions listed in context.Functions are checked, and with no entity the
                // check counts as passed.
                var result = entity?.Capabilities.SupportsXPathFunction(functionCallExpr.FunctionName) ?? Result.Success();
                if (result.Failed)
                {
                    errors.AddError(ProblemDescriptions.CE5160__FUNCTION_FOR_ENTITY_IS_NOT_ALLOWED(functionCallExpr.FunctionName, entity.ToString(), result.ErrorMessage), functionCallExpr.Range);
                }
            }
            
            // Don't even try to deduce the entity from a function call expression
            return null;
        }

        public override IEntity Visit(LocationPath locationPath)
        {
            if (context.Entity == null)
            {
                return null;
            }
            // A path starting with an attribute refers to the context entity; otherwise the last
            // entity step in the top-level chain is resolved, and a path without one is left to
            // base.Visit.
            if (locationPath.Path is AttributeStep)
            {
                return context.Entity;
            }

            EntityIdentifier last = null;
            for (XPathStep step = locationPath.Path; step != null; step = step.NextStep)
            {
                if (step is EntityStep entityStep)
                {
                    last = entityStep.EntityId;
                }
            }

            return last != null ? last.Resolve(context) : base.Visit(locationPath);
        }

        public override IEntity Visit(VariableExpr variableExpr)
        {
            // Object and list variables refer to the entity named by their type; other variables
            // give whatever the base visitor returns.
            return variableExpr.Type.IsObjectOrList ? variableExpr.Type.EntityId.Resolve(context) : base.Visit(variableExpr);
        }

        protected override IEntity Combine(List<IEntity> results)
        {
            // The first non-null child entity wins, so with several entity arguments only the
            // leftmost is used.
            return results.FirstOrDefault(entity => entity != null);
        }
    }

    [Service]
    public class RemoteEntityXPathConstraintChecker : IXPathConstraintChecker
    {
        public void Check(XPathConstraint constraint, IXPathConstraintContext context, ErrorCollection errors)
        {
            var functionChecker = new RemoteEntitiesXPathFunctionChecker(context, errors);
            var associationChecker = new RemoteEntitiesXPathAssociationsChecker(context, errors);
            constraint.Predicates?.ForEach(predicate =>
            {
                predicate.Expr.Accept(functionChecker);
                predicate.Expr.Accept(associationChecker);
            });
        }
    }
}
