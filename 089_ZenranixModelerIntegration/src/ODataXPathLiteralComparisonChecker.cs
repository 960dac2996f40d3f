/*
 * Walks an XPath expression and reports an error when a comparison involving a remote entity has
 * more than one operand that is not a literal, a variable, true() or false(). Each visit yields
 * the entity an expression refers to, and Combine keeps only remote ones, so a non-null result
 * means the expression touches a remote entity.
 */
namespace Zenranix.Modeler.Integration;

using DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using System.Linq;
using Utility.Expressions;
using Modeler.XPathConstraints;

public class ODataXPathLiteralComparisonChecker : XPathConstraints.ExprVisitor<IEntity?>
{
    // Functions that require both arguments to be literals or variables
    private static readonly HashSet<string> comparisonFunctions = new HashSet<string>
    {
        "=", "!=", ">", "<", ">=", "<="
    };

    // Functions that require an arguments to be constant
    private static readonly HashSet<string> constantFunctions = new HashSet<string>
    {
        "true", "false"
    };

    private readonly IXPathConstraintContext context;
    private readonly ErrorCollection errors;

    public ODataXPathLiteralComparisonChecker(IXPathConstraintContext context, ErrorCollection errors)
    {
        this.context = context;
        this.errors = errors;
    }

    public override IEntity? Visit(FunctionCallExpr functionCallExpr)
    {
        var exprEntity = base.Visit(functionCallExpr);
        if (exprEntity is { IsRemote: true } && comparisonFunctions.Contains(functionCallExpr.FunctionName))
        {
            // For example, Name = 'x' counts one non-literal operand and passes, while Name = Code
            // counts two and is reported at the call's range.
            if (functionCallExpr.Arguments.Count(a => !IsODataLiteral(a)) > 1)
            {
                errors.AddError(ProblemDescriptions.CE5130__AN_ATTRIBUTE_OF_A_REMOTE_ENTITY_CAN_ONLY_BE_COMPARED_TO_A_LITERAL_OR_A_VARIABLE, functionCallExpr.Range);
            }
        }

        return exprEntity;
    }

    private static bool IsODataLiteral(Expr expr)
    {
        return expr is LiteralExpr or VariableExpr
               || expr is FunctionCallExpr { FunctionName: var funcName } && constantFunctions.Contains(funcName);
    }

    public override IEntity? Visit(LocationPath locationPath)
    {
        var startStep = locationPath.Path;
        // A path starting with an attribute refers to the constraint's own entity; otherwise the
        // first entity step decides, and resolution may yield null.
        if (startStep is AttributeStep)
        {
            return context.Entity;
        }

        for (; startStep is not null; startStep = startStep.NextStep)
        {
            if (startStep is EntityStep entityStep)
            {
                return entityStep.EntityId.Resolve(context);
            }
        }

        return base.Visit(locationPath);
    }

    public override IEntity? Visit(VariableExpr variableExpr)
    {
        // Only object or list variables carry an entity type to resolve.
        return variableExpr.Type.IsObjectOrList
            ? variableExpr.Type.EntityId.Resolve(context)
            : base.Visit(variableExpr);
    }

    protected override IEntity? Combine(List<IEntity?> results)
    {
        // Non-remote and null results both become null here.
        return results.FirstOrDefault(entity => entity != null && entity.IsRemote);
    }
}
