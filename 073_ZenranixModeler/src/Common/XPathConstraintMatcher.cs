/*
 * Decides whether an XPath constraint fits two optional filters: an 'or' whose first two arguments
 * both contain an association step, and a 'not' with exactly one argument that contains an
 * association step. With no filter set, every constraint matches. With filters set, a constraint
 * matches when any enabled filter finds such an expression anywhere in its tree.
 */
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Common
{
    public class XPathConstraintMatcher
    {
        private readonly bool limitToOrOverAssociations;
        private readonly bool limitToNotAssociation;

        public XPathConstraintMatcher(bool limitToOrOverAssociations, bool limitToNotAssociation)
        {
            this.limitToOrOverAssociations = limitToOrOverAssociations;
            this.limitToNotAssociation = limitToNotAssociation;
        }

        public bool IsMatch(XPathConstraint xPathConstraint)
        {
            // Because && binds tighter than ||, this means "both flags off, or IsApplicable". For
            // example, with the flags false and true, only the 'not' rule is tested.
            return !limitToOrOverAssociations && !limitToNotAssociation || IsApplicable(xPathConstraint);
        }

        private bool IsApplicable(XPathConstraint xPathConstraint)
        {
            bool applicable = false;
            if (limitToOrOverAssociations)
            {
                xPathConstraint.ForEachExpr(expr =>
                {
                    // Only Arguments[0] and Arguments[1] of an 'or' call are examined.
                    if (expr is FunctionCallExpr functionCallExpr && functionCallExpr.FunctionName == "or" && 
                        ContainsAssocationStep(functionCallExpr.Arguments[0]) && ContainsAssocationStep(functionCallExpr.Arguments[1]))
                    {
                        applicable = true;
                    }
                });
            }

            // The 'not' scan runs only when the 'or' scan found nothing.
            if (!applicable && limitToNotAssociation)
            {
                xPathConstraint.ForEachExpr(expr =>
                {
                    if (expr is FunctionCallExpr functionCallExpr && functionCallExpr.FunctionName == "not" && functionCallExpr.Arguments.Count == 1 && 
                        ContainsAssocationStep(functionCallExpr.Arguments[0]))
                    {
                        applicable = true;
                    }
                });
            }

            return applicable;
        }

        /// <summary>
        /// Walks the expression with ForEachExpr and reports whether any visited node is a
        /// LocationPath whose Path is an AssociationStep. The walk does not stop early once one is
        /// found.
        /// </summary>
        public static bool ContainsAssocationStep(Expr expr)
        {
            bool containsAssociationStep = false;

            expr.ForEachExpr(e =>
            {
                if (e is LocationPath locPath && locPath.Path is AssociationStep)
                {
                    containsAssociationStep = true;
                }
            });

            return containsAssociationStep;
        }
    }
}
