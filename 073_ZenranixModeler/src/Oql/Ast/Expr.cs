/*
 * Abstract base for OQL expression nodes: each node reports its data type and attribute type as a
 * pair. Each node also takes part in post-processing against a scope, identifier collection, error
 * checking and referred-column collection. Static helpers check an operand against expected type
 * kinds or a concrete DataType, and check two operands for compatibility. When a check fails, they
 * add a localized error at a given range.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public abstract class Expr : OqlAstNode
    {
        internal abstract (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context);

        public abstract void PostProcess(OqlQueryContext context, OqlScope scope);

        internal abstract void CollectIdentifiers(List<Identifier> identifiers);

        internal abstract void CheckForErrors(OqlQueryContext context, ErrorCollection errors);

        internal abstract void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate);

        /// <summary>
        /// Each call recomputes the full pair through GetDataTypeAndAttributeType and keeps one
        /// item, as GetExprAttributeType does for the other.
        /// </summary>
        public DataType GetExprType(IHasContext context)
        {
            return GetDataTypeAndAttributeType(context).Item1;
        }

        public IAttributeType GetExprAttributeType(IHasContext context)
        {
            return GetDataTypeAndAttributeType(context).Item2;
        }

        internal static void CheckType(IHasContext context, ErrorCollection errors, Expr expr, params DataTypeKind[] expectedTypes)
        {
            if (!CheckType(context, expr, expectedTypes))
            {
                // The expected kinds appear in the message joined by a localized ' or ' separator,
                // one name per kind.
                errors.LegacyAddError(Localizations.I18n("Expression must be of type {0}.", string.Join(Localizations.I18n(" or "), expectedTypes)), expr.Range);
            }
        }

        [Pure]
        internal static bool CheckType(IHasContext context, Expr expr, params DataTypeKind[] expectedTypes)
        {
            DataType exprType = expr.GetExprType(context);
            // An unknown type always passes. An empty type passes unless Boolean is the only
            // expected kind: expecting just Boolean fails it, while expecting Boolean plus any
            // other kind passes it. Otherwise the kind must match one expected kind.
            if (exprType.IsUnknown) return true;
            if (exprType.IsEmpty && !(expectedTypes.Length == 1 && expectedTypes[0] == DataTypeKind.Boolean)) return true;
            return expectedTypes.Any(type => exprType.Kind == type);
        }

        internal static void CheckType(IHasContext context, ErrorCollection errors, Expr expr, DataType expectedType)
        {
            if (!CheckType(context, expr, expectedType))
            {
                errors.LegacyAddError(Localizations.I18n("Expression must be of type {0}.", expectedType), expr.Range);
            }
        }

        internal static bool CheckType(IHasContext context, Expr expr, DataType expectedType)
        {
            // Judged solely by DataType.CanBeUsedAs against the expected type.
            return expr.GetExprType(context).CanBeUsedAs(context, expectedType);
        }

        internal static void CheckCompatibleTypes(IHasContext context, ErrorCollection errors, Expr expr1, Expr expr2, TextRange range)
        {
            if (!CheckCompatibleTypes(context, expr1, expr2))
            {
                errors.LegacyAddError(Localizations.I18n("Incompatible expression types: {0}, {1}.", expr1.GetExprType(context), expr2.GetExprType(context)), range);
            }
        }

        internal static bool CheckCompatibleTypes(IHasContext context, Expr expr1, Expr expr2)
        {
            DataType type1 = expr1.GetExprType(context);
            DataType type2 = expr2.GetExprType(context);
            // The types are compatible if either can be used as the other, so the check is
            // symmetric in its two operands.
            return type1.CanBeUsedAs(context, type2) || type2.CanBeUsedAs(context, type1);
        }
    }
}
