using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Expressions
{
	/// <summary>
	/// Editor language for microflow expressions, combining syntax colouring, autocompletion and
	/// error checking against one context.
	/// </summary>
	class MicroflowExpressionLanguage : AutoCompletionLanguageBase
	{
		private readonly IMicroflowExpressionContext context;

		internal MicroflowExpressionLanguage(IMicroflowExpressionContext context)
		{
			// The context is required because colouring, completion and checking all read
			// functions, variables and expected types from it.
			this.context = context ?? throw new System.ArgumentNullException("context");
		}

		protected override IEnumerable<int> CompletableTokenTypes
		{
			get
			{
				return new[]
				{
					20, 22, 27, 17, 28, 18, 30, 21, 29, 19, 31,
					33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43,
				};
			}
		}

		protected override IEnumerable<int> StringExpressionTokenTypes
		{
			get
			{
				return new[] { 16, 24 };
			}
		}

		protected override IEnumerable<char> TriggerChars
		{
			get
			{
				return "@$./[";
			}
		}

		protected override IEnumerable<char> ConfirmCharsToKeep
		{
			get
			{
				return "/ (";
			}
		}

		protected override IEnumerable<char> ConfirmCharsToDiscard
		{
			get
			{
				return "\t";
			}
		}

		protected override List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText)
		{
			// The parse stops at the cursor, so completion options reflect only the text typed so
			// far.
			var microflowExpressionParser = new MicroflowExpressionParser(new Antlr.Runtime.CommonTokenStream(CreateLexer(textBeforeCursor)));
			microflowExpressionParser.SetText(textBeforeCursor, textBeforeCursor.Length);

			microflowExpressionParser.EnableAutoCompletion();

			try
			{
				// A partial expression usually fails to parse, but the completion scope gathered
				// before the failure is still used.
				microflowExpressionParser.microflowExpression(context);
			}
			catch (Zenranix.Modeler.Utility.WrappedRecognitionException)
			{
				// recognition errors are ignored
			}

			// The options describe themselves in the WinForms form; the editor lists the Eto one.
			return microflowExpressionParser
				.GetAutoCompletionScope()
				.GetAutoCompleteOptions(completionText)
				.Select(o => o.ToViewModel)
				.Select(v => new AutoCompleteViewModel(v.Text, v.Caption, v.Image?.ToEtoImage(), v.TypeInfo))
				.ToList()
				;
		}

		private Antlr.Runtime.ITokenSource CreateLexer(string text)
		{
			return MicroflowExpression.CreateLexer(text);
		}

		protected override ITextTokenStream GetTokenStream(string text)
		{
			return new LexerTokenStream(CreateLexer(text));
		}

		/// <summary>
		/// The tokens of the (ANTLR3) expression lexer up to the end of the text, hidden ones included, so that their
		/// texts add up to the text.
		/// </summary>
		private sealed class LexerTokenStream : ITextTokenStream
		{
			public LexerTokenStream(Antlr.Runtime.ITokenSource lexer)
			{
				var tokens = new Antlr.Runtime.CommonTokenStream(lexer);
				tokens.Fill();
				Tokens = tokens.GetTokens().Where(t => t.Type != Antlr.Runtime.CharStreamConstants.EndOfFile).Select(t => (ITextToken)new LexerToken(t)).ToList();
			}

			public IEnumerable<ITextToken> Tokens { get; }

			public IEnumerator<ITextToken> GetEnumerator() => Tokens.GetEnumerator();

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}

		private sealed class LexerToken : ITextToken
		{
			private readonly Antlr.Runtime.IToken token;

			public LexerToken(Antlr.Runtime.IToken token)
			{
				this.token = token;
			}

			public string Text
			{
				get => token.Text;
				set => token.Text = value;
			}

			public int Type => token.Type;

			public int Line => token.Line;

			public int Column => token.CharPositionInLine;
		}

		/// <summary>
		/// Several expected types are shown joined by slashes, for example "Integer/Decimal".
		/// </summary>
		public override string ExpectedTypes => string.Join("/", context.ExpectedTypes);

		public override SyntaxColoringString GetSyntaxColoringString(string text)
		{
			var styledString = new SyntaxColoringString();

			// Colouring works on raw lexer tokens without parsing, so it still works for text that
			// does not parse.
			var tokens = new Antlr.Runtime.CommonTokenStream(MicroflowExpression.CreateLexer(text));
			tokens.Fill();

			int charCount = 0;
			foreach (var token in tokens.GetTokens())
			{
				// Counts the characters the lexer covered so that any trailing text it did not
				// emit can still be shown.
				charCount += token.Text.Length;

				var style = TextEditorStyling.DefaultStyle;
				switch (token.Type)
				{
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
					case 12:
					case 13:
						style = TextEditorStyling.KeywordStyle;
						break;

					case 14:
					case 15:
					case 16:
					case 18:
					case 24:
					case 30:
						style = TextEditorStyling.LiteralStyle;
						break;

					case 20:
						// An identifier gets function styling only when it names a known function
						// in the current context.
						if (context.Functions.ContainsKey(token.Text))
						{
							style = TextEditorStyling.FunctionStyle;
						}
						else
						{
							style = TextEditorStyling.IdentifierStyle;
						}
						break;

					case 17:
					case 22:
					case 27:
					case 28:
						style = TextEditorStyling.IdentifierStyle;
						break;

					case 21:
					case 29:
						style = TextEditorStyling.VariableStyle;
						break;

					case 19:
					case 31:
						style = TextEditorStyling.RuntimeTokenStyle;
						break;
				}

				styledString.AddItem(new SyntaxColoringItem(token.Text, style));
			}

			// If the tokens do not cover the whole text, the rest is appended unstyled so no
			// characters are lost from the display.
			if (charCount != text.Length)
			{
				styledString.AddItem(new SyntaxColoringItem(text.Substring(charCount), TextEditorStyling.DefaultStyle));
			}

			return styledString;
		}

		public override ErrorCollection CheckForErrors(string text)
		{
			var expression = MicroflowExpression.FromString(text);

			// Blank text gives no expression and counts as having no errors.
			if (expression == null)
			{
				return new ErrorCollection();
			}

			// Post-processing must come before the check so the expression is checked against this
			// context.
			expression.PostProcess(context);
			return expression.CheckForErrors(context);
		}
	}
}
