/*
 * Immutable pairing of a text run with the style it is drawn in; SyntaxColoringString keeps these
 * in order.
 */
using System;

namespace Zenranix.Modeler.Controls.TextEditors;

public class SyntaxColoringItem
{
    private readonly string text;
    private readonly SyntaxColoringStyle style;

    /// <summary>
    /// Both arguments are required; a null throws.
    /// </summary>
    public SyntaxColoringItem(string text, SyntaxColoringStyle style)
    {
        if (text == null)
        {
            throw new ArgumentNullException("text");
        }
        if (style == null)
        {
            throw new ArgumentNullException("style");
        }
        this.text = text;
        this.style = style;
    }

    public string Text => text;
    public SyntaxColoringStyle Style => style;
}
