/*
 * Base expression context for client-side expressions. It keeps only whitelisted functions from
 * the function library, adds its own isSynced, parseDecimal and formatDecimal, allows references
 * but not constants, and accepts only results that can be used as Boolean. Variables starts out
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	internal abstract class ClientExpressionContext : IMicroflowExpressionContext
	{
		private readonly IProject project;

		/// <summary>
		/// Only library functions whose keys are in this set are available to client expressions.
		/// </summary>
		private static readonly ISet<string> functionWhiteList = new HashSet<string>
		{
			"and",
			"or",
			"not",
			"=",
			"!=",
			">",
			">=",
			"<",
			"<=",
			"+",
			"-",
			"*",
			"div",
			"mod",
			":",
			"max",
			"min",
			"round",
			"random",
			"floor",
			"ceil",
			"pow",
			"abs",
			"parseInteger",

			"toUpperCase",
			"toLowerCase",
			"trim",
			"substring",
			"contains",
			"startsWith",
			"endsWith",
			"find",
			"findLast",
			"length",
			"isMatch",
			"urlEncode",
			"urlDecode",
			"replaceFirst",
			"replaceAll",

			"isNew"
		};

		protected ClientExpressionContext(IProject project)
		{
			this.project = project;
			// Whitelisted names that the library does not define are simply left out. None of the
			// three functions added below is in the whitelist, so none of these Add calls can hit
			// a duplicate key.
			this.Functions = new FunctionLibrary().GetFunctions().Where(f => functionWhiteList.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value);
			this.Functions.Add("isSynced", new IsSyncedFunction());
			// parseDecimal takes a string alone, or a string followed by a Boolean or a Decimal,
			// and returns Decimal.
			this.Functions.Add("parseDecimal", new SimpleFunction<Expr>("parseDecimal", new[]
			{
				new FunctionSignature(new DataTypeKind[]
				{
					DataTypeKind.String
				}, DataTypeKind.Decimal),
				new FunctionSignature(new DataTypeKind[]
				{
					DataTypeKind.String,
					DataTypeKind.Boolean
				}, DataTypeKind.Decimal),
				new FunctionSignature(new DataTypeKind[]
				{
					DataTypeKind.String,
					DataTypeKind.Decimal
				}, DataTypeKind.Decimal)
			}, null));
			// formatDecimal accepts only a single Decimal and returns a string.
			this.Functions.Add("formatDecimal", new SimpleFunction<Expr>("formatDecimal", new[]
			{
				new FunctionSignature(new DataTypeKind[]
				{
					DataTypeKind.Decimal
				}, DataTypeKind.String)
			}, null));
			this.Variables = new Dictionary<string, Variable>();
		}

		public bool AllowReferences
		{
			get
			{
				return true;
			}
		}

		public bool AllowConstants
		{
			get
			{
				return false;
			}
		}

		public IProject GetProject()
		{
			return this.project;
		}

		public IDictionary<string, IFunctionDefinition<Expr>> Functions { get; }

		public IDictionary<string, Variable> Variables { get; }

		public Result CheckType(DataType actualType)
		{
			// A type passes if it can be used as Boolean in this project. If not, the check
			// reports this message.
			return Result.Conditional(actualType.CanBeUsedAs(this.project, DataType.Boolean), "The conditional formatting expression should be of type Boolean.");
		}

		public int Depth { get; set; }

		private class IsSyncedFunction : FunctionDefinitionBase<Expr>
		{
			public IsSyncedFunction() : base("isSynced")
			{ }

			public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
			{
				var variableExpr = arguments.FirstOrDefault() as VariableExpr;
				// Exactly one argument is allowed, and it must be a bare variable with no member
				// access and of object type. Any other argument list records the error and yields
				// Unknown.
				if (arguments.Count == 1 && variableExpr != null && variableExpr.Member == null)
				{
					if (argumentTypes[0].IsObject)
					{
						return DataType.Boolean;
					}
				}
				errors.LegacyAddError("The argument of function 'isSynced' must be an object variable reference without a member.", range);
				return DataType.Unknown;
			}
		}
	}
}
