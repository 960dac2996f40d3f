/*
 * Represents extraction of one date part from a single DateTime operand, optionally in a named
 * time zone, always typed as Integer. It also holds the time-zone validation that DateDiffExpr
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class DatePartExpr : Expr
    {
        private readonly DatePartType type;
        internal readonly Expr expr;
        /// <summary>
        /// May be null when no time zone was written.
        /// </summary>
        internal readonly LiteralExpr timezone;

        internal DatePartExpr(DatePartType type, Expr expr, LiteralExpr timezone)
        {
            this.type = type;
            this.expr = expr;
            this.timezone = timezone;
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            return (DataType.Integer, new IntegerAttributeType());
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>() { expr };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            expr.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            expr.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        { 
            // The type rule is checked before the operand's own errors and before the time-zone
            // check.
            CheckType(context, errors, expr, DataType.DateTime);
            expr.CheckForErrors(context, errors);
            CheckTimeZone(errors, timezone);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }

        /// <summary>
        /// A null literal passes without error. Otherwise the literal's text must be exactly 'UTC'
        /// or equal, by case-sensitive ordinal comparison, to the Code of some entry in
        /// TimeZones.AllWithUTC. For example, 'utc' passes only if that exact spelling is listed.
        /// </summary>
        internal static void CheckTimeZone(ErrorCollection errors, LiteralExpr timezone)
        {
            if (timezone != null)
            {
                string name = timezone.GetText();
                if (name != "UTC"
                    && TimeZones.AllWithUTC.All(tz => tz.Code != name))
                {
                    // This check reports through a problem description and AddError rather than
                    // LegacyAddError, placed on the literal's range.
                    errors.AddError(ProblemDescriptions.CE6055__UNKNOWN_TIMEZONE_IN_OQL_QUERY(name), timezone.Range);
                }
            }
        }

        public override bool Equals(object obj)
        {
            return (obj is DatePartExpr expr) && Equals(expr);
        }

        protected bool Equals(DatePartExpr other)
        {
            return type == other.type && Equals(expr, other.expr) && Equals(timezone, other.timezone);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine((int) type, expr, timezone);
        }
    }
}
