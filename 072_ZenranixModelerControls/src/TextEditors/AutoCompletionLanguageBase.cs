/*
 * Base class for text editor languages that offer auto-completion. Subclasses supply the
 * tokenizer, the candidate lists, and the trigger and confirm character sets. This class works out
 * which text is being completed and whether a typed character opens or confirms completion. Both
 * decisions tokenize the whole text and look up the token at the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Controls.TextEditors;

public abstract class AutoCompletionLanguageBase : ITextEditorLanguage
{
    public abstract SyntaxColoringString GetSyntaxColoringString(string text);
    public abstract ErrorCollection CheckForErrors(string text);
    public abstract string ExpectedTypes { get; }
    protected abstract List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText);
    protected abstract IEnumerable<int> CompletableTokenTypes { get; }
    protected abstract IEnumerable<int> StringExpressionTokenTypes { get; }
    protected abstract IEnumerable<char> TriggerChars { get; }
    protected abstract IEnumerable<char> ConfirmCharsToKeep { get; }
    protected abstract IEnumerable<char> ConfirmCharsToDiscard { get; }
    protected abstract ITextTokenStream GetTokenStream(string text);
    /// <summary>
    /// Confirm chars are the kept and discarded sets combined; DiscardConfirmChar checks only the
    /// discard set.
    /// </summary>
    private IEnumerable<char> ConfirmChars => this.ConfirmCharsToKeep.Concat(this.ConfirmCharsToDiscard);

    /// <summary>
    /// The defaults are a range from the cursor and selection and an empty completion text. If the
    /// cursor sits in a completable token, the completion text is the part of the token before the
    /// cursor and the whole token becomes the range. Example: token "Length" starting at 10 with
    /// the cursor at 13 gives "Len" and a range covering all six characters.
    /// </summary>
    public virtual AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength)
    {
        var completionText = "";

        var range = TextRange.FromCursor(text, cursor, selectionLength);
        var tokenStream = this.GetTokenStream(text);
        var completableToken = tokenStream.GetTokenAtCursor(cursor, out var tokenStart);

        if (completableToken != null && this.CompletableTokenTypes.Contains(completableToken.Type))
        {
            completionText = completableToken.Text.Substring(0, cursor - tokenStart);
            range = new TextRange(completableToken.Line, completableToken.Column, completableToken.Text.Length);
        }

        // The cursor must lie within 0..text.Length, or Substring throws.
        var textBeforeCursor = text.Substring(0, cursor);
        var autoCompletionViewModels = this.GetAutoCompletionViewModels(textBeforeCursor, completionText);

        return new AutoCompleteInfo(autoCompletionViewModels, completionText, range);
    }

    public bool IsTriggerChar(char c, string text, int cursor) => IsControlChar(this.TriggerChars, c, text, cursor);

    public bool IsConfirmChar(char c, string text, int cursor) => IsControlChar(this.ConfirmChars, c, text, cursor);

    public bool DiscardConfirmChar(char c) => this.ConfirmCharsToDiscard.Contains(c);

    /// <summary>
    /// Inside a string-expression token no character counts as a control char, so typing there
    /// never triggers or confirms completion.
    /// </summary>
    private bool IsControlChar(IEnumerable<char> controlChars, char currentChar, string text, int cursor)
    {
        var completableToken = this.GetTokenStream(text).GetTokenAtCursor(cursor);
        if (completableToken != null && this.StringExpressionTokenTypes.Contains(completableToken.Type))
        {
            return false;
        }

        return controlChars.Contains(currentChar);
    }
}
