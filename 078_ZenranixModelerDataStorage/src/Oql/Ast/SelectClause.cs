/*
 * Holds the SELECT list in written order together with the DISTINCT flag. Each query pass is
 * fanned out to every SelectColumn in that order. PostProcess receives the scope that already
 * holds the FROM aliases. AddToScope only publishes column aliases, which PathIdentifier later
 * resolves to a ColumnAliasStep.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class SelectClause : OqlAstNode
	{
        /// <summary>
        /// Starts false and is set after construction through Distinct.
        /// </summary>
        private bool distinct;
        private readonly List<SelectColumn> columns;

        internal SelectClause()
        {
            this.distinct = false;
            this.columns = new List<SelectColumn>();
        }

        internal bool Distinct
        {
            get
            {
                return distinct;
            }
            set
            {
                distinct = value;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it alter the clause.
        /// </summary>
        internal List<SelectColumn> Columns
        {
            get
            {
                return columns;
            }
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            foreach (SelectColumn selectColumn in columns)
            {
                selectColumn.PostProcess(context, scope);
            }
        }

        /// <summary>
        /// Only aliased columns end up in the scope, as SelectColumn.AddToScope skips the rest.
        /// </summary>
        internal void AddToScope(OqlScope oqlScope)
        {
            foreach (SelectColumn selectColumn in columns)
            {
                selectColumn.AddToScope(oqlScope);
            }
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (SelectColumn selectColumn in this.columns)
            {
                selectColumn.CollectIdentifiers(identifiers);
            }
        }

        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            foreach (SelectColumn selectColumn in this.columns)
            {
                selectColumn.CheckForErrors(context, errors);
            }
        }

        /// <summary>
        /// The parameter named columns shadows the field. The loop reads this.columns, the select
        /// list, and appends into the parameter.
        /// </summary>
        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (SelectColumn selectColumn in this.columns)
            {
                selectColumn.CollectReferredColumns(columns, inAggregate);
            }
        }
	}
}
