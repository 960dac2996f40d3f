/*
 * Serializes a microflow expression tree into one JSON value through a Newtonsoft JsonWriter.
 * Recursive local functions inside Write dispatch on the node type, and each node writes exactly
 * one JSON object. Those functions share the writer, the expression's context and the
 * variable-name mapper. The "and" and "or" calls are rewritten into conditional objects built by
 * WriteConditional. Numeric literals are written as strings so that their precision survives.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Common.Expressions
{
	[Service]
	public class ExpressionWriter : IExpressionWriter
	{
		/// <summary>
		/// The interface's form: variable names are written unchanged.
		/// </summary>
		void IExpressionWriter.Write(MicroflowExpression expression, JsonWriter writer) => Write(expression, writer, null);

		/// <summary>
		/// The optional translator is applied only to the "variable" property of variable nodes;
		/// the other node kinds ignore it.
		/// </summary>
		public void Write(MicroflowExpression expression, JsonWriter writer, Func<string, string> variableTranslator = null)
		{
			// A null expression or a missing tree still yields one value, an empty object, so the
			// surrounding JSON stays well formed.
			if (expression?.Expr == null)
			{
				writer.WriteStartObject();
				writer.WriteEndObject();
				return;
			}

			var exprContext = expression.Context;
			// With no translator, the identity function is used, so names pass through unchanged.
			var variableMapper = variableTranslator ?? (name => name);

			// Recurses into child nodes in place, so nested expressions become nested JSON
			// objects; an unrecognized node type throws instead of being skipped.
			void WriteExpression(Expr expr)
			{
				switch (expr)
				{
					case LiteralExpr literalExpr:
						WriteLiteral(literalExpr.Value, writer);
						break;
					case FunctionCallExpr functionCallExpr:
						WriteFunctionCallExpr(functionCallExpr);
						break;
					case VariableExpr variableExpr:
						WriteVariableExpr(variableExpr);
						break;
					case EnumerationValueExpr enumerationValueExpr:
						WriteEnumerationValueExpr(enumerationValueExpr);
						break;
					case IfExpr ifExpr:
						// The three branches are written as values of the condition, then and else
						// properties, in that order.
						WriteConditional(
							w => WriteExpression(ifExpr.Condition),
							w => WriteExpression(ifExpr.ThenExpr),
							w => WriteExpression(ifExpr.ElseExpr),
							writer
						);
						break;
					case RuntimeTokenExpr runtimeTokenExpr:
						WriteRuntimeToken(runtimeTokenExpr);
						break;
					case ConstantExpr constant:
						WriteConstant(constant);
						break;
					default:
						throw new ArgumentOutOfRangeException("Unknown expression type: " + expr.GetType().FullName);
				}
			}

			void WriteFunctionCallExpr(FunctionCallExpr expr)
			{
				switch (expr.FunctionName)
				{
					// Only Arguments[0] and Arguments[1] are read. For example, "a and b" becomes
					// {type: conditional, condition: a, then: b, else: false literal}.
					case "and":
						this.WriteAnd(_ => WriteExpression(expr.Arguments[0]), _ => WriteExpression(expr.Arguments[1]), writer);
						break;
					case "or":
						WriteOr(_ => WriteExpression(expr.Arguments[0]), _ => WriteExpression(expr.Arguments[1]), writer);
						break;
					default:
						writer.WriteStartObject();
						writer.WriteProperty("type", "function");
						writer.WriteProperty("name", expr.FunctionName);
						writer.WriteStartArrayProperty("parameters");
						// getCaption needs the context and exactly one argument, since Single
						// throws otherwise. The argument is type-checked against a fresh error
						// collection whose errors are not read. The parameters array then holds
						// the argument, followed by a literal with the full name of its type's
						// enumeration.
						if (expr.FunctionName == "getCaption")
						{
							Validate.Argument(exprContext != null, "Expression has no context");
							var argument = expr.Arguments.Single();
							var type = argument.Check(exprContext, new Zenranix.Modeler.Utility.Expressions.ErrorCollection());
							WriteExpression(argument);
							WriteLiteral(type.EnumerationId.FullName, writer);
						}
						else
						{
							expr.Arguments.ForEach(WriteExpression);
						}
						writer.WriteEndArray();
						writer.WriteEndObject();
						break;
				}
			}

			void WriteVariableExpr(VariableExpr expr)
			{
				writer.WriteStartObject();
				writer.WriteProperty("type", "variable");
				writer.WriteProperty("variable", variableMapper(expr.VariableName));
				// The "path" property appears only when the variable node has a member.
				if (expr.Member != null)
				{
					writer.WriteProperty("path", expr.Member.ToString());
				}
				writer.WriteEndObject();
			}

			void WriteEnumerationValueExpr(EnumerationValueExpr expr)
			{
				Validate.Argument(exprContext != null, "Expression has no context");
				writer.WriteStartObject();
				writer.WriteProperty("type", "literal");
				// If the enumeration value cannot be resolved in the context, the value is written
				// as an empty string instead of failing.
				writer.WriteProperty("value", expr.EnumerationValueId.Resolve(exprContext)?.Name ?? "");
				writer.WriteEndObject();
			}
			void WriteRuntimeToken(RuntimeTokenExpr expr)
			{
				writer.WriteStartObject();
				writer.WriteProperty("type", "token");
				writer.WriteProperty("name", expr.RuntimeToken.LowerCaseFirst());
				writer.WriteEndObject();
			}

			void WriteConstant(ConstantExpr constant)
			{
				writer.WriteStartObject();
				writer.WriteProperty("type", "constant");
				writer.WriteProperty("name", constant.ConstantId.ToString());
				writer.WriteEndObject();
			}
			WriteExpression(expression.Expr);
		}

		/// <summary>
		/// Decimal, double and long values become "literalNumeric" objects holding their ToString
		/// text. Every other value, including booleans and strings, is written as a raw JSON value
		/// under "literal".
		/// </summary>
		private static void WriteLiteral(object literalValue, JsonWriter writer)
		{
			if (literalValue is decimal || literalValue is double || literalValue is long)
			{
				//Numeric literals are not always 64 bit doubles, they can be decimals as used for ID's.
				writer.WriteStartObject();
				writer.WriteProperty("type", "literalNumeric");
				writer.WriteProperty("value", literalValue.ToString());
				writer.WriteEndObject();
				return;
			}

			writer.WriteStartObject();
			writer.WriteProperty("type", "literal");
			writer.WriteProperty("value", literalValue);
			writer.WriteEndObject();
		}

		/// <summary>
		/// Each property name is written before its action runs, so each action must write exactly
		/// one JSON value or the object becomes malformed.
		/// </summary>
		private static void WriteConditional(Action<JsonWriter> conditionAction, Action<JsonWriter> thenAction, Action<JsonWriter> elseAction, JsonWriter writer)
		{
			writer.WriteStartObject();
			writer.WriteProperty("type", "conditional");
			writer.WritePropertyName("condition");
			conditionAction(writer);
			writer.WritePropertyName("then");
			thenAction(writer);
			writer.WritePropertyName("else");
			elseAction(writer);
			writer.WriteEndObject();
		}

		/// <summary>
		/// Encodes short-circuit "left and right" as "if left then right else false".
		/// </summary>
		public void WriteAnd(Action<JsonWriter> leftAction, Action<JsonWriter> rightAction, JsonWriter writer)
		{
			WriteConditional(leftAction, rightAction, w => WriteLiteral(false, w), writer);
		}

		/// <summary>
		/// Encodes "left or right" as "if left then true else right".
		/// </summary>
		private static void WriteOr(Action<JsonWriter> leftAction, Action<JsonWriter> rightAction, JsonWriter writer)
		{
			WriteConditional(leftAction, w => WriteLiteral(true, w), rightAction, writer);
		}
	}
}
