/*
 * Reads a segment shaped left+right and parses each side through Parser into one element, so
 * "3+beta" gives numeric 3 and text beta.
 */
using Zenranix.Common.Versioning.Elements;
namespace Zenranix.Common.Versioning.Parsing;

public class PostfixedElementParser : IParser
{
    public bool TryParse(string stringElement, out VersionElement? versionElement)
    {
        versionElement = null;

        var postfixSplit = stringElement.Split('+');

        // A segment with no plus sign or with several, such as "a+b+c", is rejected here.
        if (postfixSplit.Length != 2)
        {
            return false;
        }

        if(!Parser.TryParse(postfixSplit[0], out var preValues) || preValues?.Count > 1)
        {
            return false;
        }

        if(!Parser.TryParse(postfixSplit[1], out var postValues) || postValues?.Count > 1)
        {
            return false;
        }

        versionElement = new PostFixedVersionElement(preValues![0], postValues![0], stringElement);
        return true;
    }
}
