/*
 * Represents a LIKE predicate that tests Value against a Pattern expression; each pass handles
 * Value through the base class and then Pattern. Pattern defaults to null in the constructor, but
 * every pass dereferences it, so it must be set.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    /**
     * Grammar:
     * like_expr
     *      : <value:scalar_expr> LIKE <pattern:scalar_expr>
     *      ;
     */
    public class LikeExpr : PredicateExpr
    {
        internal LikeExpr(Expr value, Expr pattern = null) : base(value)
        {
            Pattern = pattern;
        }

        internal Expr Pattern { get; }
        
        internal override List<OqlAstNode> GetChildren()
        {
            var children = base.GetChildren();
            // Pattern is appended after the children from the base class.
            children.Add(Pattern);
            return children;
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            base.PostProcess(context, scope);
            Pattern.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            base.CollectIdentifiers(identifiers);
            Pattern.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            base.CheckForErrors(context, errors);
            // Uses the CheckType overload that returns a bool so this check can report its own
            // message; the pattern's own errors are checked afterwards.
            if (!CheckType(context, Pattern, DataTypeKind.String)) errors.LegacyAddError("The pattern of a like expression must be of type String.", Pattern.Range);
            Pattern.CheckForErrors(context, errors);
        }

        internal override PredicateExpr Clone(Expr value)
        {
            // The clone shares the same Pattern instance and keeps the Not flag.
            return new LikeExpr(value, Pattern){Not = Not};
        }
        
        public override bool Equals(object obj)
        {
            return obj is LikeExpr other && Equals(other);
        }

        protected bool Equals(LikeExpr other)
        {
            return Not == other.Not && Equals(Value, other.Value) && Equals(Pattern, other.Pattern);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Not, Value, Pattern);
        }
    }
}
