/*
 * Represents a date-difference expression between a start operand and an end operand, optionally
 * in a named time zone, and always typed as Integer. Both date operands take part in
 * post-processing, identifier collection and column collection. The time-zone literal is used only
 * in error checking, equality and hashing, and the date-part kind only in equality and hashing.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class DateDiffExpr : Expr
    {
        private readonly DatePartType type;
        internal readonly Expr startDate;
        internal readonly Expr endDate;
        /// <summary>
        /// Optional: null means no time zone was given, which CheckTimeZone accepts.
        /// </summary>
        internal readonly LiteralExpr timezone;

        internal DateDiffExpr(DatePartType type, Expr startDate, Expr endDate, LiteralExpr timezone)
        {
            this.type = type;
            this.startDate = startDate;
            this.endDate = endDate;
            this.timezone = timezone;
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            return (DataType.Integer, new IntegerAttributeType());
        }

        internal override List<OqlAstNode> GetChildren()
        {
            // The time-zone literal is not listed as a child.
            return new List<OqlAstNode>() { startDate, endDate };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            startDate.PostProcess(context, scope);
            endDate.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            startDate.CollectIdentifiers(identifiers);
            endDate.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        { 
            // Both operands must be usable as DateTime. The type messages for start and end are
            // added before either operand's own errors, and the time-zone check comes last.
            CheckType(context, errors, startDate, DataType.DateTime);
            CheckType(context, errors, endDate, DataType.DateTime);
            startDate.CheckForErrors(context, errors);
            endDate.CheckForErrors(context, errors);
            DatePartExpr.CheckTimeZone(errors, timezone);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            startDate.CollectReferredColumns(columns, inAggregate);
            endDate.CollectReferredColumns(columns, inAggregate);
        }

        public override bool Equals(object obj)
        {
            return (obj is DateDiffExpr expr) && Equals(expr);
        }

        protected bool Equals(DateDiffExpr other)
        {
            return type == other.type && Equals(startDate, other.startDate) && Equals(endDate, other.endDate) &&
                   Equals(timezone, other.timezone);
        }

        public override int GetHashCode()
        {
            // The enum is cast to int before hashing. Nodes equal under Equals share all four
            // inputs and so hash the same.
            return HashCode.Combine((int) type, startDate, endDate, timezone);
        }
    }
}
