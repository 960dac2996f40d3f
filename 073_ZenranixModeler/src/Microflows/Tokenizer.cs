/*
 * Splits text into typed tokens by running parsers one after another. It starts with the whole
 * text as one unrecognized token, and each parser breaks up only the tokens still unrecognized,
 * leaving recognized ones as they are. Results are produced lazily, so parsing happens while the
 * tokens are enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows;

public class Tokenizer : ITokenizer
{
    public IEnumerable<Token> Tokenize(string text, params ITokenParser[] parsers)
    {
        // Null or empty text yields no tokens, rather than one empty unrecognized token.
        if (string.IsNullOrEmpty(text))
        {
            return Enumerable.Empty<Token>();
        }

        IEnumerable<Token> originalTokens = new[] { new Token(text, TokenType.Unrecognized) };

        return parsers.Aggregate(originalTokens, TokenizeUnrecognized);
    }

    private static IEnumerable<Token> TokenizeUnrecognized(IEnumerable<Token> processedTokens, ITokenParser tokenParser)
    {
        foreach (var originalToken in processedTokens)
        {
            if (originalToken.Type == TokenType.Unrecognized)
            {
                var tokenText = originalToken.Text;
                // Results are sorted by position so the gaps between them can be emitted in order
                // as unrecognized text; for "a{1}b" with a placeholder at 1, the output is "a",
                // "{1}", "b".
                var parseResults = tokenParser.Parse(tokenText).OrderBy(x => x.Position).ToList();
                var lastIndex = 0;
                foreach (var parseResult in parseResults)
                {
                    var recognizedToken = parseResult.Token;
                    if (lastIndex == parseResult.Position)
                    {
                        yield return recognizedToken;
                    }
                    else
                    {
                        yield return new Token(tokenText.Substring(lastIndex, parseResult.Position - lastIndex), TokenType.Unrecognized);
                        yield return recognizedToken;
                    }

                    lastIndex = parseResult.Position + recognizedToken.Text.Length;
                }

                // Text after the last recognized token, or all of the text when nothing matched,
                // stays unrecognized.
                if (originalToken.Text.Length != lastIndex)
                {
                    yield return new Token(tokenText.Substring(lastIndex), TokenType.Unrecognized);
                }
            }
            else
            {
                yield return originalToken;
            }
        }
    }
}
