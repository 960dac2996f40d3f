using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Oql.Parser;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Core.View.Oql
{
    /// <summary>
    /// Supplies the query-language rules to the shared auto-completion editor: which token types
    /// complete, which characters open or confirm a completion, how tokens are coloured and how a
    /// query is validated.
    /// </summary>
    public class OqlQueryLanguage : AutoCompletionLanguageBase, Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage
    {
        private readonly OqlQueryContext context;
        public OqlQueryLanguage(OqlQueryContext context)
        {
            // Every completion and error check depends on the context, so a null one is rejected
            // here rather than failing later.
            this.context = context ?? throw new System.ArgumentNullException(nameof(context));
        }

        protected override IEnumerable<int> CompletableTokenTypes
        {
            get
            {
                return new[]
                {
                    106, 117, 107, 109, 112, 110
                };
            }
        }

        protected override IEnumerable<int> StringExpressionTokenTypes
        {
            get
            {
                // Both of these ids also appear in CompletableTokenTypes, so string-expression
                // tokens always take part in completion.
                return new[] {112, 109};
            }
        }

        protected override IEnumerable<char> TriggerChars
        {
            get
            {
                return new[] {'$', '/', '.', '['};
            }
        }

        protected override IEnumerable<char> ConfirmCharsToKeep
        {
            get
            {
                // A completion confirmed with one of these characters keeps it in the text. A tab
                // confirms without inserting itself.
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
            return OqlQueryAutoCompletionParser.ParseQuery(context, textBeforeCursor).GetAutoCompletionItems().ToList();
        }

        protected override ITextTokenStream GetTokenStream(string text)
        {
            return OqlParser.ParseTokenStream(text);
        }

        public override string ExpectedTypes { get; }

        /// <summary>
        /// Styles each token by its type id and concatenates the results. Token ids not matched
        /// below keep the default style.
        /// </summary>
        public override SyntaxColoringString GetSyntaxColoringString(string text)
        {
            var coloringString = new SyntaxColoringString();
            var totalLength = 0;
            foreach (var token in GetTokenStream(text))
            {
                // Tracks how much of the text the tokens covered, so any uncovered tail can be
                // added after the loop.
                totalLength += token.Text.Length;
                var style = TextEditorStyling.DefaultStyle;

                switch (token.Type)
                {
                    case 70:
                    case 71:
                    case 98:
                    case 99:
                    case 109:
                        // A quoted value wrapped as '[%...%]' is styled as a runtime token rather
                        // than a plain literal. For example, '[%Name%]' gets the runtime style and
                        // 'Name' gets the literal style.
                        if (token.Text.StartsWith("'[%") && token.Text.EndsWith("%]'"))
                        {
                            style = TextEditorStyling.RuntimeTokenStyle;
                        }
                        else
                        {
                            style = TextEditorStyling.LiteralStyle;
                        }

                        break;
                    case 117:
                        style = TextEditorStyling.IdentifierStyle;
                        break;
                    case 106:
                        // Names are matched case-insensitively. ID is a keyword, the listed names
                        // are functions, and any other name in this token type is an identifier.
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
                    case 107:
                        style = TextEditorStyling.VariableStyle;
                        break;
                    case 1:
                    case 2:
                    case 3:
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
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 48:
                    case 49:
                    case 50:
                    case 51:
                    case 52:
                    case 53:
                    case 54:
                    case 55:
                    case 56:
                    case 67:
                    case 68:
                    case 69:
                    case 72:
                    case 73:
                    case 74:
                    case 75:
                    case 76:
                    case 80:
                    case 81:
                    case 82:
                    case 83:
                    case 84:
                    case 85:
                    case 86:
                    case 87:
                    case 88:
                    case 89:
                    case 90:
                    case 91:
                    case 92:
                    case 93:
                    case 94:
                    case 95:
                    case 96:
                    case 97:
                        style = TextEditorStyling.KeywordStyle;
                        break;
                    case 77:
                    case 78:
                    case 79:
                        style = TextEditorStyling.FunctionStyle;
                        break;
                }

                coloringString.AddItem(new SyntaxColoringItem(token.Text, style));
            }

            // This assumes the tokens cover a prefix of the text, in order. The uncovered tail is
            // appended unstyled so the coloured text is as long as the input. For example, with 12
            // characters of text and 9 covered, the last 3 are added with the default style.
            if (totalLength != text.Length)
            {
                coloringString.AddItem(new SyntaxColoringItem(text.Substring(totalLength, text.Length - totalLength), TextEditorStyling.DefaultStyle));
            }

            return coloringString;
        }

        public override ErrorCollection CheckForErrors(string text)
        {
            // Text that yields no query object is reported as having no errors.
            var oqlQuery = OqlQuery.FromString(text);
            if (oqlQuery == null)
            {
                return new ErrorCollection();
            }

            // Post-processing against the context has to run before the check, so the errors are
            // found on the processed query.
            oqlQuery.PostProcess(context);
            return oqlQuery.CheckForErrors(context);
        }

        // The WinForms text editor (029's TextEditorControl, the data set editor's query box) takes the language through
        // the Utility.TextEditor interface: the same completion, colouring and checks, in that editor's types.
        Zenranix.Modeler.Utility.TextEditor.AutoCompleteInfo Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage.GetAutoCompletionInfo(string text, int cursor, int selectionLength)
        {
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

        Zenranix.Modeler.Utility.TextEditor.ErrorCollection Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage.CheckForErrors(string text) =>
            Zenranix.Modeler.Microflows.Expressions.MicroflowExpressionLanguage.ToEditorErrors(CheckForErrors(text));
    }
}
