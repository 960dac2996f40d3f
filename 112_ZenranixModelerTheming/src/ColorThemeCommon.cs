/*
 * Fills a theme's colour table with fixed hex values, keyed by ColorScheme entries, through the
 * indexer the class inherits from ColorThemeBase. The constructor only stores the theme for the
 * Theme override. Nothing is set until Init runs, and Init never reads that theme, so every theme
 * gets the same values. Several keys are given one shared ColorSchemeValue instance. One key
 * depends on Styling.UseLegacyStyles as it stands when Init runs.
 */
namespace Zenranix.Modeler.Theming;

/// <summary>
/// The colours the WPF/WinForms styles (Styling) and the main window, status bar and notification
/// stylings use: fixed values, mapped alike for each theme.
/// </summary>
internal class ColorThemeCommon : ColorThemeBase
{
    /// <summary>
    /// Held only to answer the Theme override; Init assigns the same values whatever theme is
    /// stored here.
    /// </summary>
    private readonly Theme theme;

    public ColorThemeCommon(Theme theme)
    {
        this.theme = theme;
    }

    protected override Theme Theme => theme;

    /// <summary>
    /// Every assignment goes through the base indexer with newly built ColorSchemeValue objects, so
    /// calling Init again writes every key once more with new instances.
    /// </summary>
    public void Init()
    {
        // These three locals are each assigned to more than one key, so those keys share one
        // object. white goes to CommonColors.White, Background.Light and Text.Light; zenranixGray
        // goes to the tabbed editor, toolbar and tool window backgrounds; midnight90 goes to
        // CommonColors.Midnight90, Text.Accent and Text.StatusBar.
        var white = new ColorSchemeValue("#FFFFFF");
        var zenranixGray = new ColorSchemeValue("#EEEEEE");
        var midnight90 = new ColorSchemeValue("#232B3B");

        this[ColorScheme.CommonColors.Blue3] = new ColorSchemeValue("#BFE7FC");
        this[ColorScheme.CommonColors.Midnight1] = new ColorSchemeValue("#FDFDFD");
        this[ColorScheme.CommonColors.Midnight5] = new ColorSchemeValue("#F3F3F4");
        this[ColorScheme.CommonColors.Midnight10] = new ColorSchemeValue("#E7E7E9");
        this[ColorScheme.CommonColors.Midnight50] = new ColorSchemeValue("#858992");
        this[ColorScheme.CommonColors.Midnight75] = new ColorSchemeValue("#474E5C");
        this[ColorScheme.CommonColors.Midnight90] = midnight90;
        this[ColorScheme.CommonColors.Midnight100] = new ColorSchemeValue("#0A1325");
        this[ColorScheme.CommonColors.White] = white;

        this[ColorScheme.Background.Disabled] = new ColorSchemeValue("#F0F0F0");
        this[ColorScheme.Background.Grid] = new ColorSchemeValue("#ABABAB");
        this[ColorScheme.Background.Highlight] = new ColorSchemeValue("#0B61CD");
        this[ColorScheme.Background.InactiveHighlight] = new ColorSchemeValue("#A0A0A0");
        this[ColorScheme.Background.Light] = white;
        this[ColorScheme.Background.TabbedEditor] = zenranixGray;
        this[ColorScheme.Background.Toolbar] = zenranixGray;
        this[ColorScheme.Background.ToolbarButtonHighlight] = new ColorSchemeValue("#C7E4FE");
        this[ColorScheme.Background.ToolWindow] = zenranixGray;
        // Built from black through WithOpacity(0), the only value in this method that is not taken
        // from a hex string alone.
        this[ColorScheme.Background.Transparent] = new ColorSchemeValue("#000000").WithOpacity(0);
        // Same hex as CommonColors.Midnight100 but its own instance, so the two keys do not share
        // an object.
        this[ColorScheme.Background.Banner] = new ColorSchemeValue("#0A1325");
        // Declared here rather than with the other shared locals. It backs DockControl, StatusBar
        // and Text.NotificationHeader but has no CommonColors key of its own.
        var midnight15 = new ColorSchemeValue("#DADCDE");
        this[ColorScheme.Background.DockControl] = midnight15;
        this[ColorScheme.Background.Notification] = new ColorSchemeValue("#111A2C");
        this[ColorScheme.Background.ProgressBar] = new ColorSchemeValue("#F1FCF1");
        this[ColorScheme.Background.StatusBar] = midnight15;
        this[ColorScheme.Background.StatusBarMouseDown] = new ColorSchemeValue("#C2C4C9");
        // Styling.UseLegacyStyles is read once, when Init runs: true gives the shared white and
        // false gives #CED0D3. Changing the flag later leaves this key as it was until Init is
        // called again.
        this[ColorScheme.Background.StatusBarMouseOver] = Styling.UseLegacyStyles ? white : new ColorSchemeValue("#CED0D3");
        this[ColorScheme.Background.ToolWindowBadge] = new ColorSchemeValue("#6C717C");
        this[ColorScheme.Background.ToolWindowBadgeHighlight] = new ColorSchemeValue("#D53047");

        // The background group here and the border group below list the same eight ActionActivity
        // names, so a new colour is added to both.
        this[ColorScheme.Background.ActionActivity.Blue] = new ColorSchemeValue("#DBE7F3");
        this[ColorScheme.Background.ActionActivity.Gray] = new ColorSchemeValue("#D7D7D7");
        this[ColorScheme.Background.ActionActivity.Green] = new ColorSchemeValue("#EAF7D9");
        this[ColorScheme.Background.ActionActivity.LightBlue] = new ColorSchemeValue("#DAEFFA");
        this[ColorScheme.Background.ActionActivity.Orange] = new ColorSchemeValue("#FEF0DD");
        this[ColorScheme.Background.ActionActivity.Purple] = new ColorSchemeValue("#EEDCFF");
        this[ColorScheme.Background.ActionActivity.Red] = new ColorSchemeValue("#FEE6E5");
        this[ColorScheme.Background.ActionActivity.Yellow] = new ColorSchemeValue("#FEFBD9");

        this[ColorScheme.Border.ActionActivity.Blue] = new ColorSchemeValue("#87B0D7");
        this[ColorScheme.Border.ActionActivity.Gray] = new ColorSchemeValue("#888888");
        this[ColorScheme.Border.ActionActivity.Green] = new ColorSchemeValue("#BBE581");
        this[ColorScheme.Border.ActionActivity.LightBlue] = new ColorSchemeValue("#82CAED");
        this[ColorScheme.Border.ActionActivity.Orange] = new ColorSchemeValue("#FCCD8E");
        this[ColorScheme.Border.ActionActivity.Purple] = new ColorSchemeValue("#C789FF");
        this[ColorScheme.Border.ActionActivity.Red] = new ColorSchemeValue("#FAABA9");
        this[ColorScheme.Border.ActionActivity.Yellow] = new ColorSchemeValue("#F7E403");

        this[ColorScheme.Border.Button] = new ColorSchemeValue("#ADADAD");
        this[ColorScheme.Border.Default] = new ColorSchemeValue("#E1E1E1");
        this[ColorScheme.Border.ToolbarButtonHighlight] = new ColorSchemeValue("#6593CF");
        this[ColorScheme.Border.ToolbarSeparator] = new ColorSchemeValue("#ECEBEC");
        this[ColorScheme.Border.Selection] = new ColorSchemeValue("#0098EC");
        // The outline of what the mouse is over in the microflow editor, the same blue as a highlighted toolbar button.
        this[ColorScheme.Border.Hover] = new ColorSchemeValue("#6593CF");

        this[ColorScheme.Text.Accent] = midnight90;
        this[ColorScheme.Text.Light] = white;
        this[ColorScheme.Text.Primary] = new ColorSchemeValue("#000000");
        this[ColorScheme.Text.Secondary] = new ColorSchemeValue("#767676");
        this[ColorScheme.Text.SuppressedPerformanceBotRecommendation] = new ColorSchemeValue("#979797");
        this[ColorScheme.Text.StatusBar] = midnight90;
        this[ColorScheme.Text.NotificationHeader] = midnight15;
        // Same hex as the non-legacy StatusBarMouseOver value, yet a separate instance.
        this[ColorScheme.Text.NotificationMessage] = new ColorSchemeValue("#CED0D3");
        this[ColorScheme.Text.Deprecation] = new ColorSchemeValue("#FF778899");
        this[ColorScheme.Text.Highlight] = new ColorSchemeValue("#FFE35D");
        this[ColorScheme.Text.Note] = new ColorSchemeValue("#9A9A9A");
    }
}
