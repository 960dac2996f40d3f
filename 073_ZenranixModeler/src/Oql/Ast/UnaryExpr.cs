/*
 * Represents a prefix operator applied to one operand, such as a sign or NOT. Its type is the
 * operand's type, and each pass is forwarded to the operand. Error checking adds an operand type
 * check for the operators it recognizes.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class UnaryExpr : Expr
    {
        internal readonly string op;
        internal readonly Expr expr;

        internal UnaryExpr(string op, Expr expression) : base()
        {
            // The operator is lowercased once, so the switch and equality treat NOT and not alike;
            // a null operator throws here.
            this.op = op.ToLowerInvariant();
            this.expr = expression;
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            // No conversion is applied, so NOT on a boolean stays boolean and minus on an integer
            // stays integer.
            return expr.GetDataTypeAndAttributeType(context);
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode> { expr };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            expr.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            expr.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // Any operator other than these three gets no type check, only the operand's own
            // checks.
            switch (op)
            {
                case "+":
                case "-":
                    // Sign operators accept only integer, float and decimal operands.
                    Expr.CheckType(context, errors, expr, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
                    break;
                case "not":
                    Expr.CheckType(context, errors, expr, DataTypeKind.Boolean);
                    break;
            }

            // The operand is checked after the operator rule, so one bad operand can produce both
            // a type error and errors of its own.
            expr.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is UnaryExpr other && Equals(other);
        }

        protected bool Equals(UnaryExpr other)
        {
            return op == other.op && Equals(expr, other.expr);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(op, expr);
        }
        #endregion
    }
}
