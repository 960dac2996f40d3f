/*
 * Builds the typed signature tables for the microflow expression operators and date helpers. Each
 * private static factory takes an operator or function name and passes a list of
 * argument-kind/return-kind signatures to CreateSimpleFunction; for equality it passes them to an
 * EqualityFunction instead. Each FunctionSignature pairs an ordered array of argument kinds with
 * one result kind, so position matters, and (Integer, Decimal) and (Decimal, Integer) are listed
 * separately. The factories share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    /// <summary>
    /// Specialises CommonFunctionLibrary to microflow Expr nodes, adding factories whose signature
    /// lists differ per operator name.
    /// </summary>
    public class FunctionLibrary : CommonFunctionLibrary<Expr>
    {
        /// <summary>
        /// Accepts exactly two Date arguments and yields a Decimal; no other argument count or
        /// kinds match, and null is passed where the other factories give an error message
        /// provider.
        /// </summary>
        private static IFunctionDefinition<Expr> CreateBetweenFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.Date, DataTypeKind.Date }, DataTypeKind.Decimal, null);
		}

		/// <summary>
		/// Takes a Date followed by an Integer and returns a Date; the reversed order (Integer,
		/// Date) does not match.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateAddOrSubtractTimeFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.Date, DataTypeKind.Integer }, DataTypeKind.Date, null);
		}

		/// <summary>
		/// A single Date in gives a Date out; a call with any other argument count or kind fails
		/// the signature match.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateTrimFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.Date }, DataTypeKind.Date, null);
		}

		/// <summary>
		/// Equality has 33 signatures, all returning Boolean. Empty matches any of the ten listed
		/// kinds in either order, and Integer and Decimal mix freely. Object matches AnyObject in
		/// either order, and every other pair must be the same kind. Boolean appears only as
		/// (Boolean, Boolean), and String, Date and Enumeration never pair with a different
		/// non-Empty kind, so (String, Integer) is rejected.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateEqualityFunction(string name)
		{
			return new EqualityFunction(
				name, 
				new[]
				{
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Decimal }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Integer }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Date }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.String }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Enumeration }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Object }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.List }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.AnyObject }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.AnyList }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Date, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Enumeration, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.List, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.AnyObject, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.AnyList, DataTypeKind.Empty }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Boolean, DataTypeKind.Boolean }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Date, DataTypeKind.Date }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.AnyObject }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.AnyObject, DataTypeKind.Object }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Enumeration, DataTypeKind.Enumeration }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.Object }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.List, DataTypeKind.List }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.AnyObject, DataTypeKind.AnyObject }, DataTypeKind.Boolean), 
					new FunctionSignature(new[] { DataTypeKind.AnyList, DataTypeKind.AnyList }, DataTypeKind.Boolean)
				}
			);
		}

		/// <summary>
		/// Every arithmetic operator gets four numeric pairings, and any pairing that includes a
		/// Decimal yields Decimal. For Integer with Integer the result depends on the name: ":" or
		/// "div" yields Decimal, so 7 div 2 is typed Decimal, while other names such as "*" keep
		/// Integer.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateMathematicalFunction(string name)
		{
			IEnumerable<FunctionSignature> signatures;
			List<FunctionSignature> list = new List<FunctionSignature>
			{
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, (name == ":" || name == "div") ? DataTypeKind.Decimal : DataTypeKind.Integer),
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Decimal),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Decimal),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Decimal)
			};
			// Minus also gets one-argument signatures, so it can type a unary negation, keeping
			// the operand's kind.
			if (name == "-")
			{
				list.AddRange(new FunctionSignature[]
				{
					new FunctionSignature(new[] { DataTypeKind.Integer }, DataTypeKind.Integer),
					new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Decimal)
				});
			}
			else if (name == "+")
			{
				// Only "+" accepts strings, for concatenation; any mix of a string and a number
				// yields a string.
				list.AddRange(new FunctionSignature[]
				{
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.String }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.String }, DataTypeKind.String)
				});
			}
			signatures = list;
			// MathematicalErrorMessageProvider supplies the message used when no signature matches
			// the argument kinds.
			return CreateSimpleFunction(name, signatures, new MathematicalErrorMessageProvider(), null);
		}

		/// <summary>
		/// Ordering comparisons accept numbers in any Integer/Decimal mix, two Strings, or two
		/// Dates, each yielding Boolean. Unlike equality there is no Empty, Boolean, Enumeration or
		/// object signature, so comparing against empty fails to match.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateComparisonFunction(string name)
		{
			return CreateSimpleFunction(name, new[]
			{
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean),
				new FunctionSignature(new[] { DataTypeKind.Date, DataTypeKind.Date }, DataTypeKind.Boolean)
			}, new ComparisonErrorMessageProvider<Expr>(), null);
		}
	}
}
