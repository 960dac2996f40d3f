/*
 * Turns a version range expression into a VersionRange by tokenizing it and then consuming tokens
 * from the front in a fixed order: an optional all-versions marker, an optional start operator, a
 * start version, an optional And, an end operator and an end version. Each TryConsumeToken call
 * takes the head token only if it has the requested type, so the order of these calls defines
 * which expressions are accepted. Malformed structure raises VersionRangeParseException, and
 * TryParse turns any exception from Parse into false with a null range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Governance.Purl.PurlVersionRange.Tokens;

namespace Zenranix.Governance.Purl.PurlVersionRange;

public class VersionRangeParser
{
    /// <summary>
    /// Catches every exception, including version parse failures, so callers get only a bool and no
    /// error detail.
    /// </summary>
    public bool TryParse(string value, out VersionRange versionRange)
    {
        try
        {
            versionRange = Parse(value);
            return true;
        } catch (Exception e)
        {
            versionRange = null;
            return false;
        }
    }


    public VersionRange Parse(string value)
    {
        var tokenizer = new VersionRangeExpressionTokenizer();

        // The token list is built once so the counts below and the consumption later work on the
        // same sequence.
        var remainingTokens = tokenizer.Tokenize(value).ToList();

        if (remainingTokens.Count == 0)
        {
            throw new VersionRangeParseException(value, remainingTokens, "No expression given");
        }

        var versionNumberTokenCount = remainingTokens.Count(t => t is VersionNumberToken);

        if (versionNumberTokenCount > 2)
        {
            throw new VersionRangeParseException(value, remainingTokens, "More than 2 version numbers in expression");
        }

        // An expression with no version gets past this check only when it is a single token or
        // starts with the all-versions marker; those cases are settled further down.
        if (versionNumberTokenCount < 1 &&
            remainingTokens.Count != 1 &&
            remainingTokens.First() is not AllVersionsToken)
        {
            throw new VersionRangeParseException(value, remainingTokens, "No versions specified in the expression");
        }

        // Tokens are consumed from a copy, so remainingTokens stays whole for the exception
        // reports.
        var workingTokens = new List<IToken>(remainingTokens);

        TryConsumeToken(workingTokens, out AllVersionsToken allVersionsToken);

        // A lone all-versions marker gives the full range, inclusive at both ends.
        if (workingTokens.Count == 0)
        {
            return new VersionRange(VersionRange.MinimalStart, true, VersionRange.MaximumEnd, true);
        }

        TryConsumeToken(workingTokens, out OperatorToken startOperatorToken);

        // A start version may be missing only after the all-versions marker, and then start falls
        // back to MinimalStart.
        if (!TryConsumeToken(workingTokens, out VersionNumberToken startVersionToken) && allVersionsToken == null)
        {
            throw new VersionRangeParseException(
                value, remainingTokens, "Expression did not start with a version", workingTokens);
        }

        var start = startVersionToken != null
            ? Zenranix.Common.Versioning.SemanticVersion.Parse(startVersionToken.Version)
            : VersionRange.MinimalStart;

        if (workingTokens.Count == 0)
        {
            // For a single bound, no operator or = gives an exact version, < or <= runs from
            // MinimalStart, and > or >= uses the two-argument constructor; for example >= 1.2.0
            // gives VersionRange(1.2.0, true).
            switch (startOperatorToken?.Type)
            {
                case null:
                case OperatorType.Equal:
                {
                    return new VersionRange(start, true, start, true);
                }
                case OperatorType.LessThan:
                case OperatorType.LessThanOrEqual:
                {
                    return new VersionRange(
                        VersionRange.MinimalStart,
                        true,
                        start,
                        startOperatorToken.Type == OperatorType.LessThanOrEqual);
                }
                default:
                {
                    return new VersionRange(start, startOperatorToken.Type == OperatorType.GreaterThanOrEqual);
                }
            }
        }

        // The And token is optional, so a start version followed directly by an operator and a
        // version is read the same way.
        TryConsumeToken(workingTokens, out LogicalOperatorToken logicalAndOperatorToken);

        TryConsumeToken(workingTokens, out OperatorToken endOperatorToken);

        if (!TryConsumeToken(workingTokens, out VersionNumberToken endVersionToken))
        {
            throw new VersionRangeParseException(
                value, remainingTokens, "No end version specified while expected", workingTokens);
        }

        var end = Zenranix.Common.Versioning.SemanticVersion.Parse(endVersionToken.Version);


        // Without an operator before the end version, there is no way to tell whether it is an
        // upper or a lower bound.
        if (endOperatorToken == null)
        {
            throw new VersionRangeParseException(
                value,
                remainingTokens,
                "Start, and end version, but no operator before the end-version, cannot determine range",
                workingTokens);
        }

        // With two versions, the start must be a lower bound.
        if (startOperatorToken?.Type is OperatorType.LessThan or OperatorType.LessThanOrEqual)
        {
            throw new VersionRangeParseException(
                value, remainingTokens, "Start operator range is expected to be =, >=, or >", workingTokens);
        }

        // Tokens left over, such as a third operator, make the whole expression invalid.
        if (workingTokens.Count != 0)
        {
            throw new VersionRangeParseException(
                value,
                remainingTokens,
                "Expression could not be parsed as version range, unexpected remaining tokens",
                workingTokens);
        }

        // Reached when the marker is followed directly by And, an operator and a version; for
        // example marker, And, >, 1.0 gives 1.0 exclusive up to MaximumEnd, inclusive.
        if (allVersionsToken != null && startVersionToken == null)
        {
            switch (endOperatorToken.Type)
            {
                case OperatorType.LessThan or OperatorType.LessThanOrEqual:
                {
                    return new VersionRange(
                        VersionRange.MinimalStart,
                        true,
                        end,
                        endOperatorToken.Type == OperatorType.LessThanOrEqual);
                }
                case OperatorType.GreaterThan or OperatorType.GreaterThanOrEqual:
                {
                    return new VersionRange(
                        end,
                        endOperatorToken.Type == OperatorType.GreaterThanOrEqual,
                        VersionRange.MaximumEnd,
                        true);
                }
                default:
                {
                    throw new VersionRangeParseException(
                        value, remainingTokens, "Operator = is not allowed for all versions", workingTokens);
                }
            }
        }


        // With a real start version, the end must be an upper bound; for example >= 1.0 And < 2.0
        // gives 1.0 inclusive to 2.0 exclusive.
        if (endOperatorToken.Type is OperatorType.GreaterThan or OperatorType.GreaterThanOrEqual or OperatorType.Equal)
        {
            throw new VersionRangeParseException(
                value, remainingTokens, "End operator range is expected to be <=, or <", workingTokens);
        }

        // A start with no operator, Equal or GreaterThanOrEqual counts as inclusive; a bare start
        // version therefore gives an inclusive lower bound, as in the single-version case.
        return new VersionRange(
            start,
            startOperatorToken?.Type is null or OperatorType.GreaterThanOrEqual or OperatorType.Equal,
            end,
            endOperatorToken.Type == OperatorType.LessThanOrEqual);
    }

    /// <summary>
    /// Looks only at the head token; on an empty list or a type mismatch it leaves the list
    /// unchanged and sets outToken to null, otherwise it removes that head and returns true.
    /// </summary>
    private static bool TryConsumeToken<TTokenType>(
        ICollection<IToken> remainingTokens,
        out TTokenType outToken)
        where TTokenType : class, IToken
    {
        var token = remainingTokens.FirstOrDefault();

        outToken = token as TTokenType;

        if (outToken == null)
        {
            return false;
        }

        remainingTokens.Remove(token);
        return true;
    }
}
