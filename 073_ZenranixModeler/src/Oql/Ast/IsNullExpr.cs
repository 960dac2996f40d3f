/*
 * Represents an IS NULL predicate over one Value, negated through Not; all traversal is inherited
 * from PredicateExpr, and this class adds only cloning and value equality.
 */
using System;

namespace Zenranix.Modeler.Oql.Ast
{
    public class IsNullExpr : PredicateExpr
    {
        internal IsNullExpr(Expr value) : base(value)
        {
        }

        internal override PredicateExpr Clone(Expr value)
        {
            // The clone gets the new value and keeps the Not flag.
            return new IsNullExpr(value) {Not = Not};
        }
        
        public override bool Equals(object obj)
        {
            return obj is IsNullExpr other && Equals(other);
        }

        protected bool Equals(IsNullExpr other)
        {
            return Not == other.Not && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Not, Value);
        }
    }
}
