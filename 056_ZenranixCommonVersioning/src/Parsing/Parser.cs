/*
 * Splits a version string on dots and converts each segment with the first parser that accepts it,
 * returning the elements in segment order.
 */
using Zenranix.Common.Versioning.Elements;

namespace Zenranix.Common.Versioning.Parsing;

public class Parser
{
    /// <summary>
    /// The order matters: the text parser accepts anything, so it must stay last.
    /// </summary>
    private static readonly List<IParser> parsers = [new PostfixedElementParser(), new NumericalElementParser(), new TextElementParser()];

    public static bool TryParse(string versionString, out List<VersionElement>? versionElements)
    {
        versionElements = null;
        // Null, empty or whitespace input returns false, which also rejects an empty side in the
        // postfix parser.
        if(string.IsNullOrWhiteSpace( versionString))
        {
            return false;
        }

        var parsedVersionElements = new List<VersionElement>();

        // An empty segment, as in "1..2", becomes an empty text element.
        var splitStrings = versionString.Split('.');

        foreach (var stringElement in splitStrings)
        {
            if (!TryParseElement(stringElement, out var element))
            {
                return false;
            }
            if (element is null)
            {
                throw new Exception("Parse successful but element was null for string: " + stringElement);
            }
            parsedVersionElements.Add(element);
        }

        versionElements = parsedVersionElements;
        return true;
    }

    private static bool TryParseElement(string stringElement, out VersionElement? element)
    {
        element = null;
        foreach (var parser in parsers)
        {
            if (parser.TryParse(stringElement, out element))
            {
                return true;
            }
        }
        return false;
    }
}
