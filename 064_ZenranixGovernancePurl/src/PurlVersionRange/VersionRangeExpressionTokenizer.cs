/*
 * Splits a version-range expression into tokens by trying four converters, in a fixed order, on
 * the trimmed text that remains. One pass of the loop runs each converter on the text the previous
 * one left. So ">=1.2 and <2" takes two passes: the first yields >=, 1.2 and And, and the second
 * yields < and 2. A pass that consumes nothing uses up one of two allowed empty passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Governance.Purl.PurlVersionRange.Tokens;

namespace Zenranix.Governance.Purl.PurlVersionRange
{
	public class VersionRangeExpressionTokenizer
	{
		private static readonly Regex allVersionsRegex = new("^(vers:all/\\*?)", RegexOptions.IgnoreCase);
		/// <summary>
		/// An optional leading 'v' is consumed but not kept, so "v1.2.3" consumes six characters
		/// and yields "1.2.3". A trailing dot is kept, as in "1.2.".
		/// </summary>
		private static readonly Regex versionNumberRegex = new("^v?(([0-9]+\\.?)+)", RegexOptions.IgnoreCase);

		/// <summary>
		/// Returns true on a match at the start of the text, together with the number of characters
		/// to remove and the token to add.
		/// </summary>
		private delegate bool Converter(string trimmedExpression, out int consumedCharacters, out IToken token);

		public IEnumerable<IToken> Tokenize(string rangeExpression)
		{
			var tokens = new List<IToken>();

			var emptyIterationsThreshold = 2;

			var trimmedExpression = rangeExpression.Trim();

			var conversions = new Converter[]
			{
				TryConsumeAllVersions,
				TryConsumeOperator,
				TryConsumeVersionNumber,
				TryConsumeLogicalOperator,
			};

			while (emptyIterationsThreshold > 0 && trimmedExpression.Length > 0)
			{
				var previousTrimmedExpression = trimmedExpression;

				// Any stops early only when a converter's success leaves no text, since
				// HandleSuccess returns true only then; otherwise every converter runs. A pass
				// counts as empty only if the text is unchanged from the start of the pass.
				if (!conversions.Any(TryConsume) && previousTrimmedExpression == trimmedExpression)
				{
					emptyIterationsThreshold--;
				}

				// The out argument writes back to the captured trimmedExpression, so the next
				// converter in the same pass sees the shortened text.
				bool TryConsume(Converter converter)
				{
					return converter(trimmedExpression, out var consumedCharacters, out var token) &&
					       HandleSuccess(trimmedExpression, tokens, token, consumedCharacters, out trimmedExpression);
				}
			}

			// The counter only reaches 0 when text remains that no converter can consume, so
			// unparseable input is reported with the tokens collected so far.
			if (emptyIterationsThreshold <= 0)
			{
				throw new VersionRangeExpressionTokenizerException(tokens, trimmedExpression);
			}

			return tokens;
		}

		private static bool HandleSuccess(
			string expression,
			ICollection<IToken> tokens,
			IToken token,
			int consumedCharacters,
			out string trimmedExpression)
		{
			tokens.Add(token);
			trimmedExpression = expression[consumedCharacters..].Trim();

			return trimmedExpression.Length == 0;
		}

		/// <summary>
		/// Consumes "and " or a lone "and", in any case. For example, "AND &gt;2" consumes four
		/// characters.
		/// </summary>
		private static bool TryConsumeLogicalOperator(
			string trimmedExpression,
			out int consumedCharacters,
			out IToken token)
		{
			token = null!;
			consumedCharacters = 0;

			var startsWithAnd = trimmedExpression.StartsWith("and ", StringComparison.OrdinalIgnoreCase);
			if (startsWithAnd || trimmedExpression.ToLower() == "and")
			{
				consumedCharacters = startsWithAnd ? 4 : 3;

				token = new LogicalOperatorToken(LogicalOperatorType.And);

				return true;
			}

			// A lower-case "and" attached to the next token, as in "and<2", consumes three
			// characters only when an operator or a version follows, so "andx" is rejected.
			if (trimmedExpression.StartsWith("and"))
			{
				var remainingExpression = trimmedExpression[3..];

				if(!TryConsumeVersionNumber(remainingExpression, out var _, out var _) && !TryConsumeOperator(remainingExpression, out var _, out var _))
				{
					return false;
				}
				
				consumedCharacters = 3;

				token = new LogicalOperatorToken(LogicalOperatorType.And);

				return true;
			}

			return false;
		}

		private static bool TryConsumeVersionNumber(
			string trimmedExpression,
			out int consumedCharacters,
			out IToken token)
		{
			token = null!;
			consumedCharacters = 0;

			if (versionNumberRegex.IsMatch(trimmedExpression))
			{
				var match = versionNumberRegex.Match(trimmedExpression);

				consumedCharacters = match.Length;

				token = new VersionNumberToken(match.Groups[1].Value);

				return true;
			}

			return false;
		}


		/// <summary>
		/// Two-character operators are tested before their one-character prefixes, so "&lt;=" is
		/// not read as "&lt;" followed by "=".
		/// </summary>
		private static bool TryConsumeOperator(string trimmedExpression, out int consumedCharacters, out IToken token)
		{
			token = null!;
			consumedCharacters = 0;

			if (trimmedExpression.StartsWith("<="))
			{
				consumedCharacters = "<=".Length;

				token = new OperatorToken(OperatorType.LessThanOrEqual);

				return true;
			}

			if (trimmedExpression.StartsWith("<"))
			{
				consumedCharacters = "<".Length;

				token = new OperatorToken(OperatorType.LessThan);

				return true;
			}

			if (trimmedExpression.StartsWith(">="))
			{
				consumedCharacters = ">=".Length;

				token = new OperatorToken(OperatorType.GreaterThanOrEqual);

				return true;
			}

			if (trimmedExpression.StartsWith(">"))
			{
				consumedCharacters = ">".Length;

				token = new OperatorToken(OperatorType.GreaterThan);

				return true;
			}

			if (trimmedExpression.StartsWith("="))
			{
				consumedCharacters = "=".Length;

				token = new OperatorToken(OperatorType.Equal);

				return true;
			}

			return false;
		}

		/// <summary>
		/// "all versions" matches in any case, and the token keeps the casing of the input.
		/// Otherwise "vers:all/" with an optional "*" is tried.
		/// </summary>
		private static bool TryConsumeAllVersions(
			string rangeExpression,
			out int consumedCharacters,
			out IToken token)
		{
			token = null!;
			consumedCharacters = 0;

			const string allVersions = "all versions";

			if (rangeExpression.StartsWith(allVersions, StringComparison.OrdinalIgnoreCase))
			{
				var matchedAllVersions = allVersions.Length;

				token = new AllVersionsToken(rangeExpression[..matchedAllVersions]);
				consumedCharacters = matchedAllVersions;

				return true;
			}

			if (allVersionsRegex.IsMatch(rangeExpression))
			{
				var match = allVersionsRegex.Match(rangeExpression);

				token = new AllVersionsToken(rangeExpression[..match.Length]);
				consumedCharacters = match.Length;

				return true;
			}

			return false;
		}
	}
}
