/*
 * Contract for turning one version segment into an element without throwing.
 */
using Zenranix.Common.Versioning.Elements;
namespace Zenranix.Common.Versioning.Parsing;

public interface IParser
{
    public bool TryParse(string stringElement, out VersionElement? versionElement);
}
