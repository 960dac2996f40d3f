/*
 * Editor language for microflow expressions. It provides completion, syntax colouring, the
 * expected types and error checks, each by lexing or parsing the current text with the shared
 * MicroflowExpression lexer and this language's context. It serves two editor frameworks: it
 * derives from one completion base and implements the Eto editor interface. Every Eto member
 * forwards to a nested EtoLanguage adapter, built once on first use. The adapter reuses this
 * class's token types, characters, completion and colouring and converts them into Eto types.
 * LexerTokenStream and LexerToken expose the lexer tokens to it.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.TextEditor;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Expressions
{
	class MicroflowExpressionLanguage : AutoCompletionLanguageBase, Controls.TextEditors.ITextEditorLanguage
	{
		private readonly IMicroflowExpressionContext context;
		/// <summary>
		/// Built by EtoForm on first use and reused for every later call.
		/// </summary>
		private Controls.TextEditors.ITextEditorLanguage etoForm;

		internal MicroflowExpressionLanguage(IMicroflowExpressionContext context)
		{
			// A null context throws at once, because completion, colouring and checks all read it.
			this.context = context ?? throw new System.ArgumentNullException("context");
		}

		/// <summary>
		/// Lexer token types handed to the completion base; the Eto adapter returns this same list.
		/// </summary>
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
			// Parses only the text before the cursor, with completion recording turned on. The
			// options are then taken from the parser's completion scope.
			var microflowExpressionParser = new MicroflowExpressionParser(new Antlr.Runtime.CommonTokenStream(CreateLexer(textBeforeCursor)));
			microflowExpressionParser.SetText(textBeforeCursor, textBeforeCursor.Length);

			microflowExpressionParser.EnableAutoCompletion();

			try
			{
				microflowExpressionParser.microflowExpression(context);
			}
			catch (Zenranix.Modeler.Utility.WrappedRecognitionException)
			{
				// recognition errors are ignored
			}

			return microflowExpressionParser
				.GetAutoCompletionScope()
				.GetAutoCompleteOptions(completionText)
				.Select(o => o.ToViewModel)
				.ToList()
				;
		}

		protected override Antlr.Runtime.ITokenSource CreateLexer(string text)
		{
			return MicroflowExpression.CreateLexer(text);
		}

		/// <summary>
		/// Joins the context's expected types with slashes; for example, types A and B give A/B.
		/// </summary>
		public override string ExpectedTypes => string.Join("/", context.ExpectedTypes);

		public override SyntaxColoringString GetSyntaxColoringString(string text)
		{
			var styledString = new SyntaxColoringString();

			var tokens = new Antlr.Runtime.CommonTokenStream(MicroflowExpression.CreateLexer(text));
			tokens.Fill();

			// Adds up the token text lengths so that any text the tokens do not cover can be
			// appended after them.
			int charCount = 0;
			foreach (var token in tokens.GetTokens())
			{
				charCount += token.Text.Length;

				var style = StyleSheet.DefaultStyle;
				// Token types not listed here keep the default style.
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
						style = StyleSheet.KeywordStyle;
						break;

					case 14:
					case 15:
					case 16:
					case 18:
					case 24:
					case 30:
						style = StyleSheet.LiteralStyle;
						break;

					case 20:
						// This token type is styled as a function only when the context's function
						// dictionary has that exact text as a key; otherwise it is styled as an
						// identifier.
						if (context.Functions.ContainsKey(token.Text))
						{
							style = StyleSheet.FunctionStyle;
						}
						else
						{
							style = StyleSheet.IdentifierStyle;
						}
						break;

					case 17:
					case 22:
					case 27:
					case 28:
						style = StyleSheet.IdentifierStyle;
						break;

					case 21:
					case 29:
						style = StyleSheet.VariableStyle;
						break;

					case 19:
					case 31:
						style = StyleSheet.RuntimeTokenStyle;
						break;
				}

				styledString.AddItem(new SyntaxColoringItem(token.Text, style));
			}

			// When the token text lengths differ from the text length, the text from charCount
			// onward is added in the default style.
			if (charCount != text.Length)
			{
				styledString.AddItem(new SyntaxColoringItem(text.Substring(charCount), StyleSheet.DefaultStyle));
			}

			return styledString;
		}

		public override ErrorCollection CheckForErrors(string text)
		{
			// Blank text gives an empty collection. Otherwise the expression is post-processed
			// with this context first, which the expected-type comparison inside CheckForErrors
			// needs.
			var expression = MicroflowExpression.FromString(text);

			if (expression == null)
			{
				return new ErrorCollection();
			}

			expression.PostProcess(context);
			return ToEditorErrors(expression.CheckForErrors(context));
		}

		/// <summary>
		/// The expression check reports in the expression types; the WinForms editor shows its own (also for the OQL
		/// language, 076's OqlQueryLanguage, in the data set editor).
		/// </summary>
		internal static ErrorCollection ToEditorErrors(Utility.Expressions.ErrorCollection errors)
		{
			// Copies each error with its line, column and length. Kind Error stays an error and
			// any other kind becomes a deprecation. The ProblemDescription is kept when present,
			// and the plain text is used otherwise.
			var result = new ErrorCollection();
			foreach (var error in errors)
			{
				var range = new TextRange(error.Range.Line, error.Range.Column, error.Range.Length);
				bool isError = error.Kind == Utility.Expressions.ErrorKind.Error;
				if (error.ProblemDescription != null)
				{
					if (isError) result.AddError(error.ProblemDescription, range); else result.AddDeprecation(error.ProblemDescription, range);
				}
				else
				{
					if (isError) result.LegacyAddError(error.Text, range); else result.LegacyAddDeprecation(error.Text, range);
				}
			}
			return result;
		}

		// The Eto text editor (TextEditorController) takes the language through the Controls.TextEditors interface:
		// the same completion, colouring and checks, in that editor's types.
		private Controls.TextEditors.ITextEditorLanguage EtoForm => etoForm ?? (etoForm = new EtoLanguage(this));

		Controls.TextEditors.AutoCompleteInfo Controls.TextEditors.ITextEditorLanguage.GetAutoCompletionInfo(string text, int cursor, int selectionLength) => EtoForm.GetAutoCompletionInfo(text, cursor, selectionLength);

		string Controls.TextEditors.ITextEditorLanguage.ExpectedTypes => ExpectedTypes;

		bool Controls.TextEditors.ITextEditorLanguage.IsTriggerChar(char c, string text, int cursor) => EtoForm.IsTriggerChar(c, text, cursor);

		bool Controls.TextEditors.ITextEditorLanguage.IsConfirmChar(char c, string text, int cursor) => EtoForm.IsConfirmChar(c, text, cursor);

		bool Controls.TextEditors.ITextEditorLanguage.DiscardConfirmChar(char c) => EtoForm.DiscardConfirmChar(c);

		Controls.TextEditors.SyntaxColoringString Controls.TextEditors.ITextEditorLanguage.GetSyntaxColoringString(string text) => EtoForm.GetSyntaxColoringString(text);

		Utility.Expressions.ErrorCollection Controls.TextEditors.ITextEditorLanguage.CheckForErrors(string text) => EtoForm.CheckForErrors(text);

		/// <summary>
		/// This language on the Eto editor's base: the same token types, completion options, colours and checks.
		/// </summary>
		private sealed class EtoLanguage : Controls.TextEditors.AutoCompletionLanguageBase
		{
			private readonly MicroflowExpressionLanguage language;

			public EtoLanguage(MicroflowExpressionLanguage language)
			{
				this.language = language;
			}

			protected override IEnumerable<int> CompletableTokenTypes => language.CompletableTokenTypes;

			protected override IEnumerable<int> StringExpressionTokenTypes => language.StringExpressionTokenTypes;

			protected override IEnumerable<char> TriggerChars => language.TriggerChars;

			protected override IEnumerable<char> ConfirmCharsToKeep => language.ConfirmCharsToKeep;

			protected override IEnumerable<char> ConfirmCharsToDiscard => language.ConfirmCharsToDiscard;

			public override string ExpectedTypes => language.ExpectedTypes;

			protected override List<Controls.TextEditors.AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText)
			{
				// Text, caption and type info pass through unchanged; the image is converted when
				// present and stays null otherwise.
				return language.GetAutoCompletionViewModels(textBeforeCursor, completionText)
					.Select(v => new Controls.TextEditors.AutoCompleteViewModel(v.Text, v.Caption, v.Image?.ToEtoImage(), v.TypeInfo))
					.ToList();
			}

			protected override Utility.Expressions.ITextTokenStream GetTokenStream(string text)
			{
				return new LexerTokenStream(language.CreateLexer(text));
			}

			public override Controls.TextEditors.SyntaxColoringString GetSyntaxColoringString(string text)
			{
				var result = new Controls.TextEditors.SyntaxColoringString();
				foreach (var item in language.GetSyntaxColoringString(text).Items)
				{
					// The colour is carried over by its ARGB value. The font is bold when the
					// style has the bold flag and regular otherwise, so any other font flags are
					// not carried over.
					var style = new Controls.TextEditors.SyntaxColoringStyle(Eto.Drawing.Color.FromArgb(item.Style.Color.ToArgb()),
						item.Style.FontStyle.HasFlag(System.Drawing.FontStyle.Bold) ? Controls.TextEditors.SyntaxFontStyle.Bold : Controls.TextEditors.SyntaxFontStyle.Regular);
					result.AddItem(new Controls.TextEditors.SyntaxColoringItem(item.Text, style));
				}
				return result;
			}

			public override Utility.Expressions.ErrorCollection CheckForErrors(string text)
			{
				// Same steps as the outer CheckForErrors, but the expression-type errors are
				// returned as they are, with no ToEditorErrors conversion.
				var expression = MicroflowExpression.FromString(text);
				if (expression == null)
				{
					return new Utility.Expressions.ErrorCollection();
				}

				expression.PostProcess(language.context);
				return expression.CheckForErrors(language.context);
			}
		}

		/// <summary>
		/// The tokens of the (ANTLR3) expression lexer up to the end of the text, hidden ones included, so that their
		/// texts add up to the text.
		/// </summary>
		private sealed class LexerTokenStream : Utility.Expressions.ITextTokenStream
		{
			public LexerTokenStream(Antlr.Runtime.ITokenSource lexer)
			{
				var tokens = new Antlr.Runtime.CommonTokenStream(lexer);
				tokens.Fill();
				// The end-of-file token is left out. The list is built once here, so Tokens can be
				// enumerated many times.
				Tokens = tokens.GetTokens().Where(t => t.Type != Antlr.Runtime.CharStreamConstants.EndOfFile).Select(t => (Utility.Expressions.ITextToken)new LexerToken(t)).ToList();
			}

			public IEnumerable<Utility.Expressions.ITextToken> Tokens { get; }

			public IEnumerator<Utility.Expressions.ITextToken> GetEnumerator() => Tokens.GetEnumerator();

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		}

		private sealed class LexerToken : Utility.Expressions.ITextToken
		{
			private readonly Antlr.Runtime.IToken token;

			public LexerToken(Antlr.Runtime.IToken token)
			{
				this.token = token;
			}

			public string Text
			{
				get => token.Text;
				// Writes through to the wrapped ANTLR token.
				set => token.Text = value;
			}

			public int Type => token.Type;

			public int Line => token.Line;

			/// <summary>
			/// Column is the token's CharPositionInLine.
			/// </summary>
			public int Column => token.CharPositionInLine;
		}
	}
}
