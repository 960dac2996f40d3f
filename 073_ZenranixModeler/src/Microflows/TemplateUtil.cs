/*
 * Turns template text into parts, builds a string-concatenation microflow expression from a
 * template and its parameters, and validates placeholder syntax. A placeholder is '{', digits and
 * '}', and a doubled "{{" stands for one literal brace. ParseElements splits the text with a
 * regex. CreateMicroflowExpression feeds it handlers that quote text and substitute parameters.
 * CheckPlaceHolders scans character by character and reports the first syntax problem, or an index
 * beyond the parameter count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Microflows;

public static class TemplateUtil
{
    /// <summary>
    /// An even run of braces before the placeholder is captured in group 1 so that it stays text,
    /// and the number is captured in group 2; unlike the editor's parser, this also matches "{0}".
    /// </summary>
    private static readonly Regex PARAMETER_REGEX = new Regex("(?<!{)((?:{{)*){(\\d+)}", RegexOptions.Compiled);

    public static IEnumerable<object> ParseElements(string templateText, Func<string, string>? textHandler = null, Func<int, object>? parameterHandler = null)
    {
        textHandler ??= t => t;
        parameterHandler ??= i => i;

        var elements = new List<object>();
        int lastIndex = 0;

        var regexMatches = PARAMETER_REGEX.Matches(templateText);
        foreach (Match match in regexMatches)
        {
            var additionalCurlyBraces = match.Groups[1].Value;

            // The captured brace run is added to the text before the placeholder; for "a{{{1}b"
            // this text is "a{{", unescaped to "a{", followed by parameter 1 and then "b".
            var text = templateText.Substring(lastIndex, match.Index - lastIndex) + additionalCurlyBraces;
            if (text.Length > 0)
                elements.Add(textHandler(text.Replace("{{", "{")));
            elements.Add(parameterHandler(int.Parse(match.Groups[2].Value)));
            lastIndex = match.Index + match.Length;
        }
        if (lastIndex < templateText.Length)
            elements.Add(textHandler(templateText.Substring(lastIndex).Replace("{{", "{")));

        return elements;
    }

    public static MicroflowExpression? CreateMicroflowExpression(string template, MicroflowExpression[] parameters, IMicroflowExpressionContext context)
    {
        // Text becomes a quoted literal with its quotes doubled, and placeholder n becomes
        // parameters[n - 1]; "Hi {1}!" gives ('Hi ') + (first parameter) + ('!'), and empty text
        // gives ''.
        var parts = ParseElements(template,
            t => "'" + t.Replace("'", "''") + "'", // Surround text with quotes and escape existing quotes
            i => parameters[i - 1]) // Replace placeholder with Parameter expression
            .Select(part => "(" + part?.ToString() + ")");

        // Join text/expression parts with the string concatenation operator
        var str = StringUtil.DefaultIfEmpty(string.Join(" + ", parts), "''");
        var expr = MicroflowExpression.FromString(str);
        expr.PostProcess(context);
        return expr;
    }

    public static MicroflowExpression? CreateMicroflowExpression(Template template, string text)
    {
        // Parameter expressions are taken in list order, so placeholder n uses the nth parameter.
        var parameters = template.Parameters.Select(p => p.Expression).ToArray();
        var context = template.GetMicroflowExpressionContext();

        return CreateMicroflowExpression(text, parameters, context);
    }

    public static Option<ProblemDescription> CheckPlaceHolders(string text, int parameterCount, string languageSuffix)
    {
        // A '{' arms placeHolderStart, and a second '{' right after disarms it, so "{{" is treated
        // as an escaped brace.
        int maxIndex = 0;
        bool placeHolderStart = false;

        for (int i = 0; i < text.Length; i++)
        {
            if (!placeHolderStart)
            {
                if (text[i] == '{')
                {
                    placeHolderStart = true;
                }

                continue;
            }

            if (text[i] == '{')
            {
                placeHolderStart = false;
                continue;
            }

            // Any other character after '{' must begin a run of digits; the scan stops at the
            // first non-digit, and the errors below are checked in this order.
            var indexString = new StringBuilder();
            for (; i < text.Length; i++)
            {
                if (!char.IsDigit(text[i]))
                    break;
                indexString.Append(text[i]);
            }
            if (indexString.Length == 0)
                return ProblemDescriptions.CE0712__BRACE_SHOULD_BE_FOLLOWED_BY_NUMBER_OF_DIGITS_OR_ANOTHER_BRACE(languageSuffix);

            if (i == text.Length)
                return ProblemDescriptions.CE0713__MISSING_CLOSE_BRACE_AT_END_OF_STRING(languageSuffix);

            if (text[i] != '}')
                return ProblemDescriptions.CE0714__PLACEHOLDER_SHOULD_END_IN_CLOSING_BRACE(languageSuffix);

            // Digits too long for an int are reported as an index that is too big rather than
            // thrown.
            if (!int.TryParse(indexString.ToString(), out var i1))
                return ProblemDescriptions.CE0717__PLACEHOLDER_INDEX_TOO_BIG(indexString.ToString(), languageSuffix);

            if (i1 == 0)
                return ProblemDescriptions.CE0716__PLACE_HOLDER_INDICES_START_AT_ONE_(languageSuffix);

            maxIndex = Math.Max(maxIndex, i1);
            // The outer loop's increment then steps past the closing brace.
            placeHolderStart = false;
        }

        // For "{1} {3}" with two parameters, maxIndex is 3, giving the greater-than error with "3"
        // and "2".
        if (parameterCount < maxIndex)
            return ProblemDescriptions.CE0720__PLACEHOLDER_INDEX_GREATER_THAN(maxIndex.ToString(), parameterCount.ToString(), languageSuffix);

        return Option.None;
    }
}
