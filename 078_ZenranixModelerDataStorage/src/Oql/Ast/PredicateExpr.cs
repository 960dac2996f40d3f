/*
 * Abstract base for Boolean expressions built on one operand, Value. It always reports Boolean as
 * its type and keeps a negation flag. Scope resolution, identifier collection, error checks and
 * column collection are all forwarded to the operand unchanged.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public abstract class PredicateExpr : Expr
    {
        private readonly Expr value;
        private bool not;

        internal PredicateExpr(Expr value)
        {
            this.value = value;
            this.not = false;
        }

        internal Expr Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// Starts false and is set only after construction, so negation is not part of the
        /// constructor.
        /// </summary>
        internal bool Not
        {
            get
            {
                return not;
            }
            set
            {
                not = value;
            }
        }

        /// <summary>
        /// Boolean whatever the operand's type; the operand's type does not affect this result.
        /// </summary>
        internal override DataType GetExprType(IHasContext context)
        {
            return DataType.Boolean;
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            value.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            value.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            value.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            value.CollectReferredColumns(columns, inAggregate);
        }
    }
}
