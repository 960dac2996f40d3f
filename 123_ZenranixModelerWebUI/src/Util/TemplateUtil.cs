/*
 * Splits format-style templates into literal text and numbered {n} placeholders, then builds a
 * microflow expression that concatenates quoted literals with the given parameter expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class TemplateUtil
    {
        /// <summary>
        /// Matches {n} only when no brace comes directly before it. Group 1 takes leading "{{"
        /// pairs, which are escaped braces, so "{{{0}" gives text "{" then parameter 0, while
        /// "{{0}" stays text.
        /// </summary>
        private static readonly Regex PARAMETER_REGEX = new Regex(@"(?<!{)((?:{{)*){(\d+)}", RegexOptions.Compiled);

        public static IEnumerable<object> ParseElements(string templateText, Func<string, string> textHandler = null, Func<int, object> parameterHandler = null)
        {
            if (textHandler == null)
            {
                textHandler = t => t;
            }
            if (parameterHandler == null)
            {
                parameterHandler = i => i;
            }
            var parts = new List<object>();

            int last = 0;
            var allMatches = PARAMETER_REGEX.Matches(templateText);
            foreach (Match match in allMatches)
            {
                string quotedText = match.Groups[1].Value;
                // The escaped pairs captured just before the placeholder belong to the literal
                // text, not to the parameter.
                string text = templateText.Substring(last, match.Index - last) + quotedText;
                if (text.Length > 0)
                {
                    parts.Add(textHandler(text.Replace("{{", "{")));
                }
                var variableIndex = int.Parse(match.Groups[2].Value);
                parts.Add(parameterHandler(variableIndex));
                last = match.Index + match.Length;
            }
            if (last < templateText.Length)
            {
                parts.Add(textHandler(templateText.Substring(last).Replace("{{", "{")));
            }
            return parts;
        }

        public static MicroflowExpression CreateMicroflowExpression(string template, MicroflowExpression[] parameters,
            IMicroflowExpressionContext context)
        {
            // Literals become single-quoted with inner quotes doubled, and parameters are 1-based,
            // so "Hi {1}" gives ('Hi ') + (parameters[0]) after the join below.
            var excludeBrakets = ParseElements(template, t => "'" + t.Replace("'", "''") + "'", i => parameters[i - 1]).Select(part => "(" + part + ")");
            // An empty template produces no parts, so the joined string is empty and "empty" is
            // used in its place.
            var messageValue = MicroflowExpression.FromString(StringExtensions.DefaultIfEmpty(string.Join(" + ", excludeBrakets), "empty"));
            messageValue.PostProcess(context);
            return messageValue;
        }
    }
}
