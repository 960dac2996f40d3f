/*
 * Turns a segment that parses as a long into a numerical element.
 */
using Zenranix.Common.Versioning.Elements;
namespace Zenranix.Common.Versioning.Parsing;

public class NumericalElementParser : IParser
{
    public bool TryParse(string stringElement, out VersionElement? versionElement)
    {
        // Values that overflow a long fail here and fall through to the next parser.
        if (!long.TryParse(stringElement, out var i))
        {
            versionElement = null;
            return false;
        }
        versionElement = new NumericalValueElement(i);
        return true;
    }
}
