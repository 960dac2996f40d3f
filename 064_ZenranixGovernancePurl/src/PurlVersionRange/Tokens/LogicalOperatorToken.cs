/*
 * Token for a logical operator that joins a lower and an upper bound; And is the only kind
 * defined.
 */
namespace Zenranix.Governance.Purl.PurlVersionRange.Tokens;

public class LogicalOperatorToken : IToken
{
    public LogicalOperatorType Type { get; }

    public LogicalOperatorToken(LogicalOperatorType type)
    {
        Type = type;
    }
}

public enum LogicalOperatorType
{
    And
}
