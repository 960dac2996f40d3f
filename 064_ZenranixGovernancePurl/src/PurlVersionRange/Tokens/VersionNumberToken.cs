/*
 * Token holding an unparsed version string, which the range parser turns into a semantic version.
 */
namespace Zenranix.Governance.Purl.PurlVersionRange.Tokens;

public class VersionNumberToken : IToken
{
    public string Version { get; }

    public VersionNumberToken(string version)
    {
        Version = version;
    }
}
