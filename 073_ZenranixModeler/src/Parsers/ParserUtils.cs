using System;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Parsers
{
	public static class ParserUtils
	{
		/// <summary>
		///     We construct the elements in the ANTLR tree bottom-up. Sometimes we like to obtain position information in the AST.
		///     However, we can't get that info from the semantic context. We have to pass it in some other way.
		///     This method is to set the position info for newly created elements after the AST has been built.
		///     E.g.: we replace left-recursive syntax with semantic contexts, but we don't get the binary operator node in our
		///     context, only the operands.
		///     We need to do this again for the text range.
		/// </summary>
		public static T ApplyRange<T>(this ParserRuleContext context, T expr) where T : IParsedNode
		{
			// Line and column come from the start token. The length runs inclusively from the
			// first token's start to the last token's stop, e.g. indexes 10..14 give 5.
			expr.Range = new TextRange(context.Start.Line, context.Start.Column, context.Stop.StopIndex - context.Start.StartIndex + 1);
			return expr;
		}

		public static T AddRange<T>(this T expr, IParsedNode start, IParseTree first, IParseTree last) where T : IParsedNode
		{
			// A node that is neither a rule context nor a terminal counts as index 0. Position
			// comes from start, and only the length is taken from first..last.
			var minStartIndex = first is ParserRuleContext f
				? f.Start.StartIndex
				: first is ITerminalNode t
					? t.Symbol.StartIndex
					: default;

			var maxStopIndex = last is ParserRuleContext g
				? g.Stop.StopIndex
				: last is ITerminalNode h
					? h.Symbol.StopIndex
					: default;

			expr.Range = new TextRange(start.Range.Line, start.Range.Column, maxStopIndex - minStartIndex + 1);
			return expr;
		}

		public static bool IsValidNode(this IParseTree node)
		{
			// A rule context that recovered from an error still carries its exception, so it is
			// treated as invalid.
			return node != null && (!(node is IErrorNode)) && (node is not ParserRuleContext context || context.exception == null);
		}

		public static T ParseChecked<T>(this ITerminalNode node, Func<string, T> parse)
		{
			try
			{
				return parse(node.GetText());
			}
			catch (OverflowException e)
			{
				// Overflow is rethrown as a RecognitionException carrying the token, so the error
				// points at the literal. Other parse exceptions propagate unchanged.
				throw new ValueParseException(e.Message, node.Symbol);
			}
		}

		private class ValueParseException : RecognitionException
		{
			public ValueParseException(string message, IToken offendingToken)
				: base(message, null, null, null)
			{
				OffendingToken = offendingToken;
			}
		}
		
		/// <summary>
		/// Removes amount characters from each end, e.g. "'abc'" with 1 gives "abc". Text shorter
		/// than twice amount throws ArgumentOutOfRangeException.
		/// </summary>
		public static string StripSurroundingChars(this string text, int amount)
		{
			return text.Substring(amount, text.Length - amount * 2);
		}
	}
}
