/*
 * Registers the named styles the text editor uses for its framed panel, rich text area,
 * single-line mode, auto-completion popup and errors grid. It also holds the sizes, fonts and
 * theme colors that the editor and its auto-completion list draw with. Font family, size and item
 * top padding depend on whether the process runs on Windows. The color and syntax-style properties
 * read the color scheme on every access, so each call returns a fresh value reflecting the current
 * theme.
 */
using System.Runtime.InteropServices;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Controls.TextEditors;

[StylesInitializer(int.MaxValue)] //Should be the last control created, since all controls can contain text editors.
public static class TextEditorStyling
{
    public const string TEXT_EDITOR_TEXT_BOX_PANEL_STYLE = "TextEditorTextBoxPanelStyle";
    public const string TEXT_EDITOR_TEXT_BOX_STYLE = "TextEditorTextBoxStyle";
    public const string TEXT_EDITOR_ERRORS_GRID_STYLE = "TextEditorErrorsGridStyle";
    public const string TEXT_EDITOR_SINGLE_LINE_STYLE = "TextEditorSingleLineStyle";

    public const int SINGLE_LINE_EDITOR_PADDING_VERTICAL = 2;
    public const int SINGLE_LINE_EDITOR_PADDING_HORIZONTAL = 6;

    internal const string AUTO_COMPLETION_SCROLLABLE_STYLE = "AutoCompletionScrollableStyle";
    internal static readonly string AutoCompletionItemFontFamily = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Segoe UI" : "Courier New";
    internal static readonly int AutoCompletionItemFontTopPadding = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? 2 : 0;
    internal static readonly int AutoCompletionItemFontSize = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? 9 : 12;
    internal const int AUTO_COMPLETION_ITEM_HEIGHT = 20;
    internal const int AUTO_COMPLETION_ITEM_IMAGE_HEIGHT = 15;
    internal const int AUTO_COMPLETION_ITEM_PADDING = 2;
    internal const int AUTO_COMPLETION_ITEM_SPACE_BETWEEN_CAPTION_AND_TYPE_INFO = 20;
    internal const int AUTO_COMPLETION_ITEM_TRAILING_SPACE = 17;
    internal const int AUTO_COMPLETION_INITIAL_WIDTH = 750;
    internal const int AUTO_COMPLETION_POPUP_HEIGHT = 237;

    private static readonly string textEditorFontFamily = "Courier New";
    /// <summary>
    /// The editor text size differs by platform while its family stays fixed, unlike the completion
    /// items, whose family also varies.
    /// </summary>
    private static readonly int textEditorFontSize = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? 10 : 13;

    /// <summary>
    /// Each syntax style is a new instance per access; only keywords are bold.
    /// </summary>
    public static SyntaxColoringStyle DefaultStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextDefault);

    public static SyntaxColoringStyle LiteralStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextLiteral);

    public static SyntaxColoringStyle KeywordStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextKeyword, SyntaxFontStyle.Bold);

    public static SyntaxColoringStyle IdentifierStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextIdentifier);

    public static SyntaxColoringStyle VariableStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextVariable);

    public static SyntaxColoringStyle FunctionStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextFunction);

    public static SyntaxColoringStyle RuntimeTokenStyle => new SyntaxColoringStyle(ColorScheme.Controls.TextEditor.TextRuntimeToken);

    public static Color AutoCompletionListItemBackground => ColorScheme.Controls.TextEditor.AutoCompletionList.ItemBackground;

    public static Color AutoCompletionListSelectedBackground => ColorScheme.Controls.TextEditor.AutoCompletionList.Selection;

    public static Color AutoCompletionListBackground => ColorScheme.Controls.TextEditor.AutoCompletionList.Background;

    public static Color AutoCompletionListText => ColorScheme.Controls.TextEditor.AutoCompletionList.Text;

    /// <summary>
    /// Both type-info colors are the same as the item text color.
    /// </summary>
    public static Color AutoCompletionListTypeInfoText => AutoCompletionListText;

    public static Color AutoCompletionListTypeInfoEmphasizedText => AutoCompletionListText;

    public static Color AutoCompletionListBorder => ColorScheme.Controls.TextEditor.AutoCompletionList.Border;

    public static void Init()
    {
        Style.Add<Panel>(TEXT_EDITOR_TEXT_BOX_PANEL_STYLE, panel =>
        {
            // The panel's 1-pixel padding exposes its background around the content, so the border
            // color shows as a frame.
            panel.Padding = 1;
            panel.BackgroundColor = ColorScheme.Controls.TextBox.BorderDefault;
        });

        Style.Add<RicherEtoTextArea>(TEXT_EDITOR_TEXT_BOX_STYLE, textArea =>
        {
            textArea.Font = new Font(textEditorFontFamily, textEditorFontSize);
            textArea.BackgroundColor = ColorScheme.Controls.TextEditor.Background;
            textArea.Wrap = false;
        });

        // The single-line name is registered for two types. On the rich text area it stops Return
        // from being accepted and sets a 20-pixel height. On TextEditor itself, it is the style
        // that TextEditor.Multiline assigns when set to false.
        Style.Add<RicherEtoTextArea>(TEXT_EDITOR_SINGLE_LINE_STYLE, textArea =>
        {
            textArea.AcceptsReturn = false;
            textArea.Height = 20;
        });

        Style.Add<TextEditor>(TEXT_EDITOR_SINGLE_LINE_STYLE, textEditor =>
        {
            textEditor.Height = 24;
        });

        Style.Add<Scrollable>(AUTO_COMPLETION_SCROLLABLE_STYLE, scrollable =>
        {
            scrollable.BackgroundColor = AutoCompletionListBackground;
            scrollable.Height = AUTO_COMPLETION_POPUP_HEIGHT;
        });

        Style.Add<Grid<Error>>(TEXT_EDITOR_ERRORS_GRID_STYLE, grid =>
        {
            // The errors grid keeps a fixed 110-pixel height, so in TextEditor the text field gets
            // the remaining space.
            grid.Height = 110;
        });
    }
}
