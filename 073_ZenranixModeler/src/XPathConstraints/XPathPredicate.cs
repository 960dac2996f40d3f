/*
 * Wraps one bracketed condition of a constraint, forwarding postprocessing and identifier
 * collection to the inner expression and adding a Boolean check on top.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    public class XPathPredicate : Expr
    {
        internal XPathPredicate(Expr expr)
        {
            this.Expr = expr;
        }

        public Expr Expr { get; }

        internal override void Postprocess(IXPathConstraintContext context)
        {
            this.Expr.Postprocess(context);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            this.Expr.CollectIdentifiers(identifiers);
        }

        public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
        {
            DataType typeOfExpr = Expr.Check(context, errors);
            // A non-Boolean path is still accepted as an existence test: a path ending in an
            // entity step passes, while one ending in an attribute step is reported.
            if (!typeOfExpr.CanBeUsedAs(context, DataType.Boolean))
            {
                if (this.Expr is LocationPath locationPath)
                {
                    if (!(locationPath.Path.LastStep is EntityStep))
                    {
                        errors.LegacyAddError("Exists expression must specify an entity.", locationPath.Range);
                    }
                }
                else
                {
                    // Any other expression that cannot be used as Boolean gets CE6727 on its own
                    // range.
                    errors.AddError(ProblemDescriptions.CE6727__EXPRESSION_MUST_BE_OF_TYPE(DataType.Boolean.ToString()), this.Expr.Range);
                }
            }
            // The inner type is returned even after an error, so callers see what the expression
            // produced.
            return typeOfExpr;
        }

        internal override IEnumerable<Expr> GetChildren()
        {
            yield return Expr;
        }

        public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
        {
            return visitor.Visit(this);
        }

        public override string ToString()
        {
            return $"[{this.Expr}]";
        }
    }
}
