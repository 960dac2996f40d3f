using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// The syntax colouring styles of the text editor languages (microflow expressions, XPath, OQL, string
    /// templates), one per token kind, in the text editor colours of the current theme. Each read builds a new
    /// style, so it follows a change of theme.
    /// </summary>
    public static partial class StyleSheet
    {
        public static SyntaxColoringStyle DefaultStyle => Style(ColorScheme.Controls.TextEditor.TextDefault);

        public static SyntaxColoringStyle LiteralStyle => Style(ColorScheme.Controls.TextEditor.TextLiteral);

        public static SyntaxColoringStyle KeywordStyle => Style(ColorScheme.Controls.TextEditor.TextKeyword, FontStyle.Bold);

        public static SyntaxColoringStyle IdentifierStyle => Style(ColorScheme.Controls.TextEditor.TextIdentifier);

        public static SyntaxColoringStyle VariableStyle => Style(ColorScheme.Controls.TextEditor.TextVariable);

        public static SyntaxColoringStyle FunctionStyle => Style(ColorScheme.Controls.TextEditor.TextFunction);

        public static SyntaxColoringStyle RuntimeTokenStyle => Style(ColorScheme.Controls.TextEditor.TextRuntimeToken);

        private static SyntaxColoringStyle Style(ColorSchemeColor color, FontStyle fontStyle = FontStyle.Regular)
        {
            return new SyntaxColoringStyle(((Eto.Drawing.Color)color).ToLegacy(), fontStyle);
        }
    }
}
