/*
 * Provides syntax colouring and auto-completion for a URL template editor bound to a document that
 * has a URL. UrlLexer splits the text into typed tokens using the document's parsed URL, and each
 * token type selects a style. Completion looks at the text before the cursor. After an open brace
 * it offers the document's unused parameters. After brace, name and slash it offers attributes of
 * that parameter's entity. Otherwise it offers brace-prefixed parameters to insert. Error checking
 * reports nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using MoreLinq;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Core.View.UrlForm
{
    public class UrlLanguage : AutoCompletionLanguageBase
    {
        /// <summary>
        /// Matches text ending in an open brace and a partial word; group 1 is that word, e.g.
        /// "/a/{ord" gives "ord". A slash after the word makes it fail, because \w excludes '/'.
        /// </summary>
        private static readonly Regex inParameterSectionRegex = new Regex(@".*\{(\w*)$");
        /// <summary>
        /// Group 1 is the parameter name and group 2 the partial attribute, e.g. "{order/Na" gives
        /// "order" and "Na".
        /// </summary>
        private static readonly Regex inAttributeSectionRegex = new Regex(@".*\{(\w*)\/(\w*)$");
        private const string ALL_CHARS = "qwertyuiopasdfghjklzxcvbnm1234567890";

        /// <summary>
        /// Completion opens on the brace and slash delimiters and on any ASCII letter or digit in
        /// either case.
        /// </summary>
        protected override IEnumerable<char> TriggerChars { get; } = new List<char>{'{', '/', '}'}.Concat(ALL_CHARS.ToCharArray()).Concat(ALL_CHARS.ToUpper().ToCharArray());

        protected override IEnumerable<char> ConfirmCharsToKeep { get; } = new List<char>();

        protected override IEnumerable<char> ConfirmCharsToDiscard { get; } = new List<char>{'\n', '\t'};

        protected override IEnumerable<int> CompletableTokenTypes { get; } = new List<int> {2, 4};

        protected override IEnumerable<int> StringExpressionTokenTypes { get; } = new List<int>(new int[] { });

        public UrlLanguage(IHasUrl document)
        {
            Document = document;
        }

        private IHasUrl Document { get; }
        
        public override SyntaxColoringString GetSyntaxColoringString(string text)
        {
            SyntaxColoringString syntaxColoringString = new SyntaxColoringString();
            
            foreach (ITextToken token in GetTokenStream(text))
            {
                SyntaxColoringStyle styleToUse = TextEditorStyling.DefaultStyle;

                // Token types 0 and 3 share the literal style; any type not listed keeps the
                // default style.
                switch (token.Type)
                {
                    case 0:
                    case 3:
                        styleToUse = TextEditorStyling.LiteralStyle;
                        break;
                    case 1:
                        styleToUse = TextEditorStyling.DefaultStyle;
                        break;
                    case 2:
                        styleToUse = TextEditorStyling.IdentifierStyle;
                        break;
                    case 4:
                        styleToUse = TextEditorStyling.VariableStyle;
                        break;
                }
                
                syntaxColoringString.AddItem(new SyntaxColoringItem(token.Text, styleToUse));
            }

            return syntaxColoringString;
        }

        public override AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength)
        {
            // The cursor must lie within 0..text.Length, or Substring throws.
            var textBeforeCursor = text.Substring(0, cursor);
            // The remainder is read from the stored Document.Url at the cursor offset, not from
            // text; it is empty when the offset exceeds the URL length.
            var textAfterCursor = (textBeforeCursor.Length <= Document.Url.Length) ? Document.Url[textBeforeCursor.Length..] : "";

            if (text == "") return GetEmptyParameterAutoCompletionInfo(textBeforeCursor, text);

            // Suggest parameter.
            var inParameterSection = inParameterSectionRegex.Match(textBeforeCursor);
            // Tried before the attribute pattern. Text such as "{order/" fails this pattern and
            // falls through to the attribute check.
            if (inParameterSection.Success) return GetParameterAutoCompletionInfo(inParameterSection, textAfterCursor, textBeforeCursor);

            // Suggest attribute.
            var inAttributeSection = inAttributeSectionRegex.Match(textBeforeCursor);
            if (inAttributeSection.Success) return this.GetAttributeAutoCompletionInfo(inAttributeSection, textBeforeCursor, textAfterCursor, inParameterSection);

            return GetEmptyParameterAutoCompletionInfo(textBeforeCursor, text);
        }

        private AutoCompleteInfo GetAttributeAutoCompletionInfo(Match inAttributeSection, string textBeforeCursor, string textAfterCursor, Match inParameterSection)
        {
            var parameterName = inAttributeSection.Groups[1].Value;
            // If the parameter is not found or its entity type does not resolve, the list of
            // attributes is empty.
            var parameter = ((ICallableDocument) Document).GetParameters().FirstOrDefault(p => p.Name == parameterName);
            var attributes = parameter?.Type.EntityId.Resolve(parameter)?.GetAttributes(includeInherited: true, includeCalculated: true, includeUnpersistable: true) ?? new List<IAttr>();
            // Keeps attributes that start with the typed prefix and whose data type kind is
            // allowed in URLs. An empty prefix also adds Id.
            var suggestions = attributes
                .Where(a => a.Name.StartsWith(inAttributeSection.Groups[2].Value))
                .Where(a => ParsedUrlContainer.AllowedTypes.Contains(a.Type.GetDataType().Kind))
                .Select(a => new AutoCompleteViewModel(a.Name, EtoIcons.Attribute))
                .Concat(inAttributeSection.Groups[2].Value == "" ? new[] { new AutoCompleteViewModel("Id", EtoIcons.Attribute) } : Array.Empty<AutoCompleteViewModel>())
                .ToList();
            // When the prefix already names an attribute, it is also offered with the closing
            // brace, e.g. "Name}".
            if (attributes.Any(a => a.Name == inAttributeSection.Groups[2].Value))
            {
                suggestions.Add(new AutoCompleteViewModel(inAttributeSection.Groups[2].Value + "}", EtoIcons.Attribute));
            }

            // MoreLinq's TakeUntil includes the slash it stops at. For "{order/Na", 3 characters
            // are counted, giving start 9-3+1=7, the index of 'N'.
            int startIndex = textBeforeCursor.Length - textBeforeCursor.Reverse().TakeUntil(c => c == '/').Count() + 1;
            // Typed prefix length plus the characters up to the next brace. For "{order/Na"
            // followed by "me}", this gives 2+2=4, the length of "Name".
            int endIndex = textBeforeCursor.Length - startIndex + textAfterCursor.TakeWhile(c => c != '}').Count();
            var textRange = new TextRange(1, startIndex, endIndex);
            
            // inParameterSection did not match on this path, so its group value is an empty
            // string.
            return new AutoCompleteInfo(suggestions, inParameterSection.Groups[1].Value, textRange);
        }

        private AutoCompleteInfo GetParameterAutoCompletionInfo(Match inParameterSection, string textAfterCursor, string textBeforeCursor)
        {
            // Segments that are not parameters map to an empty name.
            var usedParameters = Document.ParsedUrlContainer.ParsedUrl.Select(p => (p as IParameterRouteSegment)?.UrlParameter?.Name ?? "");
            var suggestions = ((ICallableDocument) Document).GetParameters()
                .Where(p => p.Name.StartsWith(inParameterSection.Groups[1].Value))
                .Where(p =>
                {
                    // Excludes parameters already in the URL. Keeps primitives of an allowed kind,
                    // or entities that resolve and are persistable.
                    if (usedParameters.Contains(p.Name)) return false;
                    if (p.Type.IsPrimitive && ParsedUrlContainer.AllowedTypes.Contains(p.Type.Kind)) return true;
                    return p.Type.EntityId.Resolve(p)?.Persistable ?? false;
                })
                .Select(p => new AutoCompleteViewModel(p.Name, EtoIcons.Parameter))
                .ToList();
            // On an exact name match, offers "name/" for attribute access and "name}" to close,
            // each skipped if the following text already starts with that character.
            if (((ICallableDocument) Document).GetParameters().Any(p => p.Name == inParameterSection.Groups[1].Value)) 
            {
                if(!textAfterCursor.StartsWith('/')) suggestions.Add(new AutoCompleteViewModel(inParameterSection.Groups[1].Value + "/", EtoIcons.Attribute));
                if(!textAfterCursor.StartsWith('}')) suggestions.Add(new AutoCompleteViewModel(inParameterSection.Groups[1].Value + "}", EtoIcons.Parameter));
            }
            
            // Same scan back to the brace: for "/a/{ord", 4 characters are counted, giving start
            // 7-4+1=4, the index of 'o'.
            int startIndex = textBeforeCursor.Length - textBeforeCursor.Reverse().TakeUntil(c => c == '{').Count() + 1;
            // The word length runs up to the next slash or closing brace after the cursor.
            int endIndex = textBeforeCursor.Length - startIndex + textAfterCursor.TakeWhile(c => c != '/' && c != '}').Count();
            var textRange = new TextRange(1, startIndex, endIndex);
            
            return new AutoCompleteInfo(suggestions, inParameterSection.Groups[1].Value, textRange);
        }

        private AutoCompleteInfo GetEmptyParameterAutoCompletionInfo(string textBeforeCursor, string text)
        {
            // Used parameters come from parsing the full text here, not from the container's
            // stored ParsedUrl.
            var usedParameters = Document.ParsedUrlContainer.ParseUrlInContext(text).Select(p => (p as IParameterRouteSegment)?.UrlParameter?.Name ?? "");
            var suggestions = ((ICallableDocument) Document).GetParameters()
                .Where(p =>
                {
                    if (usedParameters.Contains(p.Name)) return false;
                    if (p.Type.IsPrimitive && ParsedUrlContainer.AllowedTypes.Contains(p.Type.Kind)) return true;
                    return p.Type.EntityId.Resolve(p)?.Persistable ?? false;
                })
                .Select(p => new AutoCompleteViewModel("{" + p.Name, EtoIcons.Parameter))
                .ToList();
            // A zero-length range at the cursor, so the chosen "{name" is inserted and nothing is
            // replaced.
            var textRange = new TextRange(1, textBeforeCursor.Length, 0);
            return new AutoCompleteInfo(suggestions, "", textRange);
        }

        protected override ITextTokenStream GetTokenStream(string text)
        {
            return new UrlLexer(text, Document.ParsedUrlContainer);
        }

        public override ErrorCollection CheckForErrors(string text)
        {
            // Never reports errors; the collection is always new and empty.
            return new ErrorCollection();
        }

        public override string ExpectedTypes => string.Empty;
    }
}
