/*
 * Token holding the raw text of an all-versions marker, kept exactly as given.
 */
namespace Zenranix.Governance.Purl.PurlVersionRange.Tokens;

public class AllVersionsToken : IToken
{
    public string Text { get; }
    
    public AllVersionsToken(string text)
    {
        Text = text;
    }
}
