using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    /// <summary>
    /// Select column with no expression. It is built with a null base argument, so every visitor
    /// below must do nothing and never touch it.
    /// </summary>
    public class EmptySelectColumn : SelectColumn
    {
        internal EmptySelectColumn() : base(null)
        {
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // Do nothing, there is nothing to post process
        }

        internal override void AddToScope(OqlScope oqlScope)
        {
            // Do nothing, there is nothing to add to the scope
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // Do nothing, there is nothing to collect
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // Do nothing, there are no errors
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // Do nothing, there are no columns to collect
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }
    }
}
