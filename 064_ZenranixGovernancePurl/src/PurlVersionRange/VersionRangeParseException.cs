using System;
using System.Collections.Generic;
using Zenranix.Governance.Purl.PurlVersionRange.Tokens;

namespace Zenranix.Governance.Purl.PurlVersionRange
{
	/// <summary>
	/// Gets thrown if a range expression was attempted to be parsed but the expression itself, the state of the tokens
	/// array, or the selected logical operator are in an unexpected state.
	/// </summary>
	public class VersionRangeParseException : Exception
	{
		public VersionRangeParseException(
			string expression,
			List<IToken> tokens,
			string message) : base(message)
		{
			Expression = expression;
			Tokens = tokens;
			// Without an explicit remainder, the full token list is reported as remaining; both
			// properties then point to the same list.
			RemainingTokens = tokens;
		}

		public VersionRangeParseException(
			string expression,
			List<IToken> tokens,
			string message,
			List<IToken> remainingTokens) : base(message)
		{
			Expression = expression;
			Tokens = tokens;
			RemainingTokens = remainingTokens;
		}

		public string Expression { get; }

		public List<IToken> Tokens { get; }

		public List<IToken> RemainingTokens { get; }
	}
}
