/*
 * Adapts the XPath constraint grammar to the generic auto-completing text editor, bound to one
 * IXPathConstraintContext. Tokens come from XPathParser and completion items from
 * XPathAutoCompletionParser. Error checking parses the text into an XPathConstraint, postprocesses
 * it and checks it against the context. The overridden properties give the base class token-type
 * sets, trigger characters and confirm characters. Equality and hashing follow the context alone,
 * so instances over equal contexts count as the same language.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    public class XPathConstraintLanguage : AutoCompletionLanguageBase
    {
        private readonly IXPathConstraintContext context;

        public XPathConstraintLanguage(IXPathConstraintContext context)
        {
            // A null context is rejected here, so the other members can dereference it directly.
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        protected override IEnumerable<int> CompletableTokenTypes => new[]
        {
            31,
            34,
            36,
            32,
            37,
            11,
            35
        };

        /// <summary>
        /// Both values listed here also appear in CompletableTokenTypes.
        /// </summary>
        protected override IEnumerable<int> StringExpressionTokenTypes => new[]
        {
            11,
            35
        };

        protected override IEnumerable<char> TriggerChars => new[]
        {
            '$',
            '/',
            '.',
            '[',
            '('
        };

        protected override IEnumerable<char> ConfirmCharsToKeep => new[]
        {
            '.',
            '/',
            ']',
            ' ',
            ')',
        };

        protected override IEnumerable<char> ConfirmCharsToDiscard => new[]
        {
            '\t'
        };

        protected override List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText)
        {
            // Suggestions depend only on the text before the cursor, which is parsed again on
            // every request; completionText plays no part.
            return XPathAutoCompletionParser.ParseConstraint(context, textBeforeCursor).GetAutoCompletionItems();
        }

        protected override ITextTokenStream GetTokenStream(string text)
        {
            return XPathParser.ParseTokenStream(text);
        }

        public override string ExpectedTypes { get; }

        public override SyntaxColoringString GetSyntaxColoringString(string text)
        {
            var result = new SyntaxColoringString();
            // This keeps a running total of the covered length, so that after the loop any text
            // the token stream did not cover can be detected.
            var totalTextLength = 0;
            foreach (var token in GetTokenStream(text))
            {
                totalTextLength += token.Text.Length;
                // Token types that are not listed in the switch keep the default style.
                var style = TextEditorStyling.DefaultStyle;
                switch (token.Type)
                {
                    case 6:
                    case 7:
                    case 8:
                    case 12:
                    case 13:
                    case 23:
                    case 24:
                        style = TextEditorStyling.KeywordStyle;
                        break;
                    case 9:
                    case 10:
                    case 11:
                    case 21:
                    case 35:
                        // A literal wrapped in '[% and %]' gets the runtime-token style. For
                        // example, '[%CurrentUser%]' is styled as a token, while 'abc' stays a
                        // literal.
                        if (token.Text.StartsWith("'[%") && token.Text.EndsWith("%]'"))
                        {
                            style = TextEditorStyling.RuntimeTokenStyle;
                        }
                        else
                        {
                            style = TextEditorStyling.LiteralStyle;
                        }

                        break;
                    case 1:
                    case 31:
                        // "id" is styled as a keyword. Names found among the context's functions
                        // get the function style, and anything else gets the identifier style.
                        if (token.Text == "id")
                        {
                            style = TextEditorStyling.KeywordStyle;
                        }
                        else if (context.Functions.ContainsKey(token.Text))
                        {
                            style = TextEditorStyling.FunctionStyle;
                        }
                        else
                        {
                            style = TextEditorStyling.IdentifierStyle;
                        }
                        break;

                    case 34:
                    case 36:
                        style = TextEditorStyling.IdentifierStyle;
                        break;

                    case 32:
                    case 37:
                        style = TextEditorStyling.VariableStyle;
                        break;
                }
                result.AddItem(new SyntaxColoringItem(token.Text, style));
            }

            // The uncovered characters are treated as one tail. For a 10-character text whose
            // tokens cover 8 characters, the last 2 characters are emitted as a single
            // default-styled item.
            if (totalTextLength != text.Length)
            {
                // This happens with skipped characters, they are escaped by the lexer instead of being put in the token stream
                result.AddItem(new SyntaxColoringItem(text.Substring(totalTextLength), TextEditorStyling.DefaultStyle));
            }
            return result;
        }

        public override ErrorCollection CheckForErrors(string text)
        {
            var xPathConstraint = XPathConstraint.FromString(text);
            // Text that does not parse into a constraint yields an empty error collection rather
            // than a parse error.
            if (xPathConstraint == null)
            {
                return new ErrorCollection();
            }

            // Postprocess has to run before CheckForErrors, the same order
            // RhsExpressionStateBuilder uses before Check.
            xPathConstraint.Postprocess(context);
            return xPathConstraint.CheckForErrors(context);
        }

        public override string ToString()
        {
            // The result shows the context entity when one is set, and otherwise the base type's
            // string.
            return context?.Entity == null ? base.ToString() : "XPathConstraintLanguage, ContextEntity = " + context.Entity;
        }

        public override bool Equals(object obj)
        {
            var otherXPathConstraintLanguage = obj as XPathConstraintLanguage;
            // A match needs an XPathConstraintLanguage, or a subclass, whose context Equals this
            // one. This is consistent with GetHashCode, which also uses only the context.
            return otherXPathConstraintLanguage != null && otherXPathConstraintLanguage.context.Equals(context);
        }

        public override int GetHashCode()
        {
            return context.GetHashCode();
        }
    }
}
