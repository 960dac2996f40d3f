/*
 * Shared type checks for expressions: whether an operand's kind is allowed, whether two types are
 * compatible in either direction, and which numeric type is widest. The first two record an error
 * in the collection and report failure rather than throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal static class TypeChecker
	{
		public static bool CheckOperandType(ErrorCollection errors, DataType operandType, TextRange range, IEnumerable<DataTypeKind> allowedKinds)
		{
			// Materialized because the kinds are enumerated twice: once to test and once to build
			// the message.
			allowedKinds = allowedKinds.ToList();
			if (!allowedKinds.Any(kind => DataType.GetCompatibleKinds(kind).Contains(operandType.Kind)))
			{
				var assignableTypes = allowedKinds.SelectMany(DataType.GetCompatibleKinds).ToSet();
				errors.LegacyAddError(
					$"Expression must be of type {string.Join(" or ", assignableTypes)}.", range);
				return false;
			}
			return true;
		}

		public static bool CheckCompatibleTypes(IHasContext context, DataType lhsType, DataType rhsType, ErrorCollection errors, TextRange range)
		{
			// Checked both ways, so the order of the two types does not matter.
			if (lhsType.CanBeUsedAs(context, rhsType) || rhsType.CanBeUsedAs(context, lhsType))
			{
				return true;
			}
			errors.LegacyAddError(
				$"Incompatible expression types: {lhsType}, {rhsType}.", range);
			return false;
		}

		public static DataType GetLargestNumericType(IEnumerable<DataType> dataTypes)
		{
			HashSet<DataType> distinctTypes = dataTypes.ToSet();
			// Throws on any non-numeric input; Decimal outranks Float, which outranks Integer.
			Validate.Argument(distinctTypes.All(t => t.IsNumeric), "numeric types only");
			if (distinctTypes.Contains(DataType.Decimal))
			{
				return DataType.Decimal;
			}
			if (distinctTypes.Contains(DataType.Float))
			{
				return DataType.Float;
			}
			return DataType.Integer;
		}
	}
}
