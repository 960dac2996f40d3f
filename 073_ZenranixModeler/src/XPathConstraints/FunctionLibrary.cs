/*
 * Builds the table of functions and operators that XPath constraint expressions may call, each
 * with the argument and result type combinations it accepts. The constructor first assembles the
 * built-ins that are always present: boolean constants, not, string length, date-time parts,
 * string tests, logical, equality, comparison and aggregation functions. It then adds either the
 * full arithmetic operators or only unary minus, depending on a flag, and registers every
 * definition through the inherited AddFunction. The private static helpers return the signature
 * tables those definitions use. Some definitions also carry an error message provider or an extra
 * argument check, such as the one that rejects association-only paths in logical expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class FunctionLibrary : CommonFunctionLibrary<Expr>
	{
		/// <summary>
		/// With includeMathFunctions false, "-" is still registered but only with its one-argument
		/// signatures, so -x on an Integer, Float or Decimal still type-checks while binary +, -,
		/// *, div and mod are unavailable.
		/// </summary>
		public FunctionLibrary(bool includeMathFunctions = true)
		{
			// resultList holds the definitions registered whatever the flag is, and signatures
			// receives the arithmetic operators chosen below. In resultList, not has no error
			// message provider but shares the logical argument check. count is the only
			// aggregation over all types and the only one passing true, and it returns Integer.
			// avg always yields Decimal, while min, max and sum return their first argument's
			// type.
			List<IFunctionDefinition<Expr>> signatures,
				resultList =
					new List<IFunctionDefinition<Expr>>
						{
							CreateSimpleFunction("true", new DataTypeKind[0], DataTypeKind.Boolean),
							CreateSimpleFunction("false", new DataTypeKind[0], DataTypeKind.Boolean),
							CreateSimpleFunction("not", GetNotSignatures(), null, ValidateLogicalFunction),
							CreateSimpleFunction("length", new[] {DataTypeKind.String}, DataTypeKind.Integer),
							CreateSimpleFunction("string-length", new[] {DataTypeKind.String}, DataTypeKind.Integer),
							CreateDateTimeFunction("year-from-dateTime"),
							CreateDateTimeFunction("month-from-dateTime"),
							CreateDateTimeFunction("day-from-dateTime"),
							CreateDateTimeFunction("hours-from-dateTime"),
							CreateDateTimeFunction("minutes-from-dateTime"),
							CreateDateTimeFunction("seconds-from-dateTime"),
							CreateDateTimeFunction("quarter-from-dateTime"),
							CreateDateTimeFunction("day-of-year-from-dateTime"),
							CreateDateTimeFunction("week-from-dateTime"),
							CreateDateTimeFunction("weekday-from-dateTime"),
							new StringFunction("contains"),
							new StringFunction("starts-with"),
							new StringFunction("ends-with"),
							new ReversedFunction("reversed"),
							CreateLogicalFunction("and"),
							CreateLogicalFunction("or"),
							new EqualityFunction("="),
							new EqualityFunction("!="),
							CreateComparisonFunction(">"),
							CreateComparisonFunction("<"),
							CreateComparisonFunction(">="),
							CreateComparisonFunction("<="),
							new AggregationFunction("count", SupportedAggregationDataTypes.All, AggregationFunctionReturnType.Integer, true),
							new AggregationFunction("min", SupportedAggregationDataTypes.Orderable, AggregationFunctionReturnType.FirstArgumentType, false),
							new AggregationFunction("max", SupportedAggregationDataTypes.Orderable, AggregationFunctionReturnType.FirstArgumentType, false),
							new AggregationFunction("sum", SupportedAggregationDataTypes.Numeric, AggregationFunctionReturnType.FirstArgumentType, false),
							new AggregationFunction("avg", SupportedAggregationDataTypes.Numeric, AggregationFunctionReturnType.Decimal, false)
						};
			if (includeMathFunctions)
			{
				// "-" gets both binary and unary signatures, and "+" also accepts string
				// concatenation, so a String plus an Integer gives String while an Integer plus a
				// Decimal follows the numeric table and gives Decimal.
				signatures = new List<IFunctionDefinition<Expr>>
				{
					CreateMathFunction("-", GetMathFunctionSignatures().Concat(GetUnaryFunctionSignatures())),
					CreateMathFunction("+", GetMathFunctionSignatures().Concat(GetStringConcatSignatures())),
					CreateMathFunction("*", GetMathFunctionSignatures()),
					CreateMathFunction("div", GetMathFunctionSignatures()),
					CreateMathFunction("mod", GetMathFunctionSignatures()),
				};
			}
			else
			{
				signatures = new List<IFunctionDefinition<Expr>>()
				{
					CreateMathFunction("-", GetUnaryFunctionSignatures())
				};
			}
			// Always-present definitions are added first, then the arithmetic ones, each in list
			// order.
			foreach (IFunctionDefinition<Expr> function in resultList.Concat(signatures))
			{
				AddFunction(function);
			}
		}

		/// <summary>
		/// Every date-time part function takes a DateTime and optionally a String as the second
		/// argument, and returns an Integer in both forms.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateDateTimeFunction(string name)
		{
			return CreateSimpleFunction(name, new[]
			{
				new FunctionSignature(new[] {DataTypeKind.DateTime}, DataTypeKind.Integer),
				new FunctionSignature(new[] {DataTypeKind.DateTime, DataTypeKind.String}, DataTypeKind.Integer)
			});
		}

		/// <summary>
		/// Numbers compare across Integer, Float and Decimal in all nine pairings. String compares
		/// only with String, and DateTime with DateTime or String. Mismatches are reported through
		/// the comparison message provider.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateComparisonFunction(string name)
		{
			return CreateSimpleFunction(name, new[]
				{
					new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Integer}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Float}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Decimal}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Integer}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Float}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Decimal}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Integer}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Float}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Decimal}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.String, DataTypeKind.String}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.DateTime, DataTypeKind.DateTime}, DataTypeKind.Boolean),
					new FunctionSignature(new[] {DataTypeKind.DateTime, DataTypeKind.String}, DataTypeKind.Boolean)
				}, new ComparisonErrorMessageProvider<Expr>());
		}

		private static IFunctionDefinition<Expr> CreateMathFunction(string name, IEnumerable<FunctionSignature> functionSignatures)
		{
			return CreateSimpleFunction(name, functionSignatures, new MathErrorMessageProvider<Expr>());
		}

		private static IEnumerable<FunctionSignature> GetUnaryFunctionSignatures()
		{
			return new[]
			{
				new FunctionSignature(new[] {DataTypeKind.Integer}, DataTypeKind.Integer),
				new FunctionSignature(new[] {DataTypeKind.Float}, DataTypeKind.Float),
				new FunctionSignature(new[] {DataTypeKind.Decimal}, DataTypeKind.Decimal)
			};
		}

		/// <summary>
		/// The result widens with the operands: any Decimal operand gives Decimal, otherwise any
		/// Float gives Float, and two Integers stay Integer; for example, Float div Decimal yields
		/// Decimal and Integer * Float yields Float.
		/// </summary>
		private static IEnumerable<FunctionSignature> GetMathFunctionSignatures()
		{
			return new[]
			{
				new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Integer}, DataTypeKind.Integer),
				new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Float}, DataTypeKind.Float),
				new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.Decimal}, DataTypeKind.Decimal),
				new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Integer}, DataTypeKind.Float),
				new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Float}, DataTypeKind.Float),
				new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.Decimal}, DataTypeKind.Decimal),
				new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Integer}, DataTypeKind.Decimal),
				new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Float}, DataTypeKind.Decimal),
				new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.Decimal}, DataTypeKind.Decimal)
			};
		}

		/// <summary>
		/// Concatenation needs at least one String operand; the other may be String, Integer, Float
		/// or Decimal on either side, and the result is always String.
		/// </summary>
		private static IEnumerable<FunctionSignature> GetStringConcatSignatures()
		{
			return new[]
			{
				new FunctionSignature(new[] {DataTypeKind.String, DataTypeKind.String}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.Integer, DataTypeKind.String}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.Float, DataTypeKind.String}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.Decimal, DataTypeKind.String}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.String, DataTypeKind.Integer}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.String, DataTypeKind.Float}, DataTypeKind.String),
				new FunctionSignature(new[] {DataTypeKind.String, DataTypeKind.Decimal}, DataTypeKind.String)
			};
		}

		/// <summary>
		/// Each operand may be Boolean or Object in any mix, which allows existence-style
		/// arguments; those are additionally screened by ValidateLogicalFunction.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateLogicalFunction(string name)
		{
			FunctionSignature[] signatures = new[]
			{
				new FunctionSignature(new[] {DataTypeKind.Boolean, DataTypeKind.Boolean}, DataTypeKind.Boolean),
				new FunctionSignature(new[] {DataTypeKind.Object, DataTypeKind.Boolean}, DataTypeKind.Boolean),
				new FunctionSignature(new[] {DataTypeKind.Boolean, DataTypeKind.Object}, DataTypeKind.Boolean),
				new FunctionSignature(new[] {DataTypeKind.Object, DataTypeKind.Object}, DataTypeKind.Boolean)
			};
			return CreateSimpleFunction(name, signatures, new LogicalErrorMessageProvider<Expr>(), ValidateLogicalFunction);
		}

		/// <summary>
		/// not takes exactly one argument, either Boolean or Object.
		/// </summary>
		private static IEnumerable<FunctionSignature> GetNotSignatures()
		{
			return new[]
			{
				new FunctionSignature(new[] {DataTypeKind.Boolean}, DataTypeKind.Boolean),
				new FunctionSignature(new[] {DataTypeKind.Object}, DataTypeKind.Boolean)
			};
		}

		/// <summary>
		/// Flags each argument that is a location path whose last step is an association step. It
		/// keeps going after the first hit, so every offending argument gets its own error at its
		/// own range, and it returns false if any were found.
		/// </summary>
		private static bool ValidateLogicalFunction(IList<Expr> arguments, ErrorCollection errors, TextRange range)
		{
			bool isValid = true;
			arguments.ForEach(delegate(Expr arg)
			{
				var locationPath = arg as LocationPath;
				if (locationPath != null && locationPath.Path.LastStep is AssociationStep)
				{
					isValid = false;
					errors.LegacyAddError("Exists expression must specify an entity.", arg.Range);
				}
			});
			return isValid;
		}
	}
}
