using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Common.Expressions
{
	/// <summary>
	/// Writes a client expression of a page together with its parameters: the expression itself
	/// ("expr", as the ExpressionWriter writes it) and, for each page variable it names, the widget
	/// and source the client reads that variable from ("args", keyed by the variable's name).
	/// The variables are found through the expression's PageExpressionContext; an expression with
	/// another context, or none, is written with no arguments.
	/// </summary>
	public static class ParameterisedExpressionWriter
	{
		private static readonly ExpressionWriter expressionWriter = new ExpressionWriter();

		public static void Write(MicroflowExpression expression, JsonWriter writer, IExportContext context)
		{
			Write(new[] { expression }, writer, context);
		}

		/// <summary>
		/// Several expressions are one condition that holds when all of them hold: they are written
		/// as one expression joined by "and", with the arguments of all of them.
		/// </summary>
		public static void Write(IEnumerable<MicroflowExpression> expressions, JsonWriter writer, IExportContext context)
		{
			var all = expressions.Where(e => e != null).ToArray();

			writer.WriteStartObject();
			writer.WritePropertyName("expr");
			WriteConjunction(all, 0, writer);
			writer.WriteStartObjectProperty("args");
			var written = new HashSet<string>();
			foreach (var expression in all)
			{
				if (!(expression.Context is PageExpressionContext pageContext))
				{
					continue;
				}
				foreach (var name in expression.GetReferredVariables())
				{
					var variable = pageContext.FindVariable(name);
					if (!variable.HasValue || !written.Add(name))
					{
						continue;
					}
					writer.WriteStartObjectProperty(name);
					writer.WriteProperty("widget", variable.Value.GetExportId(context));
					writer.WriteProperty("source", variable.Value.GetExportSource());
					writer.WriteEndObject();
				}
			}
			writer.WriteEndObject();
			writer.WriteEndObject();
		}

		private static void WriteConjunction(MicroflowExpression[] expressions, int index, JsonWriter writer)
		{
			if (expressions.Length == 0)
			{
				// No condition at all holds always.
				writer.WriteStartObject();
				writer.WriteProperty("type", "literal");
				writer.WriteProperty("value", true);
				writer.WriteEndObject();
				return;
			}
			if (index == expressions.Length - 1)
			{
				expressionWriter.Write(expressions[index], writer);
				return;
			}
			expressionWriter.WriteAnd(
				w => expressionWriter.Write(expressions[index], w),
				w => WriteConjunction(expressions, index + 1, w),
				writer);
		}
	}
}
