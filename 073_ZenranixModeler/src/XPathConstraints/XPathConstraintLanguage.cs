/*
 * Describes the XPath-constraint language to the text editor: which token types allow completion,
 * which characters trigger or confirm it, how tokens are colored and how errors are found.
 * Completion re-parses the text before the cursor with the parser in completion mode and then asks
 * the parser for its completion state to build the item list. Syntax coloring lexes the whole text
 * and gives each token type a style. Error checking parses the text, post-processes it and then
 * checks it against the same context. Two instances are equal when their contexts are equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	public class XPathConstraintLanguage : AutoCompletionLanguageBase
	{
		private readonly IXPathConstraintContext context;

		/// <summary>
		/// Types 11 and 21 appear here and also in StringExpressionTokenTypes; the coloring switch
		/// below treats them as literal or runtime-token text.
		/// </summary>
		protected override IEnumerable<int> CompletableTokenTypes => new int[7]
		{
			15,
			19,
			25,
			13,
			27,
			11,
			21
		};

		protected override IEnumerable<int> StringExpressionTokenTypes => new int[2]
		{
			11,
			21
		};

		protected override IEnumerable<char> TriggerChars => new char[4]
		{
			'$',
			'/',
			'.',
			'['
		};

		protected override IEnumerable<char> ConfirmCharsToKeep => new char[5]
		{
			'.',
			'/',
			']',
			' ',
			'('
		};

		protected override IEnumerable<char> ConfirmCharsToDiscard => Enumerable.Empty<char>();

		public override string ExpectedTypes { get; }

		public XPathConstraintLanguage(IXPathConstraintContext context)
		{
			// A null context is rejected here, and every completion, coloring and check below
			// relies on it.
			this.context = context ?? throw new ArgumentNullException("context");
		}

		protected override List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText)
		{
			XPathConstraintParser parser = new XPathConstraintParser(new CommonTokenStream(CreateLexer(textBeforeCursor)));
			// The parser sees only the text up to the cursor, so the completion state reflects
			// that position.
			parser.SetText(textBeforeCursor, textBeforeCursor.Length);
			parser.EnableAutoCompletion();
			try
			{
				// Partial input can make the parser throw; the exception is swallowed, and the
				// state it reached is still used for completion.
				parser.xPathConstraint(context);
			}
			catch (WrappedRecognitionException)
			{
			}
			return parser.GetAutoCompletionState().GetAutoCompletionItems();
		}

		protected override ITokenSource CreateLexer(string text)
		{
			return XPathConstraint.CreateLexer(text);
		}

		public override SyntaxColoringString GetSyntaxColoringString(string text)
		{
			SyntaxColoringString syntaxColoringString = new SyntaxColoringString();
			CommonTokenStream tokenStream = new CommonTokenStream(XPathConstraint.CreateLexer(text));
			// Sums the token text lengths. If the tokens cover less than the whole text, for
			// example 7 of 10 characters, the last 3 characters are added in the default style.
			int tokensLength = 0;
			foreach (IToken token in tokenStream.GetTokens())
			{
				tokensLength += token.Text.Length;
				SyntaxColoringStyle tokenStyle = StyleSheet.DefaultStyle;
				switch (token.Type)
				{
				case 6:
				case 7:
				case 12:
					tokenStyle = StyleSheet.KeywordStyle;
					break;
				case 9:
				case 10:
				case 11:
				case 21:
					// Text of the form "'[%...%]'" gets the runtime-token style; any other
					// literal, such as "'abc'", gets the literal style.
					tokenStyle = ((!token.Text.StartsWith("'[%") || !token.Text.EndsWith("%]'")) ? StyleSheet.LiteralStyle : StyleSheet.RuntimeTokenStyle);
					break;
				case 15:
					// "id" is styled as a keyword, names found in context.Functions as functions,
					// and anything else as an identifier.
					tokenStyle = ((token.Text == "id") ? StyleSheet.KeywordStyle : (context.Functions.ContainsKey(token.Text) ? StyleSheet.FunctionStyle : StyleSheet.IdentifierStyle));
					break;
				case 19:
				case 25:
					tokenStyle = StyleSheet.IdentifierStyle;
					break;
				case 13:
				case 27:
					tokenStyle = StyleSheet.VariableStyle;
					break;
				}
				syntaxColoringString.AddItem(new SyntaxColoringItem(token.Text, tokenStyle));
			}
			if (tokensLength != text.Length)
			{
				syntaxColoringString.AddItem(new SyntaxColoringItem(text.Substring(tokensLength), StyleSheet.DefaultStyle));
			}
			return syntaxColoringString;
		}

		public override ErrorCollection CheckForErrors(string text)
		{
			XPathConstraint constraint = XPathConstraint.FromString(text);
			// Text that does not parse into a constraint produces an empty error collection.
			if (constraint == null)
			{
				return new ErrorCollection();
			}
			// Post-processing runs before the check, the same order RhsExpressionState uses.
			constraint.Postprocess(context);
			return constraint.CheckForErrors(context);
		}

		public override string ToString()
		{
			if (context?.Entity == null)
			{
				return base.ToString();
			}
			return "XPathConstraintLanguage, ContextEntity = " + context.Entity?.ToString();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is XPathConstraintLanguage language))
			{
				return false;
			}
			// Equality depends only on the context, and GetHashCode uses the same context, so the
			// two stay consistent.
			return language.context.Equals(context);
		}

		public override int GetHashCode()
		{
			return context.GetHashCode();
		}
	}
}
