/*
 * Wraps the condition of a HAVING clause and forwards post-processing, identifier and column
 * collection, and error checking to it; GroupByClause calls these methods only when a HAVING
 * clause is present.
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
     * having_clause
     *      : -> stand-alone rule in group_by_clause
     *      | ^
     *      ;
     */
    public class HavingClause : OqlAstNode
    {
        /// <summary>
        /// Every method dereferences this without a null check, so a HavingClause needs a
        /// condition.
        /// </summary>
        internal readonly Expr condition;
        
        internal HavingClause(Expr condition)
        {
            this.condition = condition;
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode> {condition};
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            condition.PostProcess(context, scope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            condition.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // The Boolean type check runs before the condition's own checks, so both kinds of
            // error can be reported for the same condition.
            if (condition.GetExprType(context).Kind != DataTypeKind.Boolean)
                errors.LegacyAddError("The condition of a having clause must be of type Boolean.", condition.Range);

            condition.CheckForErrors(context, errors);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            condition.CollectReferredColumns(columns, inAggregate);
        }
        public override bool Equals(object obj)
        {
            return obj is HavingClause other && Equals(other);
        }

        protected bool Equals(HavingClause other)
        {
            // The static Equals handles nulls and then uses the condition's own Equals.
            return Equals(condition, other.condition);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(condition);
        }
    }
}
