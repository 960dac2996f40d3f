/*
 * Registers the functions and operators accepted in XPath constraints, each with the argument
 * types it takes and the type it returns. The constructor collects every definition into a local
 * list and then hands each one to the base library's AddFunction. Most entries use the
 * simple-function helper with one signature. String matching, 'reversed' and equality come from
 * dedicated classes, the logical operators from a base helper, and the ordering comparisons from a
 * definition with several signatures.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
	/// <summary>
	/// Represents a library of XPath functions.
	/// </summary>
	internal class FunctionLibrary : CommonFunctionLibrary<Expr>
	{
		/// <summary>
		/// Initializes a new instance of <see cref="FunctionLibrary"/>.
		/// </summary>
		public FunctionLibrary()
		{
			var functions = new List<IFunctionDefinition<Expr>>();
			// An empty parameter array means true() and false() take no arguments.
			functions.Add(CreateSimpleFunction("true", new DataTypeKind[]{}, DataTypeKind.Boolean));
			functions.Add(CreateSimpleFunction("false", new DataTypeKind[]{}, DataTypeKind.Boolean));
			functions.Add(CreateSimpleFunction("not", new[] {DataTypeKind.Boolean}, DataTypeKind.Boolean));
			// 'length' and 'string-length' are registered with the same String-to-Integer
			// signature.
			functions.Add(CreateSimpleFunction("length", new[] {DataTypeKind.String}, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("string-length", new[] {DataTypeKind.String}, DataTypeKind.Integer));
			// Each date-part function takes one DateTime and yields an Integer.
			functions.Add(CreateSimpleFunction("year-from-dateTime", new[] {DataTypeKind.DateTime}, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("month-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("day-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));

			functions.Add(CreateSimpleFunction("hours-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("minutes-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("seconds-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));

			functions.Add(CreateSimpleFunction("quarter-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("day-of-year-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("week-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));
			functions.Add(CreateSimpleFunction("weekday-from-dateTime", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer));

			// StringFunction checks these: the first argument must be a path and the second a
			// string literal or variable.
			functions.Add(new StringFunction("contains"));
			functions.Add(new StringFunction("starts-with"));
			functions.Add(new StringFunction("ends-with"));
			// 'reversed' is registered so it resolves by name, but its own Check always reports
			// that it belongs in an association-step predicate.
			functions.Add(new ReversedFunction("reversed"));

			functions.Add(CreateLogicalFunction("and"));
			functions.Add(CreateLogicalFunction("or"));

			// = and != use EqualityFunction, not the comparison signatures below.
			functions.Add(new EqualityFunction("="));
			functions.Add(new EqualityFunction("!="));
			
			functions.Add(CreateComparisonFunction(">"));
			functions.Add(CreateComparisonFunction("<"));
			functions.Add(CreateComparisonFunction(">="));
			functions.Add(CreateComparisonFunction("<="));

			foreach (var function in functions)
			{
				this.AddFunction(function);
			}
		}

		/// <summary>
		/// Builds one definition with twelve Boolean-returning signatures: all nine pairings of
		/// Integer, Float and Decimal, plus String with String, and DateTime with DateTime or
		/// String. E.g. 5 &gt; 2.5 is typed Integer and Decimal by LiteralExpr, so it matches;
		/// Integer against String matches none and is worded by ComparisonErrorMessageProvider.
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

				new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.String }, DataTypeKind.Boolean),
			}, new ComparisonErrorMessageProvider<Expr>());
		}
	}
}
