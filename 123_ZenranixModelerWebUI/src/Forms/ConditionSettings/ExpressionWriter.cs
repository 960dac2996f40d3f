/*
 * Serializes a microflow expression tree to JSON objects that each carry a "type" field, recursing
 * through Write for every sub-expression. Literals, variables, runtime tokens and enumeration
 * values become leaf objects, and function calls become objects with a parameter array.
 * If-expressions and the and/or functions become "conditional" objects. Only the node kinds tested
 * in Write are supported, and any other Expr throws ArgumentOutOfRangeException.
 */
namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	using System;

	using Zenranix.Modeler.Microflows.Expressions;
	using Zenranix.Modeler.Utility;

	using Newtonsoft.Json;

	public static partial class ExpressionWriter
	{
		public static void Write(JsonWriter writer, Expr expression)
		{
			if (expression is LiteralExpr literalExpr)
			{
				WriteLiteral(writer, literalExpr.Value);
			}
			else if (expression is FunctionCallExpr functionExpression)
			{
				WriteFunction(writer, functionExpression);
			}
			else if (expression is VariableExpr variableExpr)
			{
				WriteVariable(writer, variableExpr);
			}
			else if (expression is EnumerationValueExpr enumValueExpr)
			{
				WriteEnumerationValue(writer, enumValueExpr);
			}
			else if (expression is IfExpr ifExpr)
			{
				WriteConditional(
					writer,
					ifExpr.Condition,
					w => Write(w, ifExpr.ThenExpr),
					w => Write(w, ifExpr.ElseExpr));
			}
			else if (expression is RuntimeTokenExpr tokenExpr)
			{
				WriteToken(writer, tokenExpr);
			}
			else
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		private static void WriteFunction(JsonWriter writer, FunctionCallExpr expression)
		{
			// The and/or functions are rewritten as conditionals instead of being written as
			// function calls, and only their first two arguments are read. For example, and(a, b)
			// becomes {type: conditional, condition: a, then: b, else: literal false}, and or(a,
			// b) becomes condition a, then literal true, else b.
			switch (expression.FunctionName)
			{
				case "and":
					WriteConditional(
						writer,
						expression.Arguments[0],
						w => Write(w, expression.Arguments[1]),
						w => WriteLiteral(w, false));
					break;
				case "or":
					WriteConditional(
						writer,
						expression.Arguments[0],
						w => WriteLiteral(w, true),
						w => Write(w, expression.Arguments[1]));
					break;
				default:
					writer.WriteStartObject();
					JsonWriterUtil.WriteProperty(writer, "type", "function");
					JsonWriterUtil.WriteProperty(writer, "name", expression.FunctionName);
					JsonWriterUtil.WriteStartArrayProperty(writer, "parameters");
					// Arguments are written in list order, each through Write, so nested calls
					// recurse.
					expression.Arguments.ForEach(param => Write(writer, param));
					writer.WriteEndArray();
					writer.WriteEndObject();
					break;
			}
		}

		private static void WriteEnumerationValue(JsonWriter writer, EnumerationValueExpr expression)
		{
			writer.WriteStartObject();
			// An enumeration value is written as a plain literal holding the value's name, so in
			// the JSON it looks the same as a string literal.
			JsonWriterUtil.WriteProperty(writer, "type", "literal");
			JsonWriterUtil.WriteProperty(writer, "value", expression.EnumerationValueId.Name);
			writer.WriteEndObject();
		}

		private static void WriteConditional(JsonWriter writer, Expr condition, Action<JsonWriter> thenAction, Action<JsonWriter> elseAction)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "type", "conditional");
			// The properties are emitted in condition, then, else order, and each branch action
			// writes its value directly after its property name.
			writer.WritePropertyName("condition");
			Write(writer, condition);
			writer.WritePropertyName("then");
			thenAction(writer);
			writer.WritePropertyName("else");
			elseAction(writer);
			writer.WriteEndObject();
		}

		private static void WriteVariable(JsonWriter writer, VariableExpr expression)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "type", "variable");
			JsonWriterUtil.WriteProperty(writer, "variable", expression.VariableName);
			// The member path is written only when the variable is followed by one.
			if (expression.Member != null)
				JsonWriterUtil.WriteProperty(writer, "path", expression.Member.ToString());
			writer.WriteEndObject();
		}

		private static void WriteToken(JsonWriter writer, RuntimeTokenExpr expression)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "type", "token");
			// The first letter of the token name is lowercased, so a token Foo is written as foo.
			JsonWriterUtil.WriteProperty(writer, "name", StringUtil.LowerCaseFirst(expression.RuntimeToken));
			writer.WriteEndObject();
		}

		private static void WriteLiteral(JsonWriter writer, object literalValue)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "type", "literal");
			JsonWriterUtil.WriteProperty(writer, "value", literalValue);
			writer.WriteEndObject();
		}
	}
}
