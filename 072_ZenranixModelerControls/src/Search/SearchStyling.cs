/*
 * Registers the named Eto styles that size and lay out the search box. The box height follows its
 * Size, and the inner text box loses its border and auto-select. The icon and clear-button panels
 * get size-dependent padding. Padding and the text box background depend on where the control sits
 * in its parent hierarchy, so those styles hook Load. The handlers walk two levels up to the
 * container or SearchBox, then unhook themselves so each runs once per control.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;
using Eto;

namespace Zenranix.Modeler.Controls.Search;

[StylesInitializer(int.MaxValue)]
internal static class SearchStyling
{
    public const string SEARCH_BOX_STYLE = "SearchBoxStyle";
    public const string SEARCH_BOX_LAYOUT_STYLE = "SearchBoxLayoutStyle";
    public const string SEARCH_BOX_TEXT_BOX_STYLE = "SearchBoxTextBoxStyle";

    public const string SEARCH_BOX_ICON_STYLE = "SearchBoxIconStyle";
    public const string SEARCH_BOX_SEARCH_ICON_STYLE = "SearchBoxSearchIconStyle";

    public const string SEARCH_BOX_CLEAR_BUTTON_PANEL_STYLE = "SearchBoxClearButtonPanelStyle";
    public const string SEARCH_BOX_CLEAR_BUTTON_STYLE = "SearchBoxClearButtonStyle";

    private const int SEARCH_BOX_HEIGHT_DEFAULT = 20;
    private const int SEARCH_BOX_HEIGHT_LARGE = 32;
    private const int SEARCH_BOX_TEXTBOX_HEIGHT = 18;

    public static void Init()
    {
        Style.Add<SearchBox>(SEARCH_BOX_STYLE, searchBox => {
            // Default gives 20 and Large gives 32; any other Size throws when the style is
            // applied.
            searchBox.Height = searchBox.Size switch {
                SearchBoxSize.Default => SEARCH_BOX_HEIGHT_DEFAULT,
                SearchBoxSize.Large   => SEARCH_BOX_HEIGHT_LARGE,
                _                     => throw new ArgumentOutOfRangeException()
            };
        });

        Style.Add<StackLayout>(SEARCH_BOX_LAYOUT_STYLE, stackLayout => {
            stackLayout.Orientation            = Orientation.Horizontal;
            stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
        });

        Style.Add<TextBox>(SEARCH_BOX_TEXT_BOX_STYLE, textBox => {
            textBox.AutoSelectMode = AutoSelectMode.Never;
            textBox.ShowBorder     = false;
            textBox.Height         = SEARCH_BOX_TEXTBOX_HEIGHT;
            // The style adds this handler and the handler removes itself, so a text box gets its
            // background copied on its first load only.
            textBox.Load          += OnTextBoxLoad;
        });

        Style.Add(SEARCH_BOX_CLEAR_BUTTON_STYLE, (CustomStateButton clearButton) => {
            clearButton.Size = IconSize.Normal.ToSize();
            clearButton.CornerRadius = 2;
            clearButton.ForAllStates(s => s.Image = EtoIcons.Close, applyToExcludedStates: true);
            clearButton.HoverState.BackgroundColor = ColorScheme.Controls.ToolBar.SearchBox.ButtonMouseOver;
        });

        Style.Add(SEARCH_BOX_ICON_STYLE, (ImageView imageView) => {
            imageView.Size = IconSize.Normal.ToSize();
        });

        Style.Add(SEARCH_BOX_SEARCH_ICON_STYLE, (Panel panel) => {
            panel.Load += OnSearchIconLoad;
        });

        Style.Add(SEARCH_BOX_CLEAR_BUTTON_PANEL_STYLE, (Panel panel) => {
            panel.Load += OnClearButtonLoad;
        });
    }

    private static void OnTextBoxLoad(object sender, EventArgs e)
    {
        var textBox = (TextBox)sender;
        // Assumes the text box sits two levels below the container whose background it copies; a
        // missing parent throws.
        var lineContainer = textBox.Parent.Parent;

        textBox.BackgroundColor = lineContainer.BackgroundColor;
        textBox.Load -= OnTextBoxLoad;
    }

    private static void OnSearchIconLoad(object sender, EventArgs e)
    {
        var panel = (Panel)sender;
        // The grandparent must be the SearchBox, or the cast throws. A Large box gets left padding
        // 6, so the panel's padding becomes (6, 1, 4, 1); a Default box gets (2, 1, 4, 1).
        var paddingLeft = ((SearchBox)panel.Parent.Parent).Size switch {
            SearchBoxSize.Default => 2,
            SearchBoxSize.Large   => 6,
            _                     => throw new ArgumentOutOfRangeException()
        };

        panel.Padding = new Padding(paddingLeft, 1, 4, 1);
        panel.Load -= OnSearchIconLoad;
    }

    private static void OnClearButtonLoad(object sender, EventArgs e)
    {
        var panel = (Panel)sender;
        // Mirrors the search icon panel, with the size-dependent gap on the right; for example, a
        // Large box gets (4, 1, 6, 1).
        var paddingRight = ((SearchBox)panel.Parent.Parent).Size switch {
            SearchBoxSize.Default => 2,
            SearchBoxSize.Large   => 6,
            _                     => throw new ArgumentOutOfRangeException()
        };

        panel.Padding = new Padding(4, 1, paddingRight, 1);
        panel.Load -= OnClearButtonLoad;
    }
}
