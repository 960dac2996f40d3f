/*
 * Provides shared type-checking helpers for expression nodes. They test an operand against allowed
 * type kinds, test two types for mutual compatibility, and pick the widest of a set of numeric
 * types. The checking helpers record an error on failure and return whether the check passed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    internal static class TypeChecker
    {
        /// <summary>
        /// Verifies that the type of an expression is compatible with the given kinds.
        /// </summary>
        /// <returns>
        /// A value indicating whether the given type is compatible.
        /// </returns>
        public static bool CheckOperandType(ErrorCollection errors, DataType operandType, Utility.Expressions.TextRange range, IEnumerable<DataTypeKind> allowedKinds)
        {
            // Materializes the sequence because it is enumerated twice, once for the test and
            // again for the error text.
            allowedKinds = allowedKinds.ToList();
            // An operand passes if its kind is among the compatible kinds of any allowed kind.
            if (!allowedKinds.Any(kind => DataType.GetCompatibleKinds(kind).Contains(operandType.Kind)))
            {
                var expandedKinds = allowedKinds.SelectMany(DataType.GetCompatibleKinds).ToSet();
                // Lists every compatible kind, without duplicates, joined by " or ".
                errors.LegacyAddError(Localizations.I18n("Expression must be of type {0}.", string.Join(" or ", expandedKinds)), range);
                return false;
            }

            return true;
        }

        public static bool CheckCompatibleTypes(IHasContext context, DataType lhsType, DataType rhsType, ErrorCollection errors, Utility.Expressions.TextRange range)
        {
            // Compatibility in either direction is enough, so the order of the two types does not
            // matter.
            if (lhsType.CanBeUsedAs(context, rhsType) || rhsType.CanBeUsedAs(context, lhsType))
            {
                return true;
            }

            errors.LegacyAddError(Localizations.I18n("Incompatible expression types: {0}, {1}.", lhsType, rhsType), range);
            return false;
        }

        public static DataType GetLargestNumericType(IEnumerable<DataType> dataTypes)
        {
            var types = dataTypes.ToSet();
            // An empty input passes this check and falls through to Integer.
            Validate.Argument(types.All(t => t.IsNumeric), "numeric types only");

            // Decimal beats Float, which beats Integer; for example {Integer, Float} gives Float.
            if (types.Contains(DataType.Decimal))
            {
                return DataType.Decimal;
            }

            if (types.Contains(DataType.Float))
            {
                return DataType.Float;
            }

            return DataType.Integer;
        }
    }
}
