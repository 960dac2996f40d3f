/*
 * Finds numbered placeholders in text and reports each with its start position, so the tokenizer
 * can split the text around them.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Microflows;

public class ParameterPlaceholdersTemplateLanguageTokenParser : ITokenParser
{
    /// <summary>
    /// Only '{' followed by a digit 1-9, more digits and '}' is a placeholder, and it must be
    /// preceded by an even run of braces; in "{{{2}" the pair stays text and "{2}" is found at
    /// position 2, while "{{2}" and "{0}" match nothing.
    /// </summary>
    private static readonly Regex placeholderRegex = new Regex("(?<!{)((?:{{)*)(?<placeholder>{[1-9]\\d*})", RegexOptions.Compiled);

    public IEnumerable<ParseResult> Parse(string text)
    {
        var matches = placeholderRegex.Matches(text);
        foreach (Match match in matches)
        {
            var placeholderGroup = match.Groups["placeholder"];
            yield return new ParseResult(placeholderGroup.Index, new Token(placeholderGroup.Value, TokenType.Placeholder));
        }
    }
}
