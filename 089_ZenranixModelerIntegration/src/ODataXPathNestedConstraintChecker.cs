/*
 * Reports XPath paths that use predicates on remote entities: either a predicate on an entity step
 * that is followed by further steps, or any predicate on an association whose parent or child
 * entity is remote. The visitor produces no useful value, so NoResult only fills the result type
 * and Combine discards child results.
 */
namespace Zenranix.Modeler.Integration;

using DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using System.Linq;
using Utility.Expressions;
using XPathConstraints;

public class ODataXPathNestedConstraintChecker : XPathConstraints.ExprVisitor<ODataXPathNestedConstraintChecker.NoResult>
{
    public enum NoResult
    {
        NoResult
    }

    private readonly IXPathConstraintContext context;
    private readonly ErrorCollection errors;

    public ODataXPathNestedConstraintChecker(IXPathConstraintContext context, ErrorCollection errors)
    {
        this.context = context;
        this.errors = errors;
    }

    public override NoResult Visit(LocationPath location)
    {
        for (var step = location.Path; step is not null; step = step.NextStep)
        {
            // The last step is exempt, and an entity that does not resolve counts as local.
            if (step.NextStep is not null 
                && step is EntityStep entityStep 
                && (entityStep.EntityId.Resolve(context)?.IsRemote ?? false) 
                && entityStep.Predicates.Any())
            {
                errors.AddError(ProblemDescriptions.CE5132__NESTED_CONSTRAINTS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITY, location.Range);
                // Returning at the first match limits each path to one error.
                return NoResult.NoResult;
            }

            if (step is AssociationStep associationStep
                && associationStep.Predicate is not null)
            {
                var association = associationStep.AssociationId.Resolve(context);
                // An unresolved association, or one with an unresolved end, is treated as not
                // remote.
                if ((association?.Parent?.IsRemote).GetValueOrDefault()
                    || (association?.ChildEntity?.IsRemote).GetValueOrDefault())
                {
                    errors.AddError(ProblemDescriptions.CE5133__CONSTRAINTS_ON_ASSOCIATIONS_ARE_NOT_SUPPORTED_FOR_REMOTE_ENTITIES, location.Range);
                    return NoResult.NoResult;
                }
            }
        }

        return NoResult.NoResult;
    }

    protected override NoResult Combine(List<NoResult> results)
    {
        return NoResult.NoResult;
    }
}
