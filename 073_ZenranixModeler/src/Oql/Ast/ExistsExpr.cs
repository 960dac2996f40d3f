/*
 * Represents an EXISTS test over a union subquery, typed as Boolean. Post-processing, identifier
 * collection, error checking and column collection are all forwarded to the subquery, which is the
 * only child. Equality and hashing rest on the subquery alone.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class ExistsExpr : Expr
    {
        internal ExistsExpr(UnionQuery subQuery)
        {
            SubQuery = subQuery;
        }

        internal UnionQuery SubQuery { get; }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            return (DataType.Boolean, new BooleanAttributeType());
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>() { SubQuery };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // The enclosing scope object is passed as is, whereas FromClause hands each join a
            // GetCopy of its scope.
            SubQuery.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            SubQuery.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            SubQuery.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // The aggregate flag received from the parent is passed on unchanged.
            SubQuery.CollectReferredColumns(columns, inAggregate);
        }

        public override bool Equals(object obj)
        {
            return (obj is ExistsExpr expr) && Equals(expr);
        }

        protected bool Equals(ExistsExpr other)
        {
            return Equals(SubQuery, other.SubQuery);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(SubQuery);
        }
    }
}
