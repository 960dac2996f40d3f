using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Parsers
{
	/// <summary>
	/// Turns parser token types into readable text for messages. Each mapped type has text produced
	/// from the parser and a category. Unmapped types fall back to the vocabulary display name in
	/// the Hidden category. Describing a set of tokens drops Hidden entries, orders the rest by
	/// category, then flattens and deduplicates the texts before TokenDescriberUtil formats them.
	/// </summary>
	public abstract class TokenDescriberBase<T> : ITokenDescriber where T : Parser
	{
		protected readonly T parser;

		private readonly Dictionary<int, (Func<T, string[]> texts, TokenCategory category)> tokenMap;

		protected TokenDescriberBase(T parser,
			Dictionary<int, (Func<T, string[]> texts, TokenCategory category)> tokenMap)
		{
			this.parser = parser;
			this.tokenMap = tokenMap;
		}

		protected static Func<T, string[]> Fixed(params string[] texts)
		{
			return _ => texts;
		}

		private (string[] descriptions, TokenCategory category) DescribeInternal(int tokenType)
		{
			var (func, category) = tokenMap.GetOrDefault(tokenType, (Fixed(parser.Vocabulary.GetDisplayName(tokenType)), TokenCategory.Hidden));
			return (func(parser), category);
		}

		/// <summary>
		/// Unlike the set overload, this one also describes Hidden tokens.
		/// </summary>
		public string Describe(int tokenType)
		{
			return TokenDescriberUtil.Describe(DescribeInternal(tokenType).descriptions.ToList());
		}

		public string Describe(IntervalSet tokens)
		{
			// OrderBy is stable, so within a category the tokens keep the order of the interval
			// set.
			var descriptions = tokens
				.ToIntegerList()
				.Select(DescribeInternal)
				.Where(i => i.category != TokenCategory.Hidden)
				.OrderBy(i => i.category)
				.SelectMany(i => i.descriptions)
				.Distinct()
				.ToList();

			return TokenDescriberUtil.Describe(descriptions);
		}

		protected enum TokenCategory
		{
			Expressions,
			Values,
			Literals,
			Remainder,

			/// <summary>
			/// Hidden equals the implicit next value after Remainder. It never affects the
			/// ordering, because hidden entries are filtered out first.
			/// </summary>
			Hidden = 4
		}
	}
}
