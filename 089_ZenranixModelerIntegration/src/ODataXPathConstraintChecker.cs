/*
 * Runs the OData-specific checks over an XPath constraint, with both visitors writing into the
 * same error collection and resolving names against the same context.
 */
namespace Zenranix.Modeler.Integration;

using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.XPathConstraints;
using Utility;
using Utility.Expressions;

[Service]
public class ODataXPathConstraintChecker : IXPathConstraintChecker
{
    public void Check(XPathConstraint constraint, IXPathConstraintContext context, ErrorCollection errors)
    {
        var literalComparisonChecker = new ODataXPathLiteralComparisonChecker(context, errors);
        var nestedConstraintChecker = new ODataXPathNestedConstraintChecker(context, errors);

        // A constraint without predicates yields no errors; each predicate is walked by both
        // visitors, literal comparisons first.
        constraint.Predicates?.ForEach(predicate =>
        {
            predicate.Expr.Accept(literalComparisonChecker);
            predicate.Expr.Accept(nestedConstraintChecker);
        });
    }
}
