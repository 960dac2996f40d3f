/*
 * Fallback that wraps any segment as text, empty ones included, so it always succeeds.
 */
using Zenranix.Common.Versioning.Elements;
namespace Zenranix.Common.Versioning.Parsing;

public class TextElementParser : IParser
{
    public bool TryParse(string stringElement, out VersionElement? versionElement)
    {
        versionElement = new TextValueElement(stringElement);
        return true;
    }
}
