/*
 * Represents the WHERE condition of an OQL select query. Post-processing, identifier collection
 * and referred-column collection pass straight to the condition expression. CheckForErrors adds
 * one rule of its own: the condition's type must be Boolean.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DataStorage.DataSets;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class WhereClause : OqlAstNode
	{
        private readonly Expr condition;

        internal WhereClause(Expr condition)
        {
            this.condition = condition;
        }

        internal Expr Condition
        {
            get { return condition; }
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            condition.PostProcess(context, scope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            condition.CollectIdentifiers(identifiers);
        }


        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            // The type comes from the expression, so it is only set after PostProcess. A condition
            // that is a bare unknown parameter has type Unknown and gets this error plus the
            // parameter's own error.
            if (condition.GetExprType(context).Kind != DataTypeKind.Boolean)
            {
                errors.LegacyAddError("The condition of a where clause must be of type Boolean.", this.condition.Range);
            }
            condition.CheckForErrors(context, errors);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            condition.CollectReferredColumns(columns, inAggregate);
        }
    }
}
