/*
 * Immutable piece of template text, tagged with what the tokenizer recognized it as; the debugger
 * and ToString show both.
 */
using System.Diagnostics;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows;

[DebuggerDisplay("{Text, Type}")]
public readonly struct Token
{
    public Token(string text, TokenType type)
    {
        Text = text;
        Type = type;
    }

    public string Text { get; }

    public TokenType Type { get; }

    public override string ToString() => $"{Text}, {Type}";
}
