/*
 * Token for a comparison operator in front of a version; the parser reads its Type to pick the
 * direction and inclusiveness of a bound.
 */
namespace Zenranix.Governance.Purl.PurlVersionRange.Tokens;

public class OperatorToken : IToken
{
    public OperatorType Type { get; }

    public OperatorToken(OperatorType type)
    {
        Type = type;
    }
}

public enum OperatorType
{
    GreaterThan,
    GreaterThanOrEqual,
    LessThan,
    LessThanOrEqual,
    Equal
}
