namespace Zenranix.Modeler.Theming;

/// <summary>
/// The colours the WPF/WinForms styles (Styling) use: fixed values, mapped alike for each theme.
/// </summary>
internal class ColorThemeCommon : ColorThemeBase
{
    private readonly Theme theme;

    public ColorThemeCommon(Theme theme)
    {
        this.theme = theme;
    }

    protected override Theme Theme => theme;

    public void Init()
    {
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
        this[ColorScheme.Background.Transparent] = new ColorSchemeValue("#000000").WithOpacity(0);
        this[ColorScheme.Background.Banner] = new ColorSchemeValue("#0A1325");

        this[ColorScheme.Border.Button] = new ColorSchemeValue("#ADADAD");
        this[ColorScheme.Border.Default] = new ColorSchemeValue("#E1E1E1");
        this[ColorScheme.Border.ToolbarButtonHighlight] = new ColorSchemeValue("#6593CF");
        this[ColorScheme.Border.ToolbarSeparator] = new ColorSchemeValue("#ECEBEC");

        this[ColorScheme.Text.Accent] = midnight90;
        this[ColorScheme.Text.Light] = white;
        this[ColorScheme.Text.Primary] = new ColorSchemeValue("#000000");
        this[ColorScheme.Text.Secondary] = new ColorSchemeValue("#767676");
        this[ColorScheme.Text.SuppressedPerformanceBotRecommendation] = new ColorSchemeValue("#979797");
    }
}
