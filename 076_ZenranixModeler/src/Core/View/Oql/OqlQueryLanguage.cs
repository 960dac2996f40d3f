/*
 * Supplies OQL support to text editors: token colouring, auto-completion and error checks, all
 * driven by OqlParser and the query context passed in. Completion items come from parsing the text
 * before the cursor against that context. Colouring walks the token stream and maps token types
 * and some identifier words to styles. Error checking parses, post-processes and checks the query
 * with the same context. Explicit ITextEditorLanguage members repackage each of these three
 * results in the Utility.TextEditor types.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Oql.Parser;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Core.View.Oql
{
    public class OqlQueryLanguage : AutoCompletionLanguageBase, Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage
    {
        /// <summary>
        /// Required for completion and error checking, and rejected when null.
        /// </summary>
        private readonly OqlQueryContext context;
        public OqlQueryLanguage(OqlQueryContext context)
        {
            this.context = context ?? throw new System.ArgumentNullException(nameof(context));
        }

        // The token types are those of the tree's lexer (OQLGrammarLexer), by name: the numbers of the lexer this language
        // was written for (1..117) are not its numbers.
        protected override IEnumerable<int> CompletableTokenTypes
        {
            get
            {
                return new[]
                {
                    OQLGrammarLexer.IDENTIFIER, OQLGrammarLexer.QUOTED_IDENTIFIER, OQLGrammarLexer.VARIABLE,
                    OQLGrammarLexer.STRING_LITERAL, OQLGrammarLexer.INCOMPLETE_STRING_LITERAL
                };
            }
        }

        protected override IEnumerable<int> StringExpressionTokenTypes
        {
            get
            {
                // A subset of CompletableTokenTypes: the two string-literal types.
                return new[] {OQLGrammarLexer.STRING_LITERAL, OQLGrammarLexer.INCOMPLETE_STRING_LITERAL};
            }
        }

        protected override IEnumerable<char> TriggerChars
        {
            get
            {
                // '.' and '/' appear in both this list and ConfirmCharsToKeep.
                return new[] {'$', '/', '.', '['};
            }
        }

        protected override IEnumerable<char> ConfirmCharsToKeep
        {
            get
            {
                return new[] {'.', '/', ']', ' ', '('};
            }
        }

        protected override IEnumerable<char> ConfirmCharsToDiscard
        {
            get
            {
                return new[] {'\t'};
            }
        }

        protected override List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText)
        {
            // completionText is not used. The items depend only on parsing textBeforeCursor
            // against the context.
            return OqlQueryAutoCompletionParser.ParseQuery(context, textBeforeCursor).GetAutoCompletionItems().ToList();
        }

        protected override ITextTokenStream GetTokenStream(string text)
        {
            return OqlParser.ParseTokenStream(text);
        }

        public override string ExpectedTypes { get; }

        /// <summary>
        /// Styles each token by its type and concatenates the results. Token types not matched
        /// below (operators, punctuation, white space) keep the default style.
        /// </summary>
        public override SyntaxColoringString GetSyntaxColoringString(string text)
        {
            var coloringString = new SyntaxColoringString();
            // This sums the lengths of the tokens seen, so that text the token stream does not
            // cover can be found after the loop.
            var totalLength = 0;
            foreach (var token in GetTokenStream(text))
            {
                totalLength += token.Text.Length;
                var style = TextEditorStyling.DefaultStyle;

                switch (token.Type)
                {
                    case OQLGrammarLexer.NATURAL:
                    case OQLGrammarLexer.REAL:
                    case OQLGrammarLexer.STRING_LITERAL:
                    case OQLGrammarLexer.INCOMPLETE_STRING_LITERAL:
                        // A literal written like '[%CurrentUser%]' gets the runtime-token style,
                        // while a plain 'abc' gets the literal style.
                        if (token.Text.StartsWith("'[%") && token.Text.EndsWith("%]'"))
                        {
                            style = TextEditorStyling.RuntimeTokenStyle;
                        }
                        else
                        {
                            style = TextEditorStyling.LiteralStyle;
                        }

                        break;
                    case OQLGrammarLexer.QUOTED_IDENTIFIER:
                        style = TextEditorStyling.IdentifierStyle;
                        break;
                    case OQLGrammarLexer.IDENTIFIER:
                        // The match ignores case, so "round", "Round" and "ROUND" all get the
                        // function style, and "id" gets the keyword style.
                        switch (token.Text.ToUpperInvariant())
                        {
                            case "ID":
                                style = TextEditorStyling.KeywordStyle;
                                break;
                            case "LENGTH":
                            case "ROUND":
                            case "LOWER":
                            case "UPPER":
                            case "RANGEBEGIN":
                            case "STRING_AGG":
                            case "RANGEEND":
                            case "COALESCE":
                            case "NEXTVALUE":
                            case "REPLACE":
                                style = TextEditorStyling.FunctionStyle;
                                break;
                            default:
                                style = TextEditorStyling.IdentifierStyle;
                                break;
                        }

                        break;
                    case OQLGrammarLexer.VARIABLE:
                        style = TextEditorStyling.VariableStyle;
                        break;
                    // These words have their own token types in the lexer, so they are styled here
                    // rather than among the identifier words above.
                    case OQLGrammarLexer.SUM:
                    case OQLGrammarLexer.COUNT:
                    case OQLGrammarLexer.AVG:
                    case OQLGrammarLexer.MIN:
                    case OQLGrammarLexer.MAX:
                    case OQLGrammarLexer.CAST:
                    case OQLGrammarLexer.DATEDIFF:
                    case OQLGrammarLexer.DATEPART:
                        style = TextEditorStyling.FunctionStyle;
                        break;
                    default:
                        // The lexer's words (SELECT .. MILLISECOND) come first in its numbering.
                        if (token.Type >= OQLGrammarLexer.SELECT && token.Type <= OQLGrammarLexer.MILLISECOND)
                        {
                            style = TextEditorStyling.KeywordStyle;
                        }

                        break;
                }

                coloringString.AddItem(new SyntaxColoringItem(token.Text, style));
            }

            // If the tokens cover fewer characters than the text, the rest is added unstyled. For
            // example, with a text of length 10 and tokens totalling 7, Substring(7, 3) is
            // appended. The check assumes the tokens cover the text from its start.
            if (totalLength != text.Length)
            {
                coloringString.AddItem(new SyntaxColoringItem(text.Substring(totalLength, text.Length - totalLength), TextEditorStyling.DefaultStyle));
            }

            return coloringString;
        }

        public override ErrorCollection CheckForErrors(string text)
        {
            var oqlQuery = OqlQuery.FromString(text);
            // A text that does not parse into a query reports no errors at all.
            if (oqlQuery == null)
            {
                return new ErrorCollection();
            }

            // The checks run on the query after PostProcess has run on it with the same context.
            oqlQuery.PostProcess(context);
            return oqlQuery.CheckForErrors(context);
        }

        // The WinForms text editor (029's TextEditorControl, the data set editor's query box) takes the language through
        // the Utility.TextEditor interface: the same completion, colouring and checks, in that editor's types.
        Zenranix.Modeler.Utility.TextEditor.AutoCompleteInfo Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage.GetAutoCompletionInfo(string text, int cursor, int selectionLength)
        {
            // ReplaceRange is copied as line, column and length, and each item's image is
            // converted with ImageConverter.ToSystemImage.
            var info = GetAutoCompletionInfo(text, cursor, selectionLength);
            var range = info.ReplaceRange;
            // The items come filtered and ordered; no completion text keeps them so.
            return new Zenranix.Modeler.Utility.TextEditor.AutoCompleteInfo(
                info.FilteredViewModels.Select(m => new Zenranix.Modeler.Utility.TextEditor.AutoCompleteViewModel(m.Item1.Text, m.Item1.Caption, Zenranix.Modeler.Theming.ImageConverter.ToSystemImage(m.Item1.Image), m.Item1.TypeInfo)),
                string.Empty, new Zenranix.Modeler.Utility.TextEditor.TextRange(range.Line, range.Column, range.Length));
        }

        Zenranix.Modeler.Utility.TextEditor.SyntaxColoringString Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage.GetSyntaxColoringString(string text)
        {
            var result = new Zenranix.Modeler.Utility.TextEditor.SyntaxColoringString();
            foreach (var item in GetSyntaxColoringString(text).Items)
            {
                // SyntaxFontStyle has the flags of System.Drawing's FontStyle.
                var style = new Zenranix.Modeler.Theming.SyntaxColoringStyle(System.Drawing.Color.FromArgb(item.Style.Color.ToArgb()), (System.Drawing.FontStyle)item.Style.SyntaxFontStyle);
                result.AddItem(new Zenranix.Modeler.Utility.TextEditor.SyntaxColoringItem(item.Text, style));
            }
            return result;
        }

        /// <summary>
        /// Errors come from the CheckForErrors above and are converted by
        /// MicroflowExpressionLanguage.ToEditorErrors.
        /// </summary>
        Zenranix.Modeler.Utility.TextEditor.ErrorCollection Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage.CheckForErrors(string text) =>
            Zenranix.Modeler.Microflows.Expressions.MicroflowExpressionLanguage.ToEditorErrors(CheckForErrors(text));
    }
}
