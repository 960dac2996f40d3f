namespace Zenranix.Governance.Purl.PurlVersionRange.Tokens;

/// <summary>
/// One token of a version range expression, as the tokenizer produces it and the parser consumes it.
/// </summary>
public interface IToken
{
}
