/*
 * Represents a call to a built-in OQL function, identified by its lowercased name, with an ordered
 * list of argument expressions. Each pass (post-processing, identifier and column collection) is
 * forwarded to every argument in order. Type inference gives fixed result types for length,
 * replace, lower, upper and round, derives the type from the first argument for rangebegin,
 * rangeend and coalesce, and returns Unknown for any other name. CheckForErrors checks the
 * argument count and kinds for each known function, reports unknown names, and then checks every
 * argument's own errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class FunctionCallExpr : Expr
    {
        /// <summary>
        /// Lowercased by the constructor, so every switch below and the function-name comparisons
        /// in GroupByClause use lowercase literals; for example "ROUND" is stored as "round".
        /// </summary>
        internal readonly string functionName;
        /// <summary>
        /// The list given to the constructor is stored directly rather than copied, so AddArgument
        /// appends to that same list.
        /// </summary>
        internal readonly List<Expr> exprs;

        /// <summary>
        /// The params overload turns the argument array into a new list and passes it to the list
        /// constructor.
        /// </summary>
        public FunctionCallExpr(string functionName, params Expr[] exprs) : this(functionName, exprs.ToList())
        {
        }

        public FunctionCallExpr(string functionName, List<Expr> exprs)
        {
            // ToLowerInvariant makes name matching case-insensitive and independent of the current
            // culture.
            this.functionName = functionName.ToLowerInvariant();
            this.exprs = exprs;
        }

        public void AddArgument(Expr newArgument)
        {
            // Appends to the end, so argument order follows call order; order matters because the
            // checks address exprs[0] and exprs[1] by position.
            exprs.Add(newArgument);
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            switch (functionName)
            {
                case "length":
                    return (DataType.Integer, new IntegerAttributeType(null));

                case "replace":
                case "lower":
                case "upper":
                    return (DataType.String, new StringAttributeType(null));

                case "round":
                    return (DataType.Decimal, new DecimalAttributeType(null));

                case "rangebegin":
                case "rangeend":
                {
                    // The first argument's attribute type is returned unchanged, but its data type
                    // goes through ToSingle, giving the single-value counterpart of the range
                    // type.
                    var (dataType, attributeType) = ExtractExpressionType();
                    return (dataType.ToSingle(), attributeType);
                }
                    
                case "coalesce":
                    // The result takes the first argument's type; the other arguments are only
                    // compared against it in CheckForErrors.
                    return ExtractExpressionType();
            }
            
            // Unknown names give Unknown with a null attribute type; the error for them is
            // reported in CheckForErrors.
            return (DataType.Unknown, null);

            (DataType, IAttributeType) ExtractExpressionType()
            {
                // With no arguments this returns Unknown instead of indexing exprs[0].
                return exprs.Count == 0 ? (DataType.Unknown, null) : exprs[0].GetDataTypeAndAttributeType(context);
            }
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return exprs.Cast<OqlAstNode>().ToList();
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            exprs.ForEach(expr => expr.PostProcess(context, scope));
        }

        internal override void CollectIdentifiers(List<Common.Identifier> identifiers)
        {
            exprs.ForEach(expr => expr.CollectIdentifiers(identifiers));
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            switch (functionName)
            {
                case "length":
                case "lower":
                case "upper":
                    // TryHasNArguments reports a count error and returns false, so the type checks
                    // never index past the end of the list.
                    if (TryHasNArguments(1))
                        CheckType(context, errors, exprs[0], DataTypeKind.String);
                    break;

                case "replace":
                    if (TryHasNArguments(3)) exprs.ForEach(expr => CheckType(context, errors, expr, DataTypeKind.String));
                    break;

                case "round":
                    if (TryHasNArguments(2))
                    {
                        // The first argument may be a String or any numeric kind; the second must
                        // be an Integer.
                        CheckType(context, errors, exprs[0], DataTypeKind.String, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
                        CheckType(context, errors, exprs[1], DataTypeKind.Integer);
                    }
                    break;

                case "rangebegin":
                case "rangeend":
                    if (TryHasNArguments(1))
                        CheckType(context, errors, exprs[0], DataTypeKind.DateTimeRange, DataTypeKind.DecimalRange,DataTypeKind.FloatRange, DataTypeKind.IntegerRange);
                    break;

                case "coalesce":
                {
                    // Zero arguments is an error; a single argument passes, because there is
                    // nothing to compare it with.
                    if (exprs.Count == 0)
                    {
                        errors.LegacyAddError(Localizations.I18n("Incorrect number of arguments for function '{0}'.", functionName), Range);
                        break;
                    }

                    // GetRange skips the first argument, and for one argument it is empty; each
                    // remaining argument is compared only with the first, so COALESCE(a, b, c)
                    // checks a with b and a with c, but never b with c.
                    foreach (var expr in exprs.GetRange(1, exprs.Count-1))
                    {
                        bool isIncompatible = !CheckCompatibleTypes(context, exprs[0], expr);
                        if (isIncompatible)
                        {
                            // The error is placed on the incompatible argument's range, not on the
                            // whole call.
                            errors.LegacyAddError(Localizations.I18n("Incompatible types in arguments to function 'COALESCE': {0}, {1}.", exprs[0].GetExprType(context), expr.GetExprType(context)), expr.Range);
                        }
                    }
                        
                    break;
                }

                default:
                    // An unknown name is reported, but the arguments are still checked below.
                    errors.LegacyAddError(Localizations.I18n("Unknown function '{0}'.", functionName), Range);
                    break;
            }

            // Runs after the function-level checks whatever their outcome, so errors inside nested
            // arguments are reported as well.
            exprs.ForEach(expr => expr.CheckForErrors(context, errors));

            // Local helper that reports the count error on the range of the whole call.
            bool TryHasNArguments(int argumentsCount)
            {
                if (exprs.Count == argumentsCount)
                    return true;
                
                errors.LegacyAddError(Localizations.I18n("Incorrect number of arguments for function '{0}'.", functionName), Range);
                return false;
            }
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            exprs.ForEach(expr => expr.CollectReferredColumns(columns, inAggregate));
        }

        public override bool Equals(object obj)
        {
            return obj is FunctionCallExpr other && Equals(other);
        }

        protected bool Equals(FunctionCallExpr other)
        {
            // Because both names are lowercased, calls that differ only in case compare equal;
            // arguments are compared pairwise in order using their own Equals.
            return functionName == other.functionName && exprs.SequenceEqual(other.exprs);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(functionName, exprs);
        }
    }
}
