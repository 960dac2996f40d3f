/*
 * Splits template text into literal parts and 1-based parameter numbers. It builds one microflow
 * string expression from them, with literals quoted and parameters taken from the given
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows
{
	public static class TemplateUtil
	{
		/// <summary>
		/// Group 1 holds the even run of "{{" before the placeholder and group 2 its digits; unlike
		/// the tokenizer's pattern, "{0}" also matches here.
		/// </summary>
		private static readonly Regex PARAMETER_REGEX = new Regex("(?<!{)((?:{{)*){(\\d+)}", RegexOptions.Compiled);

		public static IEnumerable<object> ParseElements(string templateText, Func<string, string> textHandler = null, Func<int, object> parameterHandler = null)
		{
			if (textHandler == null)
				textHandler = (t => t);
			if (parameterHandler == null)
				parameterHandler = (i => i);
			List<object> parts = new List<object>();
			var current = 0;
			foreach (Match match in PARAMETER_REGEX.Matches(templateText))
			{
				string prefix = match.Groups[1].Value;
				// The escaping braces join the preceding text, and each "{{" becomes "{". In "Hi
				// {{{2}x" the match at 3 gives the text "Hi {", then parameter 2, then the tail
				// "x".
				string textPart = templateText.Substring(current, match.Index - current) + prefix;
				if (textPart.Length > 0)
					parts.Add(textHandler(textPart.Replace("{{", "{")));
				parts.Add(parameterHandler(int.Parse(match.Groups[2].Value)));
				current = match.Index + match.Length;
			}
			if (current < templateText.Length)
				parts.Add(textHandler(templateText.Substring(current).Replace("{{", "{")));
			return parts;
		}

		public static MicroflowExpression CreateMicroflowExpression(string template, MicroflowExpression[] parameters, IMicroflowExpressionContext context)
		{
			IEnumerable<string> parts = ParseElements(template,
				// Also escape single quotes
				(string t) => {
					return "'" + t.Replace("'", "''") + "'";
				}, (j) =>
			{
				// Placeholders are 1-based, so "{1}" maps to parameters[0].
				return parameters[j - 1];
			}).Select(part =>
			{
				return "(" + part + ")";
			}).ToList();
			// Each part is wrapped in parentheses and joined with " + ", so "A{1}" gives "('A') +
			// (" followed by the first parameter's string form and ")". A template with no parts
			// goes through DefaultIfEmpty with the empty string literal "''".
			var expressionStr = string.Join(" + ", parts).DefaultIfEmpty("''");
			MicroflowExpression result = MicroflowExpression.FromString(expressionStr);
			result.PostProcess(context);
			return result;
		}

		public static MicroflowExpression CreateMicroflowExpression(Template template, string text)
		{
			// Parameter expressions are taken in list order, so their positions line up with the
			// 1-based placeholders in text.
			var parameters = template.Parameters.Select(p => p.Expression).ToArray();
			IMicroflowExpressionContext context = template.GetMicroflowExpressionContext();
			return CreateMicroflowExpression(text, parameters, context);
		}
	}
}
