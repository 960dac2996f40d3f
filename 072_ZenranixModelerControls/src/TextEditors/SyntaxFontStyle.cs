/*
 * Flag set of font styles for syntax coloring: Regular is zero, and Bold, Italic, Underline and
 * Strikeout are the bits 1, 2, 4 and 8, so Bold | Italic is 3.
 */
using System;

namespace Zenranix.Modeler.Controls.TextEditors
{
    [Flags]
    public enum SyntaxFontStyle
    {
        Regular = 0,
        Bold = 1 << 0,
        Italic = 1 << 1,
        Underline = 1 << 2,
        Strikeout = 1 << 3,
    }
}
