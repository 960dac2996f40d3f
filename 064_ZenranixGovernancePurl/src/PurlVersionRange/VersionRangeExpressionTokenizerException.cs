/*
 * Thrown by the tokenizer when text remains that no converter consumes; it keeps the tokens
 * produced so far and that unconsumed text.
 */
using System;
using System.Collections.Generic;
using Zenranix.Governance.Purl.PurlVersionRange.Tokens;

namespace Zenranix.Governance.Purl.PurlVersionRange
{
	public class VersionRangeExpressionTokenizerException : Exception
	{
		public VersionRangeExpressionTokenizerException(List<IToken> parsedTokens, string remainingExpression) : base("Failed to tokenize expression")
		{
			ParsedTokens = parsedTokens;
			RemainingExpression = remainingExpression;
		}

		public List<IToken> ParsedTokens { get; }
		public string RemainingExpression { get; }
	}
}
