/*
 * Wraps a platform handler as a panel. Text, language, read-only and multiline state, selection
 * and error marking all forward to the handler, while TextChangedEvent is raised only through
 * RaiseTextChangedEvent. The owning editor supplies two callbacks, UpdateErrors and
 * InvokeDefaultFormButton, which stay null until set.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Controls.TextEditors;

[Handler(typeof(ITextEditorTextBoxHandler))]
internal class TextEditorTextBox : Panel
{
    public interface ITextEditorTextBoxHandler : Panel.IHandler, IContextMenuHost
    {
        string Text { get; set; }

        ITextEditorLanguage Language { get; set; }

        bool ReadOnly { get; set; }

        public bool Multiline { get; set; }

        void SelectRange(TextRange range);

        void MarkAsError(TextRange range);
    }

    public event Action<string>? TextChangedEvent;

    private ITextEditorTextBoxHandler Handler => (ITextEditorTextBoxHandler) base.Handler;

    public string Text
    {
        get => Handler.Text;
        set => Handler.Text = value;
    }

    public ITextEditorLanguage Language
    {
        get => Handler.Language;
        set => Handler.Language = value;
    }

    public bool ReadOnly
    {
        get => Handler.ReadOnly;
        set => Handler.ReadOnly = value;
    }

    public bool Multiline
    {
        get => Handler.Multiline;
        set => Handler.Multiline = value;
    }

    /// <summary>
    /// TextEditor assigns its error check and default-button method here when it creates this
    /// control.
    /// </summary>
    public Action<string> UpdateErrors { get; set; }

    public Func<bool> InvokeDefaultFormButton { get; set; }

    public void RaiseTextChangedEvent(string text)
    {
        TextChangedEvent?.Invoke(text);
    }

    public void SelectRange(TextRange range)
    {
        Handler.SelectRange(range);
    }

    public void MarkAsError(TextRange range)
    {
        Handler.MarkAsError(range);
    }
}
