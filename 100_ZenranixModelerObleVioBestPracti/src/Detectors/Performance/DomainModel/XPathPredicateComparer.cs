/*
 * Decides whether two XPath predicates are structurally the same by comparing their expression
 * trees. XPathPredicateComparer passes each predicate's Expr to an ExprComparer. The ExprComparer
 * sends pairs of the same expression kind to a type-specific overload, and falls back to comparing
 * source ranges when the kinds differ or have no special rule. Function calls recurse through
 * their arguments, literals compare their value content, and attribute location paths compare
 * attribute names ordinally.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using FunctionCallExpr = Zenranix.Modeler.XPathConstraints.FunctionCallExpr;
using LiteralExpr = Zenranix.Modeler.XPathConstraints.LiteralExpr;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.DomainModel
{
    internal class XPathPredicateComparer: IEqualityComparer<XPathPredicate>
    {
        private readonly ExprComparer exprComparer = new ExprComparer();

        public bool Equals(XPathPredicate x, XPathPredicate y)
        {
            return exprComparer.Equals(x.Expr, y.Expr);
        }

        public int GetHashCode(XPathPredicate obj)
        {
            return exprComparer.GetHashCode(obj.Expr);
        }
    }

    internal class ExprComparer : IEqualityComparer<Expr>
    {
        public bool Equals(Expr x, Expr y)
        {
            // A null on either side, including both sides null, counts as unequal.
            if (x == null || y == null)
            {
                return false;
            }

            // Each case needs both sides to be the same kind, so a literal against a function call
            // drops to the range comparison below.
            switch (x)
            {
                case FunctionCallExpr f1 when y is FunctionCallExpr f2:
                    return Equals(f1, f2);
                case LiteralExpr l1 when y is LiteralExpr l2:
                    return Equals(l1, l2);
                case LocationPath l1 when y is LocationPath l2:
                    return Equals(l1, l2);
                case VariableExpr v1 when y is VariableExpr v2:
                    return Equals(v1, v2);
            }

            return object.Equals(x.Range, y.Range);
        }

        /// <summary>
        /// Returns one shared hash code, so values that are equal structurally but sit at different ranges
        /// always land in the same bucket.
        /// </summary>
        public int GetHashCode(Expr obj)
        {
            return 0;
        }

        private bool Equals(FunctionCallExpr x, FunctionCallExpr y)
        {
            // Compares the function name and then the arguments in order.
            return x.FunctionName == y.FunctionName && x.Arguments.SequenceEqual(y.Arguments, new ExprComparer());
        }

        private bool Equals(LiteralExpr x, LiteralExpr y)
        {
            return EqualsValueContent(x.GetValueContent(), y.GetValueContent());
        }

        private bool EqualsValueContent(object x, object y)
        {
            // Two missing values are equal, and one missing value is unequal.
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Equals(y);
        }

        private bool Equals(LocationPath x, LocationPath y)
        {
            // Attribute paths match by name alone, so an attribute with the same name at two
            // different positions compares equal. Any other path shape must share the same range.
            if (x.Path is AttributeStep attributeX && y.Path is AttributeStep attributeY)
            {
                return string.CompareOrdinal(attributeX.Attribute, attributeY.Attribute) == 0;
            }

            return object.Equals(x.Range, y.Range);
        }

        /// <summary>
        /// Variable references are equal only when their ranges are equal.
        /// </summary>
        private bool Equals(VariableExpr x, VariableExpr y)
        {
            return object.Equals(x.Range, y.Range);
        }
    }
}
