/*
 * Holds an ordered list of styled text runs and turns it into an RTF document with one color table
 * entry for each distinct color. Each run becomes a group carrying its font control words and
 * color index, and neighbouring runs of equal style are merged into one group.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.TextEditors;

public class SyntaxColoringString
{
    public List<SyntaxColoringItem> Items { get; }

    public SyntaxColoringString()
    {
        Items = new List<SyntaxColoringItem>();
    }

    public void AddItem(SyntaxColoringItem item)
    {
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }

        Items.Add(item);
    }

    /// <summary>
    /// Font size is given in half-points, so Windows gets 10 pt and other platforms 13 pt. For
    /// example, runs "a" red, "b" red and "c" blue give color entries red then blue and the groups
    /// {\cf0 ab} and {\cf1 c}; addExtraNewLine adds a trailing \line before the closing brace.
    /// </summary>
    public string ToRichText(bool addExtraNewLine = true)
    {
        var sb = new StringBuilder();
        var colors = new List<SyntaxColoringStyle>();
        foreach (var i in Items)
        {
            if (!colors.Contains(i.Style))
            {
                colors.Add(i.Style);
            }
        }

        sb.Append("{\\rtf1\\ansi\\deff0");
        sb.Append("{\\fonttbl{\\f0 Courier New;}}");
        sb.Append("{\\colortbl");
        // Styles that differ only in font flags share one color entry; \cf uses the entry's
        // position in this list.
        var colorsList = new List<Color>();
        foreach (var coloringStyle in colors)
        {
            var color = coloringStyle.Color;
            if (!colorsList.Contains(color))
            {
                colorsList.Add(color);
                sb.AppendFormat(@"\red{0}\green{1}\blue{2};", color.Rb, color.Gb, color.Bb);
            }
        }
        sb.Append(RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "}\\fs20" : "}\\fs26");
        for (var index = 0; index < Items.Count; index++)
        {
            var item = Items[index];
            sb.Append("{");
            AppendFontStyle(sb, item.Style.SyntaxFontStyle);
            sb.AppendFormat(@"\cf{0} ", colorsList.IndexOf(item.Style.Color));
            sb.Append(EscapeForRtf(item.Text));

            while (index + 1 < Items.Count && Items[index + 1].Style.Equals(item.Style))
            {
                sb.Append(EscapeForRtf(Items[++index].Text));
            }

            sb.Append("}");
        }

        if (addExtraNewLine)
        {
            sb.Append(@"\line ");
        }
        sb.Append("}");

        return sb.ToString();
    }

    private static string EscapeForRtf(string text)
    {
        // Backslashes are escaped first so that the backslashes added for braces and paragraphs
        // are not doubled; carriage returns are dropped and each newline becomes \par.
        var backslashEscaped = text
                               .Replace("\\", "\\\\")
                               .Replace("{", "\\{")
                               .Replace("}", "\\}")
                               .Replace("\r", "")
                               .Replace("\n", "\\par ");

        var jp = new StringBuilder();

        foreach (var c in backslashEscaped)
        {
            if (c > 127)
            {
                jp.Append($"\\u{(int)c}?"); // "?" is the replacement character for unknown chars in RTF,
                                            // so we provide that just in case certain characters don't render correctly
            }
            else
            {
                jp.Append(c);
            }
        }

        return jp.ToString();
    }

    /// <summary>
    /// Appends control words with no separator; the \cf word that follows ends with the space
    /// before the text, so Bold and Italic yield \b\i\cf0 followed by that space.
    /// </summary>
    private static void AppendFontStyle(StringBuilder sb, SyntaxFontStyle syntaxFontStyle)
    {
        if ((syntaxFontStyle & SyntaxFontStyle.Bold) != 0)
        {
            sb.Append("\\b");
        }

        if ((syntaxFontStyle & SyntaxFontStyle.Italic) != 0)
        {
            sb.Append("\\i");
        }

        if ((syntaxFontStyle & SyntaxFontStyle.Strikeout) != 0)
        {
            sb.Append("\\strike");
        }

        if ((syntaxFontStyle & SyntaxFontStyle.Underline) != 0)
        {
            sb.Append("\\ul");
        }
    }
}
