/*
 * Holds a sequence of text fragments, each paired with a coloring style, and turns them into an
 * RTF document. ToRichText first collects the distinct styles and writes a colour table with one
 * entry per distinct colour. It then emits each run of adjacent items that share a style as one
 * group carrying font-style flags and a colour index. Fragment text is escaped for RTF braces,
 * backslashes, line breaks and characters above 127 before it is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// Pairs a text fragment with its style. Both are required, so ToRichText can read Text and
    /// Style without null checks.
    /// </summary>
    public class SyntaxColoringItem
    {
        private readonly string text;
        private readonly SyntaxColoringStyle style;

        public SyntaxColoringItem(string text, SyntaxColoringStyle style)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }
            
            this.text = text;
            this.style = style;
        }
        
        public string Text => text;
        
        public SyntaxColoringStyle Style => style;
    }
    
    public class SyntaxColoringString
    {
        /// <summary>
        /// This is the mutable list itself, so items added directly to it skip the null check in
        /// AddItem.
        /// </summary>
        public List<SyntaxColoringItem> Items { get; }

        public SyntaxColoringString()
        {
            Items = new List<SyntaxColoringItem>();    
        }
        
        public void AddItem(SyntaxColoringItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            
            Items.Add(item);
        }

        /// <summary>
        /// Writes a header with Courier New as font 0 and size fs20 (10 point, since fs counts
        /// half-points), and ends with a line break and the closing brace.
        /// </summary>
        internal string ToRichText()
        {
            var sb = new StringBuilder();
            // Distinct styles in first-seen order. Contains relies on the style's Equals.
            var styles = new List<SyntaxColoringStyle>();
            foreach (var item in Items)
            {
                if (!styles.Contains(item.Style))
                {
                    styles.Add(item.Style);
                }
            }
            
            sb.Append(@"{\rtf1\ansi\deff0");
            sb.Append(@"{\fonttbl{\f0 Courier New;}}");
            sb.Append(@"{\colortbl");
            // Colour table entries are written in this list's order, so an item's \cf index is its
            // colour's position here. For example, styles red, blue and red-bold give [red, blue],
            // and the red-bold item gets \cf0.
            var colors = new List<Color>();
            foreach (var style in styles)
            {
                var color = style.Color;
                if (!colors.Contains(color))
                {
                    colors.Add(color);
                    sb.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
                }
            }
            
            sb.Append(@"}\fs20");
            for(int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                sb.Append("{");
                // The flags are written inside the group's braces, so they apply only to this
                // group.
                AppendFontStyle(sb, item.Style.FontStyle);
                sb.AppendFormat(@"\cf{0} ", colors.IndexOf(item.Style.Color));
                sb.Append(EscapeForRtf(item.Text));

                // Folds following items with an equal style into the current group. Advancing i
                // here makes the outer loop resume after the merged run, so styles A, A, B produce
                // two groups.
                while (i + 1 < Items.Count && Items[i + 1].Style.Equals(item.Style))
                {
                    sb.Append(EscapeForRtf(Items[++i].Text));
                }

                sb.Append("}");
            }

            sb.Append(@"\line }");

            return sb.ToString();
        }

        private static string EscapeForRtf(string text)
        {
            // Backslashes are escaped first so that the backslashes added for braces and \line are
            // not doubled. Carriage returns are dropped and each newline becomes \line.
            var escapedText = text
                .Replace(@"\", @"\\")
                .Replace("{", @"\{")
                .Replace("}", @"\}")
                .Replace("\r", "")
                .Replace("\n", @"\line ");

            var finalSb = new StringBuilder();
            for (var i = 0; i < escapedText.Length; i++)
            {
                if (escapedText[i] > 127)
                {
                    finalSb.Append(@"\ud{\u" + (int)escapedText[i] + "}");
                }
                else
                {
                    finalSb.Append(escapedText[i]);
                }
            }

            return finalSb.ToString();
        }

        /// <summary>
        /// Each set flag adds its own control word, so bold plus italic yields \b\i. The space
        /// after the \cf word that follows separates these words from the text.
        /// </summary>
        private static void AppendFontStyle(StringBuilder sb, FontStyle fontStyle)
        {
            if ((fontStyle & FontStyle.Bold) != 0)
            {
                sb.Append(@"\b");
            }

            if ((fontStyle & FontStyle.Italic) != 0)
            {
                sb.Append(@"\i");
            }

            if ((fontStyle & FontStyle.Strikeout) != 0)
            {
                sb.Append(@"\strike");
            }

            if ((fontStyle & FontStyle.Underline) != 0)
            {
                sb.Append(@"\ul");
            }
        }
    }
}
