/*
 * Holds the ORDER BY part of a query as a list of elements, each pairing a column expression with
 * a direction. Each pass (post-processing, identifier collection, error checking and column
 * collection) forwards to every element's column in list order. The clause adds one check of its
 * own: when the context's ViewEntity flag is set, the query needs a limit or an offset. Equality
 * is by element sequence, so order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class OrderByClause : OqlAstNode
    {
        /// <summary>
        /// A null list becomes an empty one, so Elements is never null.
        /// </summary>
        internal OrderByClause(List<OrderByElement> elements = null)
        {
            Elements = elements ?? new List<OrderByElement>();
        }
        internal List<OrderByElement> Elements { get; }
        
        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>(Elements);
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            foreach (OrderByElement element in Elements)
            {
                element.PostProcess(context, scope);
            }
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (OrderByElement element in Elements)
            {
                element.CollectIdentifiers(identifiers);
            }
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors, int? limit, int? offset)
        {
            foreach (OrderByElement element in Elements)
            {
                element.CheckForErrors(context, errors);
            }
            // The property pattern is false for a null context, so the check runs only when a
            // context exists and its ViewEntity is true. Giving either a limit or an offset avoids
            // the error.
            if (context is { ViewEntity: true } && limit == null && offset == null)
            {
                errors.AddError(ProblemDescriptions.CE6777__OQL_ORDER_BY_REQUIRES_LIMIT_OR_OFFSET, Range);
            }
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (OrderByElement element in Elements)
            {
                // inAggregate is passed through unchanged to each ordered column.
                element.Column.CollectReferredColumns(columns, inAggregate);
            }
        }

        // Overridden methods
        #region Overridden methods
        
        public override bool Equals(object obj)
        {
            return obj is OrderByClause && Equals((OrderByClause) obj);
        }

        protected bool Equals(OrderByClause other)
        {
            // The same elements in a different order are not equal.
            return Elements.SequenceEqual(other.Elements);
        }
        
        public override int GetHashCode()
        {
            return HashCode.Combine(Elements);
        }
        
        #endregion
    }



    /// <summary>
    /// One ordering key; every pass forwards to its column expression.
    /// </summary>
    public class OrderByElement : OqlAstNode
    {
        /// <summary>
        /// The direction defaults to ascending when not given.
        /// </summary>
        internal OrderByElement(ColumnExpr column, OrderByType type = OrderByType.Ascending)
        {
            this.Column = column;
            this.Type = type;
        }

        internal ColumnExpr Column { get; }
        
        internal OrderByType Type { get; }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode> { Column };
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            Column.PostProcess(context, scope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            Column.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            Column.CheckForErrors(context, errors);
        }


        // Overridden methods
        #region Overridden methods
        
        public override bool Equals(object obj)
        {
            return obj is OrderByElement && Equals((OrderByElement) obj);
        }

        protected bool Equals(OrderByElement other)
        {
            // Two elements are equal when their columns are equal and their directions match.
            return Equals(Column, other.Column) && Type == other.Type;
        }
        
        public override int GetHashCode()
        {
            return HashCode.Combine(Column, Type);
        }
        
        #endregion
    }
}
