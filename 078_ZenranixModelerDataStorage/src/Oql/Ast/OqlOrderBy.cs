/*
 * Models an ORDER BY clause as a list of elements, each a column expression with a sort direction.
 * The clause forwards post-processing, identifier collection, error checking and column collection
 * to each element in list order. Each element in turn forwards to its column expression, so the
 * direction itself takes part in none of these passes.
 */
using Antlr.Runtime;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class OrderByClause : OqlAstNode
    {
        /// <summary>
        /// Created empty and never replaced; it is filled from outside through Elements.
        /// </summary>
        private readonly List<OrderByElement> elements;

        internal List<OrderByElement> Elements
        {
            get
            {
                return this.elements;
            }
        }
        internal OrderByClause()
        {
            this.elements = new List<OrderByElement>();
        }
        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            foreach (OrderByElement current in this.elements)
            {
                current.PostProcess(context, scope);
            }
        }
        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (OrderByElement current in this.elements)
            {
                current.CollectIdentifiers(identifiers);
            }
        }
        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            foreach (OrderByElement current in this.elements)
            {
                current.CheckForErrors(context, errors);
            }
        }
        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (OrderByElement current in this.elements)
            {
                // Goes to the column expression directly, since OrderByElement has no method for
                // this pass.
                current.Column.CollectReferredColumns(columns, inAggregate);
            }
        }
    }
    /// <summary>
    /// Pairs one sort column with its direction.
    /// </summary>
    public class OrderByElement : OqlAstNode
    {
        private readonly ColumnExpr column;
        private OrderByType type;

        internal ColumnExpr Column
        {
            get
            {
                return this.column;
            }
        }
        internal OrderByType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        internal OrderByElement(ColumnExpr column)
        {
            this.column = column;
            // Ascending is the default until the Type setter changes it.
            this.type = OrderByType.Ascending;
        }
        /// <summary>
        /// Only the column is processed; the direction needs no resolving or checking.
        /// </summary>
        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            this.column.PostProcess(context, scope);
        }
        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            this.column.CollectIdentifiers(identifiers);
        }
        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            this.column.CheckForErrors(context, errors);
        }
    }
}
