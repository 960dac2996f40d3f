/*
 * A where clause in the query syntax tree, holding one condition expression. Post-processing,
 * identifier and column collection and error checking are all handed on to that condition. Error
 * checking also requires the condition to be Boolean. Two clauses are equal when their conditions
 * are equal.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Oql.Ast
{
    public class WhereClause: OqlAstNode
    {
        internal readonly Expr condition;

        internal WhereClause(Expr condition)
        {
            this.condition = condition;
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>{ condition };
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            condition.PostProcess(context, scope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            condition.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, Utility.Expressions.ErrorCollection errors)
        {
            // A non-Boolean condition is reported, and the condition's own checks still run, so
            // both kinds of error can appear together.
            if (condition.GetExprType(context).Kind != DataTypeKind.Boolean)
            {
                errors.LegacyAddError("The condition of a where clause must be of type Boolean.", condition.Range);
            }
            condition.CheckForErrors(context, errors);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            condition.CollectReferredColumns(columns, inAggregate);
        }

        public override bool Equals(object obj)
        {
            var other = obj as WhereClause;
            return other != null && Equals(other);
        }

        protected bool Equals(WhereClause other)
        {
            // object.Equals treats two null conditions as equal and defers to the condition's own
            // Equals otherwise.
            return object.Equals(condition, other.condition);
        }

        public override int GetHashCode()
        {
            // The hash comes from the condition alone, which keeps it consistent with Equals.
            return System.HashCode.Combine(condition);
        }
    }
}
