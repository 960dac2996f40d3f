/*
 * Builds the light colour theme as a ColorThemeBase subclass whose Init method writes one colour
 * into the inherited indexer for each ColorScheme key, area by area through the UI. The colours
 * come from ColorDefinitions, a private nested palette of static readonly ColorSchemeValue fields
 * made from hex strings, with faded shades derived from an earlier field by WithOpacity. Most keys
 * name a palette field directly. Four Toggle keys take a Blend of two fields, and some MxDock and
 * Notification text keys take the value their own key gives for Theme.Dark. No key is written
 * until a caller runs Init, and every palette field is set before Init first reads one.
 */
using System;

namespace Zenranix.Modeler.Theming;

/// <summary>
/// Light-theme colour table. It declares no constructor and no fields of its own, so none of the
/// assignments below exist until a caller runs Init.
/// </summary>
internal class ColorThemeLight : ColorThemeBase
{
    /// <summary>
    /// Reports which theme this table belongs to. The value is fixed as Theme.Light and reads no
    /// state, so it is the same before and after Init. Theme.Dark, used inside Init, names the
    /// other theme whose values a few keys here borrow.
    /// </summary>
    protected override Theme Theme => Theme.Light;

    /// <summary>
    /// Fills the table in one straight pass with no branches or loops, one indexer write per
    /// statement. Each right-hand side is one of three kinds: a ColorDefinitions field, a Blend of
    /// ZenranixGray with an _Opacity50 shade, or key.ValueForTheme(Theme.Dark). Many keys share one
    /// palette field, so editing a field in ColorDefinitions recolours every key that names it. To
    /// recolour a single key, point that key at a different field instead. Keys run from general
    /// backgrounds and text through dock chrome, controls and editors to dialogs.
    /// </summary>
    public void Init()
    {
        // Grey0 is "#FFFFFF", the first step of the grey ramp, and is the base surface colour for
        // most backgrounds in this method; Accent.Inverse and the breadcrumb bar take it too.
        // Breadcrumb links use Blue7, the same field as Text.Link.
        this[ColorScheme.Accent.Inverse] = ColorDefinitions.Grey0;
        this[ColorScheme.Breadcrumbs.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Breadcrumbs.LinkButtonDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Breadcrumbs.LinkButtonDisabled] = ColorDefinitions.Blue7;
        // Default and Popup surfaces are Grey0, while DropShadow takes Grey10 ("#0A1324"), the
        // darkest grey. Active selection uses Hex_0B61CD and falls back to the neutral Hex_A0A0A0
        // when the selection is inactive; Text.Selection below pairs Grey0 text with the active
        // colour.
        this[ColorScheme.Background.Default] = ColorDefinitions.Grey0;
        this[ColorScheme.Background.DropShadow] = ColorDefinitions.Grey10;
        this[ColorScheme.Background.Popup] = ColorDefinitions.Grey0;
        this[ColorScheme.Background.Selection] = ColorDefinitions.Hex_0B61CD;
        this[ColorScheme.Background.SelectionInactive] = ColorDefinitions.Hex_A0A0A0;
        // ZenranixGray (#EEEEEE) is also the base that the disabled Toggle colours are blended
        // onto.
        this[ColorScheme.Background.Tag] = ColorDefinitions.ZenranixGray;
        // Body text is Grey9 rather than Black; Black is kept for glyph icons. Text.Error uses
        // LegacyRed and Text.Warning uses Hex_FF8C00, and the Console group near the end names the
        // same two fields, so changing either field recolours both places. InfoWindow and
        // Selection text are Grey0 for use on dark or blue fills.
        this[ColorScheme.Text.Alternate] = ColorDefinitions.Midnight50;
        this[ColorScheme.Text.Default] = ColorDefinitions.Grey9;
        this[ColorScheme.Text.Error] = ColorDefinitions.LegacyRed;
        this[ColorScheme.Text.GlyphIcon] = ColorDefinitions.Black;
        this[ColorScheme.Text.InfoWindow] = ColorDefinitions.Grey0;
        this[ColorScheme.Text.Link] = ColorDefinitions.Blue7;
        this[ColorScheme.Text.Selection] = ColorDefinitions.Grey0;
        this[ColorScheme.Text.Warning] = ColorDefinitions.Hex_FF8C00;
        // Tooltips invert the page: a dark Grey9 fill with Grey0 text, the reverse of Text.Default
        // on Background.Default, framed by a mid Grey5 border.
        this[ColorScheme.ToolTip.Background] = ColorDefinitions.Grey9;
        this[ColorScheme.ToolTip.Border] = ColorDefinitions.Grey5;
        this[ColorScheme.ToolTip.Text] = ColorDefinitions.Grey0;
        // Dock chrome sits one step darker than content: panel, canvas and tabbed-editor
        // backgrounds are Grey1 and the tab strip is Grey2, while hovered and selected tabs and
        // tool windows are Grey0. A selected tab therefore matches the tool-window surface, and
        // its Blue7 text marks it. Close and menu buttons share one press scale: Grey3 on hover,
        // Grey4 while pressed, with a Grey8 icon.
        this[ColorScheme.DockControl.Background] = ColorDefinitions.Grey1;
        this[ColorScheme.DockControl.CanvasEditorBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.DockControl.CloseButtonBackgroundMouseDown] = ColorDefinitions.Grey4;
        this[ColorScheme.DockControl.CloseButtonBackgroundMouseOver] = ColorDefinitions.Grey3;
        this[ColorScheme.DockControl.CloseButtonIcon] = ColorDefinitions.Grey8;
        this[ColorScheme.DockControl.MenuButtonBackgroundMouseDown] = ColorDefinitions.Grey4;
        this[ColorScheme.DockControl.MenuButtonBackgroundMouseOver] = ColorDefinitions.Grey3;
        this[ColorScheme.DockControl.MenuButtonIcon] = ColorDefinitions.Grey8;
        this[ColorScheme.DockControl.Splitter] = ColorDefinitions.Grey5;
        this[ColorScheme.DockControl.TabbedEditorBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.DockControl.TabItemBackgroundMouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.DockControl.TabItemBackgroundSelected] = ColorDefinitions.Grey0;
        this[ColorScheme.DockControl.TabItemTextDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.DockControl.TabItemTextSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.DockControl.TabStripBackground] = ColorDefinitions.Grey2;
        this[ColorScheme.DockControl.ToolWindowBackground] = ColorDefinitions.Grey0;
        // Badge colours match the ObleVio badges near the end: Grey0 text, Red7 for errors and
        // Blue7 for recommendations, both groups naming the same palette fields. The
        // unsaved-document indicator uses the same Blue7.
        this[ColorScheme.DockControl.ToolWindowBadgeText] = ColorDefinitions.Grey0;
        this[ColorScheme.DockControl.ToolWindowBadgeBackgroundDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.DockControl.ToolWindowBadgeBackgroundError] = ColorDefinitions.Red7;
        this[ColorScheme.DockControl.ToolWindowBadgeBackgroundRecommendation] = ColorDefinitions.Blue7;
        this[ColorScheme.DockControl.UnsavedDocumentIndicator] = ColorDefinitions.Blue7;
        // Each bar kind pairs a pale step-2 background with a strong border from the same hue:
        // Red2/Red7, Blue2/Blue7, Grey2/Grey8, Green2/Green8 and Orange2/Orange7. Text is Grey9
        // for every kind, and the close button follows the Grey3 hover, Grey4 pressed scale.
        // VersionControl.NotificationBar later reuses the Info and Success pairs for conflict and
        // success.
        this[ColorScheme.NotificationBar.BackgroundDanger] = ColorDefinitions.Red2;
        this[ColorScheme.NotificationBar.BackgroundInfo] = ColorDefinitions.Blue2;
        this[ColorScheme.NotificationBar.BackgroundNeutral] = ColorDefinitions.Grey2;
        this[ColorScheme.NotificationBar.BackgroundSuccess] = ColorDefinitions.Green2;
        this[ColorScheme.NotificationBar.BackgroundWarning] = ColorDefinitions.Orange2;
        this[ColorScheme.NotificationBar.BorderDanger] = ColorDefinitions.Red7;
        this[ColorScheme.NotificationBar.BorderInfo] = ColorDefinitions.Blue7;
        this[ColorScheme.NotificationBar.BorderNeutral] = ColorDefinitions.Grey8;
        this[ColorScheme.NotificationBar.BorderSuccess] = ColorDefinitions.Green8;
        this[ColorScheme.NotificationBar.BorderWarning] = ColorDefinitions.Orange7;
        this[ColorScheme.NotificationBar.Text] = ColorDefinitions.Grey9;
        this[ColorScheme.NotificationBar.CloseButton.BackgroundMouseDown] = ColorDefinitions.Grey4;
        this[ColorScheme.NotificationBar.CloseButton.BackgroundMouseOver] = ColorDefinitions.Grey3;
        // The status bar matches the Grey0 window surface. Its language drop-down darkens one step
        // on hover (Grey1) and two while pressed (Grey2). The embedded progress bar uses the same
        // Grey2 track and Green8 bar fields as Controls.ProgressBar, so the two stay in step.
        this[ColorScheme.StatusBar.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.StatusBar.Text] = ColorDefinitions.Grey9;
        this[ColorScheme.StatusBar.LanguageDropDown.BackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.StatusBar.LanguageDropDown.BackgroundMouseDown] = ColorDefinitions.Grey2;
        this[ColorScheme.StatusBar.LanguageDropDown.BackgroundMouseOver] = ColorDefinitions.Grey1;
        this[ColorScheme.StatusBar.ProgressBar.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.StatusBar.ProgressBar.Bar] = ColorDefinitions.Green8;
        // Tiles have a Grey0 border equal to their Grey0 background, so the border only shows once
        // it changes: Grey5 on hover, Blue7 while pressed. Preview.BackgroundEmpty is Green8, the
        // same field as ImageSelector.ImageBackgroundEmpty.
        this[ColorScheme.Toolbox.TileBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Toolbox.TileBorderDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Toolbox.TileBorderMouseDown] = ColorDefinitions.Blue7;
        this[ColorScheme.Toolbox.TileBorderMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Toolbox.TileFallbackIconBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Toolbox.Preview.Text] = ColorDefinitions.Grey9;
        this[ColorScheme.Toolbox.Preview.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Toolbox.Preview.BackgroundEmpty] = ColorDefinitions.Green8;
        // Window bodies, banners and panels are Grey0, while the border and title bar are Grey10,
        // so the title bar is a dark strip carrying Grey0 text and button glyphs.
        this[ColorScheme.Window.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Window.BannerBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Window.BannerText] = ColorDefinitions.Grey9;
        this[ColorScheme.Window.Border] = ColorDefinitions.Grey10;
        this[ColorScheme.Window.PanelBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Window.TitleBar.Background] = ColorDefinitions.Grey10;
        this[ColorScheme.Window.TitleBar.Foreground] = ColorDefinitions.Grey0;
        // Caption buttons lighten on the dark bar: default buttons are Grey9 on hover and Grey8
        // while pressed. The close button has its own red pair, Hex_E81123 on hover and the
        // lighter Hex_F1707A while pressed, declared together in ColorDefinitions.
        this[ColorScheme.Window.TitleBar.Button.BackgroundMouseDownClose] = ColorDefinitions.Hex_F1707A;
        this[ColorScheme.Window.TitleBar.Button.BackgroundMouseDownDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.Window.TitleBar.Button.BackgroundMouseOverClose] = ColorDefinitions.Hex_E81123;
        this[ColorScheme.Window.TitleBar.Button.BackgroundMouseOverDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Window.TitleBar.Button.Foreground] = ColorDefinitions.Grey0;
        // Action buttons keep a Grey0 fill for default, focus and hover; only Disabled drops to
        // Grey1. State shows mainly in the border: Grey5 by default, Grey7 on hover, Blue7 with
        // focus and Grey4 when disabled. Text is Black, or Grey7 when disabled.
        this[ColorScheme.Controls.ActionButton.Background.Default] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ActionButton.Background.Disabled] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.ActionButton.Background.Focus] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ActionButton.Background.MouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ActionButton.Border.Default] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ActionButton.Border.Disabled] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.ActionButton.Border.Focus] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.ActionButton.Border.MouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.ActionButton.Text.Default] = ColorDefinitions.Black;
        this[ColorScheme.Controls.ActionButton.Text.Disabled] = ColorDefinitions.Grey7;
        // Standard buttons darken one palette step per interaction: Grey3 at rest, Grey4 on hover,
        // Grey5 pressed. The border is Grey5 at rest, on hover and pressed, except
        // BorderIsDefault, which is Blue7. Disabled colours are the _Opacity50 forms of the
        // matching enabled ones; for example BackgroundDisabled is Grey3_Opacity50 for a Grey3
        // BackgroundDefault.
        this[ColorScheme.Controls.Button.BackgroundDefault] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.Button.BackgroundDisabled] = ColorDefinitions.Grey3_Opacity50;
        this[ColorScheme.Controls.Button.BackgroundMouseDown] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Button.BackgroundMouseOver] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.Button.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Button.BorderDisabled] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.Controls.Button.BorderIsDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Button.BorderMouseDown] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Button.BorderMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Button.TextDefault] = ColorDefinitions.Grey10;
        this[ColorScheme.Controls.Button.TextDisabled] = ColorDefinitions.Grey10_Opacity50;
        // The primary button runs the same one-step scale on the blue ramp: Blue7, Blue8 on hover,
        // Blue9 pressed, with border always equal to background. Disabled fill and border are
        // Blue7_Opacity50 and disabled text Grey0_Opacity50, the faded forms of the enabled
        // values.
        this[ColorScheme.Controls.PrimaryButton.BackgroundDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.PrimaryButton.BackgroundDisabled] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.Controls.PrimaryButton.BackgroundMouseDown] = ColorDefinitions.Blue9;
        this[ColorScheme.Controls.PrimaryButton.BackgroundMouseOver] = ColorDefinitions.Blue8;
        this[ColorScheme.Controls.PrimaryButton.BorderDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.PrimaryButton.BorderDisabled] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.Controls.PrimaryButton.BorderMouseDown] = ColorDefinitions.Blue9;
        this[ColorScheme.Controls.PrimaryButton.BorderMouseOver] = ColorDefinitions.Blue8;
        this[ColorScheme.Controls.PrimaryButton.TextDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.PrimaryButton.TextDisabled] = ColorDefinitions.Grey0_Opacity50;
        // The split-button drop-down is a Grey0 list with a Blue7 border, a Grey2 row on hover and
        // Grey4 separators, the same fields as the ComboBox popup border and the ContextMenu
        // separator.
        this[ColorScheme.Controls.SplitButton.MenuBackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.SplitButton.MenuBackgroundMouseOver] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.SplitButton.MenuBorder] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.SplitButton.MenuSeparator] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.SplitButton.MenuTextDefault] = ColorDefinitions.Grey9;
        // An unchecked box is Transparent, so the parent background shows through, with a Grey5
        // border that turns Grey9 on hover. Checked boxes fill and border in Grey9 and draw the
        // mark in Grey1, light on dark. The mark stays Grey1 when disabled while the checked fill
        // and border switch to Grey9_Opacity50.
        this[ColorScheme.Controls.CheckBox.BackgroundDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.CheckBox.BackgroundDisabled] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.CheckBox.BackgroundCheckedDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.CheckBox.BackgroundCheckedDisabled] = ColorDefinitions.Grey9_Opacity50;
        this[ColorScheme.Controls.CheckBox.BackgroundMouseOver] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.CheckBox.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.CheckBox.BorderDisabled] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.Controls.CheckBox.BorderCheckedDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.CheckBox.BorderCheckedDisabled] = ColorDefinitions.Grey9_Opacity50;
        this[ColorScheme.Controls.CheckBox.BorderMouseOver] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.CheckBox.MarkDefault] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.CheckBox.MarkDisabled] = ColorDefinitions.Grey1;
        // The list itself is Transparent with a Grey4 border, the same grey used for dividers and
        // grid lines.
        this[ColorScheme.Controls.CheckBoxList.Background] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.CheckBoxList.Border] = ColorDefinitions.Grey4;
        // Combo boxes keep a Grey0 background for default, editable, hover and both pressed
        // states; Disabled alone becomes Grey1. The border carries state: Grey5 at rest and when
        // disabled, Grey7 on hover and Blue7 while pressed, the same Blue7 as PopupBorder, so the
        // open list and the field share an outline. List items highlight Grey2 on hover and Grey3
        // when selected.
        this[ColorScheme.Controls.ComboBox.BackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.BackgroundDisabled] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.ComboBox.BackgroundEditable] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.BackgroundMouseDown] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.BackgroundMouseDownEditable] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.BackgroundMouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ComboBox.BorderDisabled] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ComboBox.BorderMouseDown] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.ComboBox.BorderMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.ComboBox.IconDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ComboBox.IconDisabled] = ColorDefinitions.Grey8_Opacity50;
        this[ColorScheme.Controls.ComboBox.ItemBackgroundMouseOver] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.ComboBox.ItemBackgroundSelected] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.ComboBox.PopupBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ComboBox.PopupBorder] = ColorDefinitions.Blue7;
        // Shared control colours. Common.TextDisabled is Grey9_Opacity50, the faded form of the
        // Grey9 used for default text elsewhere. The focus cue is Black, and search highlights
        // pair Hex_FFE35D with Black text. BackgroundDisabled (Hex_F0F0F0) and BorderContainer
        // (Hex_E1E1E1) are standalone hex fields rather than grey-ramp steps.
        this[ColorScheme.Controls.Common.BackgroundDisabled] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.Controls.Common.BorderContainer] = ColorDefinitions.Hex_E1E1E1;
        this[ColorScheme.Controls.Common.BorderSelection] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Common.Focus] = ColorDefinitions.Black;
        this[ColorScheme.Controls.Common.HighlightBackground] = ColorDefinitions.Hex_FFE35D;
        this[ColorScheme.Controls.Common.HighlightText] = ColorDefinitions.Black;
        this[ColorScheme.Controls.Common.TextDisabled] = ColorDefinitions.Grey9_Opacity50;
        // Menus are Grey0 with a Grey0 border, so the outline matches the fill. Rows take Grey2 on
        // hover and Grey3 when selected or pressed; shortcuts are Grey7, faded to Grey7_Opacity50
        // when disabled, and the arrow and check-mark border are Grey8.
        this[ColorScheme.Controls.ContextMenu.Arrow] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ContextMenu.BackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ContextMenu.BackgroundSelected] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.ContextMenu.BackgroundMouseDown] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.ContextMenu.BackgroundMouseOver] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.ContextMenu.Border] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ContextMenu.CheckMarkBorder] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ContextMenu.Separator] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.ContextMenu.ShortcutDefault] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.ContextMenu.ShortcutDisabled] = ColorDefinitions.Grey7_Opacity50;
        // The calendar uses Blue7 for the pressed and selected day, today's text and the popup
        // border; selected-day text is Grey0 so it reads on that fill. Inactive days are Grey7,
        // and the two disabled text cases fade different bases: Grey9_Opacity50 for the active
        // case and Grey7_Opacity50 for the inactive one.
        this[ColorScheme.Controls.DateTimePicker.CalendarBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.DateTimePicker.CalendarArrowBackgroundDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.DateTimePicker.CalendarArrowBackgroundMouseOver] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonBackgroundMouseDown] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonBackgroundSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonBorderMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextDisabledAndActive] = ColorDefinitions.Grey9_Opacity50;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextDisabledAndInactive] = ColorDefinitions.Grey7_Opacity50;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextInactive] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextSelected] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextToday] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.DateTimePicker.CalendarHeaderBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.DateTimePicker.PopupBorder] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Divider.Background] = ColorDefinitions.Grey4;
        // The expander header's default border equals its Grey2 background, so no outline shows at
        // rest; hover draws Midnight25 and the active state Blue7. Content below sits on Grey0.
        this[ColorScheme.Controls.FlatExpander.ContentBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.FlatExpander.HeaderBackground] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.FlatExpander.HeaderBorderActive] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.FlatExpander.HeaderBorderDefault] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.FlatExpander.HeaderBorderMouseOver] = ColorDefinitions.Midnight25;
        // Rows alternate between Grey0 and Grey2, over a Grey1 grid body. Headers start at Grey2
        // and step to Grey3 on hover and Grey4 while pressed; header lines, cell lines and the
        // resize handle are all Grey4, and header text Grey9 with a Grey7 sort icon.
        this[ColorScheme.Controls.Grid.Background] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.Grid.CellBackgroundAlternate] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.Grid.CellBackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.Grid.GridLines] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.Grid.HeaderBackgroundDefault] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.Grid.HeaderBackgroundMouseDown] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.Grid.HeaderBackgroundMouseOver] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.Grid.HeaderGridLines] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.Grid.HeaderResizeHandle] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.Grid.HeaderSortIcon] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.Grid.HeaderText] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.GroupBox.GroupBorder] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.ImageSelector.ImageBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ImageSelector.ImageBackgroundEmpty] = ColorDefinitions.Green8;
        // The stepper field follows the ComboBox pattern: a Grey0 fill with a Grey5, Grey7, Blue7
        // border for rest, hover and press, and Grey1 when disabled. Its buttons follow the Button
        // scale, Grey3, Grey4 on hover, Grey5 pressed, with Grey3_Opacity50 and Grey8_Opacity50
        // for the disabled button and glyph.
        this[ColorScheme.Controls.NumericStepper.BackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.NumericStepper.BackgroundDisabled] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.NumericStepper.BackgroundMouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.NumericStepper.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.NumericStepper.BorderMouseDown] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.NumericStepper.BorderMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.NumericStepper.ButtonDefault] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.NumericStepper.ButtonDisabled] = ColorDefinitions.Grey3_Opacity50;
        this[ColorScheme.Controls.NumericStepper.ButtonMouseDown] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.NumericStepper.ButtonMouseOver] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.NumericStepper.ButtonGlyphDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.NumericStepper.ButtonGlyphDisabled] = ColorDefinitions.Grey8_Opacity50;
        this[ColorScheme.Controls.ProgressBar.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.ProgressBar.Bar] = ColorDefinitions.Green8;
        this[ColorScheme.Controls.ProgressBar.Border] = ColorDefinitions.Grey4;
        // Radio buttons match CheckBox: Transparent backgrounds in all three states, a Grey5
        // border that turns Grey9 on hover, and a Grey9 mark; the disabled border and mark use
        // their _Opacity50 forms.
        this[ColorScheme.Controls.RadioButton.BackgroundDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.RadioButton.BackgroundDisabled] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.RadioButton.BackgroundMouseOver] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.RadioButton.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.RadioButton.BorderDisabled] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.Controls.RadioButton.BorderMouseOver] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.RadioButton.MarkDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.RadioButton.MarkDisabled] = ColorDefinitions.Grey9_Opacity50;
        // Segmented groups invert the selected segment: BackgroundChecked and BorderChecked are
        // Grey9 and TextChecked is Grey1. Unselected segments are Transparent, turn Grey2 when
        // hovered, and carry Grey9 text inside a Grey5 border.
        this[ColorScheme.Controls.RadioButtonGroup.BackgroundChecked] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.RadioButtonGroup.BackgroundDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.RadioButtonGroup.BackgroundDisabled] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.RadioButtonGroup.BackgroundHovered] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.RadioButtonGroup.BorderChecked] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.RadioButtonGroup.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.RadioButtonGroup.BorderDisabled] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.Controls.RadioButtonGroup.TextChecked] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.RadioButtonGroup.TextDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.RadioButtonGroup.TextDisabled] = ColorDefinitions.Grey5_Opacity50;
        // Track and arrow buttons are both Grey3, so the buttons blend into the track until
        // hovered (Grey4) or pressed (Grey5). The thumb starts one step darker than the track,
        // Grey4, and moves to Grey5 on hover and Grey6 pressed; the glyph stays Grey8 in each
        // state.
        this[ColorScheme.Controls.ScrollBar.Background] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.ScrollBar.ButtonDefault] = ColorDefinitions.Grey3;
        this[ColorScheme.Controls.ScrollBar.ButtonMouseDown] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ScrollBar.ButtonMouseOver] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.ScrollBar.GlyphDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ScrollBar.GlyphMouseDown] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ScrollBar.GlyphMouseOver] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ScrollBar.ThumbDefault] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.ScrollBar.ThumbMouseDown] = ColorDefinitions.Grey6;
        this[ColorScheme.Controls.ScrollBar.ThumbMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Spinner.Foreground] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.Splitter.Background] = ColorDefinitions.Grey8;
        // Unselected tabs are Grey1; hovered and selected tabs turn Grey0, equal to
        // TabPageBackground, so the selected tab joins its page. Tab borders are Grey4 in every
        // state, leaving the Blue7 selected text as the main marker, as with DockControl tabs.
        this[ColorScheme.Controls.TabControl.Border] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.TabControl.TabItemBackgroundDefault] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.TabControl.TabItemBackgroundMouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TabControl.TabItemBackgroundSelected] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TabControl.TabItemBorderDefault] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.TabControl.TabItemBorderMouseOver] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.TabControl.TabItemBorderSelected] = ColorDefinitions.Grey4;
        this[ColorScheme.Controls.TabControl.TabItemTextDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.TabControl.TabItemTextSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.TabControl.TabPageBackground] = ColorDefinitions.Grey0;
        // Text boxes stay Grey0 on hover and switch to Grey1 only when read-only; the border moves
        // from Grey5 to Grey7 on hover. Selected text uses a Blue4 highlight with Grey9 text,
        // unlike the Background.Selection pair of Hex_0B61CD with Grey0 text.
        this[ColorScheme.Controls.TextBox.BackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TextBox.BackgroundReadOnly] = ColorDefinitions.Grey1;
        this[ColorScheme.Controls.TextBox.BackgroundMouseOver] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TextBox.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.TextBox.BorderMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.TextBox.SelectionText] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.TextBox.SelectionHighlight] = ColorDefinitions.Blue4;
        this[ColorScheme.Controls.TextBox.Watermark] = ColorDefinitions.Grey7;
        // Syntax colours mostly take deep steps of each hue (Green9, Blue9, Orange10, Yellow9) so
        // they read on the Grey0 editor background. The ConsumedRestService method colours at the
        // end reuse five of these fields: Get matches identifiers (Blue7), Post functions
        // (Green9), Put literals (Orange10), Patch runtime tokens (Purple6) and Delete errors
        // (Red7).
        this[ColorScheme.Controls.TextEditor.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TextEditor.TextDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.TextEditor.TextError] = ColorDefinitions.Red7;
        this[ColorScheme.Controls.TextEditor.TextFunction] = ColorDefinitions.Green9;
        this[ColorScheme.Controls.TextEditor.TextIdentifier] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.TextEditor.TextKeyword] = ColorDefinitions.Blue9;
        this[ColorScheme.Controls.TextEditor.TextLiteral] = ColorDefinitions.Orange10;
        this[ColorScheme.Controls.TextEditor.TextRuntimeToken] = ColorDefinitions.Purple6;
        this[ColorScheme.Controls.TextEditor.TextVariable] = ColorDefinitions.Yellow9;
        // The completion popup uses the same Grey0 surface, Grey9 text and Blue7 border as the
        // other popups in this method, with Grey3 marking the selected row.
        this[ColorScheme.Controls.TextEditor.AutoCompletionList.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TextEditor.AutoCompletionList.ItemBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.TextEditor.AutoCompletionList.Text] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.TextEditor.AutoCompletionList.Border] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.TextEditor.AutoCompletionList.Selection] = ColorDefinitions.Grey3;
        // The Off track is Grey5 and turns Grey7 on hover; the On track is Blue7 and keeps Blue7
        // on hover, so only the Off state reacts visibly to the pointer.
        this[ColorScheme.Controls.Toggle.Background.OffDefault] = ColorDefinitions.Grey5;
        // The disabled Off and On toggle colours are not the half-opacity shades themselves. They
        // are ZenranixGray blended with Grey5_Opacity50 and Blue7_Opacity50. Other disabled states
        // in this method, such as Button.BackgroundDisabled, use their _Opacity50 shade as-is.
        // These four values are built inside Init, not taken from the palette, so changing a
        // palette entry only reaches them through Blend.
        this[ColorScheme.Controls.Toggle.Background.OffDisabled] = ColorDefinitions.ZenranixGray.Blend(ColorDefinitions.Grey5_Opacity50);
        this[ColorScheme.Controls.Toggle.Background.OnDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Toggle.Background.OnDisabled] = ColorDefinitions.ZenranixGray.Blend(ColorDefinitions.Blue7_Opacity50);
        this[ColorScheme.Controls.Toggle.Background.OnMouseOver] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Toggle.Background.OffMouseOver] = ColorDefinitions.Grey7;
        // Each Off and On border key names the same field or the same Blend as the matching
        // Background key, so a toggle's outline matches its track in every state; Focus alone gets
        // its own colour, Blue9. Editing a disabled blend in one group without the other would
        // make the outline stand out from the track.
        this[ColorScheme.Controls.Toggle.Border.Focus] = ColorDefinitions.Blue9;
        this[ColorScheme.Controls.Toggle.Border.OnMouseOver] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Toggle.Border.OffMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.Controls.Toggle.Border.OffDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Toggle.Border.OffDisabled] = ColorDefinitions.ZenranixGray.Blend(ColorDefinitions.Grey5_Opacity50);
        this[ColorScheme.Controls.Toggle.Border.OnDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.Toggle.Border.OnDisabled] = ColorDefinitions.ZenranixGray.Blend(ColorDefinitions.Blue7_Opacity50);
        // The thumb is Grey0 in all three states, so a disabled toggle shows its state only
        // through the blended track and border.
        this[ColorScheme.Controls.Toggle.Thumb.Default] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.Toggle.Thumb.Disabled] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.Toggle.Thumb.MouseOver] = ColorDefinitions.Grey0;
        // The toolbar surface is Grey0 with Grey4 separators, matching menu and divider
        // separators.
        this[ColorScheme.Controls.ToolBar.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ToolBar.Separator] = ColorDefinitions.Grey4;
        // Toolbar buttons keep a Transparent fill in every state and show interaction only through
        // the border: Transparent at rest, Grey5 on hover, Grey8 while pressed. Button text is
        // Grey9.
        this[ColorScheme.Controls.ToolBar.Button.BackgroundDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.Button.BackgroundMouseDown] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.Button.BackgroundMouseOver] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.Button.BorderDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.Button.BorderMouseDown] = ColorDefinitions.Grey8;
        this[ColorScheme.Controls.ToolBar.Button.BorderMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ToolBar.Button.Text] = ColorDefinitions.Grey9;
        // Check buttons mark status with a pale fill and a mid border from one hue: Red2/Red4 for
        // errors and Orange2/Orange4 for warnings, the same pairs used by EndEvent and ErrorEvent
        // in the microflow editor. The Action state has a Transparent fill with a Blue7 border,
        // and Default is Grey2 with Grey5.
        this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundAction] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundDefault] = ColorDefinitions.Grey2;
        this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundError] = ColorDefinitions.Red2;
        this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundWarning] = ColorDefinitions.Orange2;
        this[ColorScheme.Controls.ToolBar.CheckButton.BorderAction] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.ToolBar.CheckButton.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ToolBar.CheckButton.BorderError] = ColorDefinitions.Red4;
        this[ColorScheme.Controls.ToolBar.CheckButton.BorderWarning] = ColorDefinitions.Orange4;
        this[ColorScheme.Controls.ToolBar.Label.Text] = ColorDefinitions.Grey9;
        // A checked toolbar radio is filled and outlined in Blue7 with Grey0 text. When also
        // disabled, fill and border fade to Blue7_Opacity50 while the text stays Grey0. Unchecked
        // states are Transparent with a Grey5 border, or Grey5_Opacity50 when disabled.
        this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundChecked] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabled] = ColorDefinitions.Transparent;
        this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabledAndChecked] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.Controls.ToolBar.RadioButton.BorderChecked] = ColorDefinitions.Blue7;
        this[ColorScheme.Controls.ToolBar.RadioButton.BorderDefault] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ToolBar.RadioButton.BorderDisabled] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.Controls.ToolBar.RadioButton.BorderDisabledAndChecked] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.Controls.ToolBar.RadioButton.TextChecked] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ToolBar.RadioButton.TextDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.ToolBar.RadioButton.TextDisabledAndChecked] = ColorDefinitions.Grey0;
        // The search box border is Grey0, equal to its background and to the toolbar, so it
        // appears only on hover as Grey5; its button takes Grey3 on hover.
        this[ColorScheme.Controls.ToolBar.SearchBox.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ToolBar.SearchBox.BorderDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.ToolBar.SearchBox.BorderMouseOver] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.ToolBar.SearchBox.ButtonMouseOver] = ColorDefinitions.Grey3;
        // Root nodes sit on Grey2 and child nodes on Grey0, which sets top-level rows apart. When
        // the tree loses focus, selection shows as a Grey5 border with Grey9 text, and level
        // indicators are Grey5.
        this[ColorScheme.Controls.Tree.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.Tree.ChildNodeBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.Controls.Tree.InactiveSelectionBorder] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Tree.InactiveSelectionText] = ColorDefinitions.Grey9;
        this[ColorScheme.Controls.Tree.LevelIndicator] = ColorDefinitions.Grey5;
        this[ColorScheme.Controls.Tree.RootNodeBackground] = ColorDefinitions.Grey2;
        // This dock area is drawn dark inside the light theme: menus are Grey10 and buttons Grey9,
        // and both lighten as they are used, buttons to Grey8 on hover and Grey7 pressed, menus to
        // Grey9 and Grey8. The menu border is Grey10, equal to the menu fill, with Grey8
        // separators.
        this[ColorScheme.MxDock.Background.ButtonDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.MxDock.Background.ButtonHover] = ColorDefinitions.Grey8;
        this[ColorScheme.MxDock.Background.ButtonPressed] = ColorDefinitions.Grey7;
        this[ColorScheme.MxDock.Background.Menu] = ColorDefinitions.Grey10;
        this[ColorScheme.MxDock.Background.MenuHover] = ColorDefinitions.Grey9;
        this[ColorScheme.MxDock.Background.MenuPressed] = ColorDefinitions.Grey8;
        this[ColorScheme.MxDock.Border.Menu] = ColorDefinitions.Grey10;
        this[ColorScheme.MxDock.Border.MenuSeparator] = ColorDefinitions.Grey8;
        // These text keys do not name a palette field; each asks its own key for its Theme.Dark
        // value, so the light theme shows here whatever that call returns for Dark, matching the
        // dark fills above. MenuSeparator is the one MxDock.Text key set directly, to Grey8.
        this[ColorScheme.MxDock.Text.Link] = ColorScheme.MxDock.Text.Link.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.Menu] = ColorScheme.MxDock.Text.Menu.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.MenuDisabled] = ColorScheme.MxDock.Text.MenuDisabled.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.MenuSeparator] = ColorDefinitions.Grey8;
        this[ColorScheme.MxDock.Text.MenuShortcut] = ColorScheme.MxDock.Text.MenuShortcut.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.MenuShortcutDisabled] = ColorScheme.MxDock.Text.MenuShortcutDisabled.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.UserProfilePrimary] = ColorScheme.MxDock.Text.UserProfilePrimary.ValueForTheme(Theme.Dark);
        this[ColorScheme.MxDock.Text.UserProfileSecondary] = ColorScheme.MxDock.Text.UserProfileSecondary.ValueForTheme(Theme.Dark);
        // Notifications are dark panels too: Background.Default is Grey10. The secondary button
        // shares that Grey10 fill and is set apart by a Grey1 border; it lightens to Grey9 on
        // hover and Grey8 pressed, as does the close button. The primary button runs Blue5, Blue6
        // on hover, Blue7 pressed, lighter blues than the PrimaryButton control uses on white.
        this[ColorScheme.Notification.Background.Default] = ColorDefinitions.Grey10;
        this[ColorScheme.Notification.Background.PrimaryButtonDefault] = ColorDefinitions.Blue5;
        this[ColorScheme.Notification.Background.PrimaryButtonDisabled] = ColorDefinitions.Blue5_Opacity50;
        this[ColorScheme.Notification.Background.PrimaryButtonHover] = ColorDefinitions.Blue6;
        this[ColorScheme.Notification.Background.PrimaryButtonPressed] = ColorDefinitions.Blue7;
        this[ColorScheme.Notification.Background.SecondaryButtonDefault] = ColorDefinitions.Grey10;
        this[ColorScheme.Notification.Background.SecondaryButtonDisabled] = ColorDefinitions.Grey10_Opacity50;
        this[ColorScheme.Notification.Background.SecondaryButtonHover] = ColorDefinitions.Grey9;
        this[ColorScheme.Notification.Background.SecondaryButtonPressed] = ColorDefinitions.Grey8;
        this[ColorScheme.Notification.Background.CloseButtonHover] = ColorDefinitions.Grey9;
        this[ColorScheme.Notification.Background.CloseButtonPressed] = ColorDefinitions.Grey8;
        this[ColorScheme.Notification.Border.SecondaryButtonDefault] = ColorDefinitions.Grey1;
        this[ColorScheme.Notification.Border.SecondaryButtonDisabled] = ColorDefinitions.Grey1_Opacity50;
        // As in MxDock, default button text, header and message take their key's Theme.Dark value.
        // The two disabled text keys are set directly to Grey10_Opacity50.
        this[ColorScheme.Notification.Text.ButtonDefault] = ColorScheme.Notification.Text.ButtonDefault.ValueForTheme(Theme.Dark);
        this[ColorScheme.Notification.Text.Header] = ColorScheme.Notification.Text.Header.ValueForTheme(Theme.Dark);
        this[ColorScheme.Notification.Text.Message] = ColorScheme.Notification.Text.Message.ValueForTheme(Theme.Dark);
        this[ColorScheme.Notification.Text.PrimaryButtonDisabled] = ColorDefinitions.Grey10_Opacity50;
        this[ColorScheme.Notification.Text.SecondaryButtonDisabled] = ColorDefinitions.Grey10_Opacity50;
        // The dashboard page is Grey2 with Grey0 content areas, so content stands out without
        // borders; thumbnails and starting points reuse the page Grey2. Buttons are Blue7, Blue8
        // on hover, with Grey0 text, and the selected border is Blue7 over a Grey5 default.
        this[ColorScheme.Dashboard.Background.Page] = ColorDefinitions.Grey2;
        this[ColorScheme.Dashboard.Background.Content] = ColorDefinitions.Grey0;
        this[ColorScheme.Dashboard.Background.Thumbnail] = ColorDefinitions.Grey2;
        this[ColorScheme.Dashboard.Background.Spinner] = ColorDefinitions.Grey9;
        this[ColorScheme.Dashboard.Background.StartingPoint] = ColorDefinitions.Grey2;
        this[ColorScheme.Dashboard.Background.ButtonDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.Dashboard.Background.ButtonMouseOver] = ColorDefinitions.Blue8;
        this[ColorScheme.Dashboard.Border.Default] = ColorDefinitions.Grey5;
        this[ColorScheme.Dashboard.Border.Selected] = ColorDefinitions.Blue7;
        this[ColorScheme.Dashboard.Text.Default] = ColorDefinitions.Grey9;
        this[ColorScheme.Dashboard.Text.TitleDefault] = ColorDefinitions.Grey7;
        this[ColorScheme.Dashboard.Text.TitleLight] = ColorDefinitions.Grey0;
        this[ColorScheme.Dashboard.Text.Button] = ColorDefinitions.Grey0;
        // Selected rows in both the apps grid and the branch-lines grid use Blue2, and hovered
        // apps Grey2. Blur is Grey10_Opacity65, a translucent dark layer. Button fills follow the
        // shared scales: plain and secondary Transparent, Grey3 on hover, Grey4 pressed; primary
        // Blue7, Blue8, Blue9.
        this[ColorScheme.AppSelector.Background.AppsGridSelection] = ColorDefinitions.Blue2;
        this[ColorScheme.AppSelector.Background.AppsGridHover] = ColorDefinitions.Grey2;
        this[ColorScheme.AppSelector.Background.Blur] = ColorDefinitions.Grey10_Opacity65;
        this[ColorScheme.AppSelector.Background.BranchLinesGrid] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.BranchLinesGridHeader] = ColorDefinitions.Grey2;
        this[ColorScheme.AppSelector.Background.BranchLinesGridRowDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.BranchLinesGridRowSelection] = ColorDefinitions.Blue2;
        this[ColorScheme.AppSelector.Background.ButtonDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.AppSelector.Background.ButtonHover] = ColorDefinitions.Grey3;
        this[ColorScheme.AppSelector.Background.ButtonPressed] = ColorDefinitions.Grey4;
        this[ColorScheme.AppSelector.Background.ButtonPrimaryDefault] = ColorDefinitions.Blue7;
        this[ColorScheme.AppSelector.Background.ButtonPrimaryHover] = ColorDefinitions.Blue8;
        this[ColorScheme.AppSelector.Background.ButtonPrimaryPressed] = ColorDefinitions.Blue9;
        this[ColorScheme.AppSelector.Background.ButtonSecondaryDefault] = ColorDefinitions.Transparent;
        this[ColorScheme.AppSelector.Background.ButtonSecondaryHover] = ColorDefinitions.Grey3;
        this[ColorScheme.AppSelector.Background.ButtonSecondaryPressed] = ColorDefinitions.Grey4;
        this[ColorScheme.AppSelector.Background.Default] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.EmptyState] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.LeftSidePanel] = ColorDefinitions.Grey2;
        this[ColorScheme.AppSelector.Background.SearchBox] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.SlideInPanel] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Background.Warning] = ColorDefinitions.Orange2;
        // Secondary buttons keep a Grey9 border through default, hover and pressed, so only the
        // fill changes. The warning pair, Orange2 fill and Orange4 border, matches the
        // ToolBar.CheckButton warning, with Grey9 text.
        this[ColorScheme.AppSelector.Border.BranchLinesGrid] = ColorDefinitions.Grey5;
        this[ColorScheme.AppSelector.Border.BranchLinesGridRowDefault] = ColorDefinitions.Grey4;
        this[ColorScheme.AppSelector.Border.BranchLinesGridRowSelection] = ColorDefinitions.Blue7;
        this[ColorScheme.AppSelector.Border.ButtonSecondaryDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Border.ButtonSecondaryHover] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Border.ButtonSecondaryPressed] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Border.SearchBoxMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.AppSelector.Border.Warning] = ColorDefinitions.Orange4;
        this[ColorScheme.AppSelector.Text.Button] = ColorDefinitions.Grey10;
        this[ColorScheme.AppSelector.Text.ButtonPrimary] = ColorDefinitions.Grey0;
        this[ColorScheme.AppSelector.Text.ButtonSecondaryHover] = ColorDefinitions.Grey10;
        this[ColorScheme.AppSelector.Text.ButtonSecondaryPressed] = ColorDefinitions.Grey10;
        this[ColorScheme.AppSelector.Text.Default] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Text.EmptyState] = ColorDefinitions.Grey7;
        this[ColorScheme.AppSelector.Text.GridHeader] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Text.Header1] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Text.Header2] = ColorDefinitions.Grey9;
        this[ColorScheme.AppSelector.Text.Header3] = ColorDefinitions.Grey7;
        this[ColorScheme.AppSelector.Text.Warning] = ColorDefinitions.Grey9;
        // Annotations here match the microflow annotation colours: Grey2 fill, Grey8 border, Grey9
        // text, with the border switching to Blue7 when selected. Resize handles are Grey1 with a
        // Grey5 border.
        this[ColorScheme.DomainModelEditor.Annotation.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.DomainModelEditor.Annotation.BorderDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Annotation.BorderSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Annotation.ResizeHandleBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.DomainModelEditor.Annotation.ResizeHandleBorder] = ColorDefinitions.Grey5;
        this[ColorScheme.DomainModelEditor.Annotation.Text] = ColorDefinitions.Grey9;
        // Association lines are Grey8 whether default, dragging or remote, and turn Blue7 when
        // selected. OutlineDeleteNoReferences is Blue7 and OutlineDeleteReferences Red7, reusing
        // the selection blue and the error red; the one-way indicator matches the Grey8 line.
        this[ColorScheme.DomainModelEditor.Association.CaptionBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.DomainModelEditor.Association.CaptionBorder] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Association.CaptionText] = ColorDefinitions.Grey9;
        this[ColorScheme.DomainModelEditor.Association.ConnectionPointMouseOverBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.DomainModelEditor.Association.ConnectionPointMouseOverBorder] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Association.ConnectionPointSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Association.LineDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Association.LineDragging] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Association.LineRemote] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Association.LineSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Association.OutlineDeleteNoReferences] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Association.OutlineDeleteReferences] = ColorDefinitions.Red7;
        this[ColorScheme.DomainModelEditor.Association.OneWayNavigableIndicator] = ColorDefinitions.Grey8;
        this[ColorScheme.DomainModelEditor.Attribute.Selection] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Attribute.Text] = ColorDefinitions.Grey9;
        // The rubber-band selection here uses LegacyBlue_Opacity8 inside a LegacyGray border,
        // while the microflow editor's DragSelection uses Blue5_Opacity20 with a Blue7 border.
        this[ColorScheme.DomainModelEditor.DragSelection.Background] = ColorDefinitions.LegacyBlue_Opacity8;
        this[ColorScheme.DomainModelEditor.DragSelection.Border] = ColorDefinitions.LegacyGray;
        // Entity kinds are told apart by hue, each a pale step-2 fill with a stronger border:
        // persistable Blue2/Blue5, non-persistable Yellow2/Yellow5, remote Purple2/Purple4 and
        // view Green2/Green4. Selection is Blue7 and text Grey9; inactive CRUD marks use
        // Grey7_Opacity50, and generalization labels are Grey0 on Blue7.
        this[ColorScheme.DomainModelEditor.Entity.CrudInactive] = ColorDefinitions.Grey7_Opacity50;
        this[ColorScheme.DomainModelEditor.Entity.GeneralizationLabelBackground] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Entity.GeneralizationLabelText] = ColorDefinitions.Grey0;
        this[ColorScheme.DomainModelEditor.Entity.NonPersistableBackground] = ColorDefinitions.Yellow2;
        this[ColorScheme.DomainModelEditor.Entity.NonPersistableBorder] = ColorDefinitions.Yellow5;
        this[ColorScheme.DomainModelEditor.Entity.PersistableBackground] = ColorDefinitions.Blue2;
        this[ColorScheme.DomainModelEditor.Entity.PersistableBorder] = ColorDefinitions.Blue5;
        this[ColorScheme.DomainModelEditor.Entity.RemoteBackground] = ColorDefinitions.Purple2;
        this[ColorScheme.DomainModelEditor.Entity.RemoteBorder] = ColorDefinitions.Purple4;
        this[ColorScheme.DomainModelEditor.Entity.ViewBackground] = ColorDefinitions.Green2;
        this[ColorScheme.DomainModelEditor.Entity.ViewBorder] = ColorDefinitions.Green4;
        this[ColorScheme.DomainModelEditor.Entity.Selection] = ColorDefinitions.Blue7;
        this[ColorScheme.DomainModelEditor.Entity.Text] = ColorDefinitions.Grey9;
        // The top bar is Blue1 for data and Grey1 for standard; pages and containers are Grey0
        // with Grey2 shading. Button fills map to page-editor button styles, and the Text group
        // below pairs Primary (Blue9), Info (Blue7), Success (Green9), Warning (Orange7) and
        // Danger (Red7) with Grey0 text.
        this[ColorScheme.PageEditor.Background.TopBarData] = ColorDefinitions.Blue1;
        this[ColorScheme.PageEditor.Background.TopBarStandard] = ColorDefinitions.Grey1;
        this[ColorScheme.PageEditor.Background.Page] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.Container] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.Shade] = ColorDefinitions.Grey2;
        this[ColorScheme.PageEditor.Background.ButtonDefault] = ColorDefinitions.Grey4;
        this[ColorScheme.PageEditor.Background.ButtonInverse] = ColorDefinitions.Grey8;
        this[ColorScheme.PageEditor.Background.ButtonPrimary] = ColorDefinitions.Blue9;
        this[ColorScheme.PageEditor.Background.ButtonInfo] = ColorDefinitions.Blue7;
        this[ColorScheme.PageEditor.Background.ButtonSuccess] = ColorDefinitions.Green9;
        this[ColorScheme.PageEditor.Background.ButtonWarning] = ColorDefinitions.Orange7;
        this[ColorScheme.PageEditor.Background.ButtonDanger] = ColorDefinitions.Red7;
        this[ColorScheme.PageEditor.Background.ButtonGrey] = ColorDefinitions.Grey4;
        this[ColorScheme.PageEditor.Background.ButtonIcon] = ColorDefinitions.Grey4;
        this[ColorScheme.PageEditor.Background.ReadOnly] = ColorDefinitions.Grey5;
        // Conditional visibility is marked by a PageEditorLightGreen fill and a PageEditorGreen
        // border, a green pair separate from the Green ramp. The create-page dialog uses
        // Hex_F0F0F0 for its footer, tabs, category items and category list, with Midnight10 on
        // tab hover and LegacyBlue9 for the active tab.
        this[ColorScheme.PageEditor.Background.ConditionalVisibility] = ColorDefinitions.PageEditorLightGreen;
        this[ColorScheme.PageEditor.Background.CreatePageDialogHeader] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.CreatePageDialogFooter] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.PageEditor.Background.CreatePageTab] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.PageEditor.Background.CreatePageTabHover] = ColorDefinitions.Midnight10;
        this[ColorScheme.PageEditor.Background.CreatePageTabActive] = ColorDefinitions.LegacyBlue9;
        this[ColorScheme.PageEditor.Background.CreatePageCategoryItem] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.PageEditor.Background.CreatePageCategoriesList] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.PageEditor.Background.CreatePageTemplatesList] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.CreatePageTemplateItem] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.EditableCaption] = ColorDefinitions.Hex_FEFEFE;
        this[ColorScheme.PageEditor.Background.TableSizeSelector] = ColorDefinitions.Grey0;
        // The table size selector is Grey0 with Hex_0078D7 for selected cells; its borders and
        // text are Black in every listed state. The layout grid selector marks its selection with
        // Hex_E5E5E5.
        this[ColorScheme.PageEditor.Background.TableSizeSelectorSelected] = ColorDefinitions.Hex_0078D7;
        this[ColorScheme.PageEditor.Background.TableSizeSelectorButtonSelected] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.LayoutGridSelector] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Background.LayoutGridSelectorSelected] = ColorDefinitions.Hex_E5E5E5;
        // Overlays are translucent fields: DarkOverlay is PageEditorOverlay, which is Black with
        // WithOpacity(35), and HighlightOverlay is LegacyBlue9_Opacity15. Placeholders use
        // PageEditorLightBlue for normal and PageEditorBabyBlue for main.
        this[ColorScheme.PageEditor.Background.DarkOverlay] = ColorDefinitions.PageEditorOverlay;
        this[ColorScheme.PageEditor.Background.HighlightOverlay] = ColorDefinitions.LegacyBlue9_Opacity15;
        this[ColorScheme.PageEditor.Background.NormalPlaceholder] = ColorDefinitions.PageEditorLightBlue;
        this[ColorScheme.PageEditor.Background.MainPlaceholder] = ColorDefinitions.PageEditorBabyBlue;
        this[ColorScheme.PageEditor.Background.DocumentHeader] = ColorDefinitions.LegacyAliceBlue;
        // A dangling argument error is a LegacyRed fill with Grey0 text set under Text below.
        // Validation messages use a Red2 fill and Red7 border, the NotificationBar danger pair.
        this[ColorScheme.PageEditor.Background.DanglingArgumentError] = ColorDefinitions.LegacyRed;
        this[ColorScheme.PageEditor.Background.ActionButton] = ColorDefinitions.Grey2;
        this[ColorScheme.PageEditor.Background.ControlBarButton] = ColorDefinitions.Grey4;
        this[ColorScheme.PageEditor.Background.ValidationMessage] = ColorDefinitions.Red2;
        // Widget borders go Grey5 at rest, Grey7 on hover and Blue7 when selected, the same three
        // steps as TextBox and ComboBox borders.
        this[ColorScheme.PageEditor.Border.Widget] = ColorDefinitions.Grey5;
        this[ColorScheme.PageEditor.Border.Hover] = ColorDefinitions.Grey7;
        this[ColorScheme.PageEditor.Border.Select] = ColorDefinitions.Blue7;
        this[ColorScheme.PageEditor.Border.ConditionalVisibility] = ColorDefinitions.PageEditorGreen;
        this[ColorScheme.PageEditor.Border.DragOver] = ColorDefinitions.Hex_778899;
        this[ColorScheme.PageEditor.Border.DropZone] = ColorDefinitions.LegacyLightGray;
        this[ColorScheme.PageEditor.Border.Form] = ColorDefinitions.Midnight20;
        this[ColorScheme.PageEditor.Border.CreatePageDialog] = ColorDefinitions.Hex_E1E1E1;
        // Category items' border equals their Hex_F0F0F0 background, so it shows only on hover
        // (LegacyBlue9_Opacity50) or when selected (LegacyBlue9). Template items keep a visible
        // Hex_E1E1E1 border and also turn LegacyBlue9 when selected.
        this[ColorScheme.PageEditor.Border.CreatePageCategoryItem] = ColorDefinitions.Hex_F0F0F0;
        this[ColorScheme.PageEditor.Border.CreatePageCategoryItemHover] = ColorDefinitions.LegacyBlue9_Opacity50;
        this[ColorScheme.PageEditor.Border.CreatePageCategoryItemSelected] = ColorDefinitions.LegacyBlue9;
        this[ColorScheme.PageEditor.Border.CreatePageTemplateItem] = ColorDefinitions.Hex_E1E1E1;
        this[ColorScheme.PageEditor.Border.CreatePageTemplateItemSelected] = ColorDefinitions.LegacyBlue9;
        this[ColorScheme.PageEditor.Border.LayoutGridSelector] = ColorDefinitions.Black;
        this[ColorScheme.PageEditor.Border.LayoutGridSelectorHover] = ColorDefinitions.Black;
        this[ColorScheme.PageEditor.Border.TableSizeSelector] = ColorDefinitions.Black;
        this[ColorScheme.PageEditor.Border.TableSizeSelectorSelected] = ColorDefinitions.Black;
        this[ColorScheme.PageEditor.Border.TableSizeSelectorButtonHover] = ColorDefinitions.Black;
        this[ColorScheme.PageEditor.Border.ActionButton] = ColorDefinitions.Grey8;
        this[ColorScheme.PageEditor.Border.ValidationMessage] = ColorDefinitions.Red7;
        this[ColorScheme.PageEditor.Breadcrumb.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Breadcrumb.Text] = ColorDefinitions.Blue7;
        this[ColorScheme.PageEditor.Icon.Primary] = ColorDefinitions.Grey8;
        this[ColorScheme.PageEditor.Text.Primary] = ColorDefinitions.Grey9;
        this[ColorScheme.PageEditor.Text.Secondary] = ColorDefinitions.Grey7;
        this[ColorScheme.PageEditor.Text.Data] = ColorDefinitions.Blue7;
        this[ColorScheme.PageEditor.Text.ButtonDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.ButtonInverse] = ColorDefinitions.Grey10;
        this[ColorScheme.PageEditor.Text.TableSizeSelector] = ColorDefinitions.Black;
        // Create-page tab and category text is Midnight70; only the active tab switches, to Grey0,
        // so it reads on its LegacyBlue9 fill. Active categories keep Midnight70.
        this[ColorScheme.PageEditor.Text.CreatePageTab] = ColorDefinitions.Midnight70;
        this[ColorScheme.PageEditor.Text.CreatePageTabActive] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.CreatePageCategory] = ColorDefinitions.Midnight70;
        this[ColorScheme.PageEditor.Text.CreatePageCategoryActive] = ColorDefinitions.Midnight70;
        this[ColorScheme.PageEditor.Text.ActionButton] = ColorDefinitions.LegacyDimGray;
        this[ColorScheme.PageEditor.Text.ActionButtonDisabled] = ColorDefinitions.Hex_A0A0A0;
        this[ColorScheme.PageEditor.Text.DanglingArgumentError] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.ListViewButton] = ColorDefinitions.Grey10;
        this[ColorScheme.PageEditor.Text.PrimaryButton] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.InfoButton] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.SuccessButton] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.WarningButton] = ColorDefinitions.Grey0;
        this[ColorScheme.PageEditor.Text.DangerButton] = ColorDefinitions.Grey0;
        // The theme-settings warning uses its own amber hex pair with dark Midnight90 text rather
        // than the Orange ramp.
        this[ColorScheme.PageEditor.ThemeSettingsWarning.Background] = ColorDefinitions.Hex_F9C03A;
        this[ColorScheme.PageEditor.ThemeSettingsWarning.Border] = ColorDefinitions.Hex_ECA51C;
        this[ColorScheme.PageEditor.ThemeSettingsWarning.Text] = ColorDefinitions.Midnight90;
        // Connection points and resize handles share one set: Grey1 fill, Grey7 on hover, Grey5
        // border. Selection is Blue7 and fades to Blue7_Opacity50 for disabled objects.
        this[ColorScheme.MicroflowEditor.ConnectionPointBackgroundDefault] = ColorDefinitions.Grey1;
        this[ColorScheme.MicroflowEditor.ConnectionPointBackgroundMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.MicroflowEditor.ConnectionPointBorder] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.ResizeHandleBackgroundDefault] = ColorDefinitions.Grey1;
        this[ColorScheme.MicroflowEditor.ResizeHandleBackgroundMouseOver] = ColorDefinitions.Grey7;
        this[ColorScheme.MicroflowEditor.ResizeHandleBorder] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.SelectionBorder] = ColorDefinitions.Blue7;
        this[ColorScheme.MicroflowEditor.SelectionDisabledBorder] = ColorDefinitions.Blue7_Opacity50;
        // The paused-object border is Hex_FF4500 in the selected microflow and the lighter
        // Hex_FFA27F in others. Disabled captions use Grey9_Opacity50, the faded form of the Grey9
        // caption.
        this[ColorScheme.MicroflowEditor.Activity.Caption] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Activity.DisabledCaption] = ColorDefinitions.Grey9_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.PausedObjectBorderSelectedMicroflow] = ColorDefinitions.Hex_FF4500;
        this[ColorScheme.MicroflowEditor.Activity.PausedObjectBorderUnselectedMicroflow] = ColorDefinitions.Hex_FFA27F;
        // Activity colours come in four parallel sets keyed by colour name. Backgrounds take step
        // 2 of each hue except Blue, which uses Blue4 so it differs from LightBlue's Blue2; both
        // blues share the Blue5 border. Each DisabledBackground and DisabledBorder is the
        // _Opacity50 form of the matching enabled field, so adding a colour needs new _Opacity50
        // fields in ColorDefinitions first.
        this[ColorScheme.MicroflowEditor.Activity.Background.Blue] = ColorDefinitions.Blue4;
        this[ColorScheme.MicroflowEditor.Activity.Background.Gray] = ColorDefinitions.Grey2;
        this[ColorScheme.MicroflowEditor.Activity.Background.Green] = ColorDefinitions.Green2;
        this[ColorScheme.MicroflowEditor.Activity.Background.LightBlue] = ColorDefinitions.Blue2;
        this[ColorScheme.MicroflowEditor.Activity.Background.Orange] = ColorDefinitions.Orange2;
        this[ColorScheme.MicroflowEditor.Activity.Background.Purple] = ColorDefinitions.Purple2;
        this[ColorScheme.MicroflowEditor.Activity.Background.Red] = ColorDefinitions.Red2;
        this[ColorScheme.MicroflowEditor.Activity.Background.Yellow] = ColorDefinitions.Yellow2;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Blue] = ColorDefinitions.Blue4_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Gray] = ColorDefinitions.Grey2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Green] = ColorDefinitions.Green2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.LightBlue] = ColorDefinitions.Blue2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Orange] = ColorDefinitions.Orange2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Purple] = ColorDefinitions.Purple2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Red] = ColorDefinitions.Red2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Yellow] = ColorDefinitions.Yellow2_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.Border.Blue] = ColorDefinitions.Blue5;
        this[ColorScheme.MicroflowEditor.Activity.Border.Gray] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.Activity.Border.Green] = ColorDefinitions.Green5;
        this[ColorScheme.MicroflowEditor.Activity.Border.LightBlue] = ColorDefinitions.Blue5;
        this[ColorScheme.MicroflowEditor.Activity.Border.Orange] = ColorDefinitions.Orange4;
        this[ColorScheme.MicroflowEditor.Activity.Border.Purple] = ColorDefinitions.Purple4;
        this[ColorScheme.MicroflowEditor.Activity.Border.Red] = ColorDefinitions.Red4;
        this[ColorScheme.MicroflowEditor.Activity.Border.Yellow] = ColorDefinitions.Yellow5;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Blue] = ColorDefinitions.Blue5_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Gray] = ColorDefinitions.Grey5_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Green] = ColorDefinitions.Green5_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.LightBlue] = ColorDefinitions.Blue5_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Orange] = ColorDefinitions.Orange4_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Purple] = ColorDefinitions.Purple4_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Red] = ColorDefinitions.Red4_Opacity50;
        this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Yellow] = ColorDefinitions.Yellow5_Opacity50;
        // Annotations use a Grey2 fill, Grey8 border and Grey9 caption, with Grey7 for placeholder
        // text.
        this[ColorScheme.MicroflowEditor.Annotation.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.MicroflowEditor.Annotation.Border] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Annotation.Caption] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Annotation.PlaceHolder] = ColorDefinitions.Grey7;
        // Event shapes reuse the activity pairs: StartEvent and InheritanceSplit Green2/Green5,
        // EndEvent and ExclusiveMerge Red2/Red4, ErrorEvent and BreakEvent Orange2/Orange4,
        // ExclusiveSplit and Parameter Yellow2/Yellow5, ContinueEvent and Loop Grey2/Grey5.
        // Changing one of these fields recolours every shape that names it.
        this[ColorScheme.MicroflowEditor.BreakEvent.Background] = ColorDefinitions.Orange2;
        this[ColorScheme.MicroflowEditor.BreakEvent.Border] = ColorDefinitions.Orange4;
        this[ColorScheme.MicroflowEditor.ContinueEvent.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.MicroflowEditor.ContinueEvent.Border] = ColorDefinitions.Grey5;
        // The drag rectangle is a translucent Blue5_Opacity20 fill inside a solid Blue7 border.
        this[ColorScheme.MicroflowEditor.DragSelection.Border] = ColorDefinitions.Blue7;
        this[ColorScheme.MicroflowEditor.DragSelection.Background] = ColorDefinitions.Blue5_Opacity20;
        this[ColorScheme.MicroflowEditor.EndEvent.Background] = ColorDefinitions.Red2;
        this[ColorScheme.MicroflowEditor.EndEvent.Border] = ColorDefinitions.Red4;
        this[ColorScheme.MicroflowEditor.EntityAccessBadge.Background] = ColorDefinitions.Grey1;
        this[ColorScheme.MicroflowEditor.EntityAccessBadge.Border] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.ErrorEvent.Background] = ColorDefinitions.Orange2;
        this[ColorScheme.MicroflowEditor.ErrorEvent.Border] = ColorDefinitions.Orange4;
        this[ColorScheme.MicroflowEditor.ExclusiveMerge.Background] = ColorDefinitions.Red2;
        this[ColorScheme.MicroflowEditor.ExclusiveMerge.Border] = ColorDefinitions.Red4;
        this[ColorScheme.MicroflowEditor.ExclusiveSplit.Background] = ColorDefinitions.Yellow2;
        this[ColorScheme.MicroflowEditor.ExclusiveSplit.Border] = ColorDefinitions.Yellow5;
        this[ColorScheme.MicroflowEditor.ExclusiveSplit.Caption] = ColorDefinitions.Grey9;
        // Flow lines, arrowheads, Bezier handle borders and lines, and snap lines are Grey8. A
        // line turns Blue7 when selected, Red7 for errors, and Blue7_Opacity50 as the
        // insert-object preview. Bezier handles fill Grey0 and become solid Grey8 on hover; the
        // error-handling icon is Yellow5 for both fill and border.
        this[ColorScheme.MicroflowEditor.Flow.ArrowHead] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Flow.BezierHandleBackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.MicroflowEditor.Flow.BezierHandleBackgroundMouseOver] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Flow.BezierHandleBorder] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Flow.BezierHandleLine] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Flow.Caption] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Flow.CaptionBackground] = ColorDefinitions.Grey1;
        this[ColorScheme.MicroflowEditor.Flow.CaptionBorder] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.Flow.ErrorHandlingIconBackground] = ColorDefinitions.Yellow5;
        this[ColorScheme.MicroflowEditor.Flow.ErrorHandlingIconBorder] = ColorDefinitions.Yellow5;
        this[ColorScheme.MicroflowEditor.Flow.LineDefault] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.Flow.LineError] = ColorDefinitions.Red7;
        this[ColorScheme.MicroflowEditor.Flow.LineInsertObject] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.MicroflowEditor.Flow.LineSelected] = ColorDefinitions.Blue7;
        this[ColorScheme.MicroflowEditor.Flow.SnapLine] = ColorDefinitions.Grey8;
        this[ColorScheme.MicroflowEditor.InheritanceSplit.Background] = ColorDefinitions.Green2;
        this[ColorScheme.MicroflowEditor.InheritanceSplit.Border] = ColorDefinitions.Green5;
        this[ColorScheme.MicroflowEditor.InheritanceSplit.Caption] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Loop.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.MicroflowEditor.Loop.Border] = ColorDefinitions.Grey5;
        this[ColorScheme.MicroflowEditor.Loop.Caption] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Loop.WhileLabel] = ColorDefinitions.Blue7;
        // Suggestion line and point use Hex_0595DB; the point fades to Hex_0595DB_Opacity50 on
        // hover instead of darkening.
        this[ColorScheme.MicroflowEditor.ObleVio.SuggestionLine] = ColorDefinitions.Hex_0595DB;
        this[ColorScheme.MicroflowEditor.ObleVio.SuggestionPoint] = ColorDefinitions.Hex_0595DB;
        this[ColorScheme.MicroflowEditor.ObleVio.SuggestionPointMouseOver] = ColorDefinitions.Hex_0595DB_Opacity50;
        this[ColorScheme.MicroflowEditor.Parameter.Background] = ColorDefinitions.Yellow2;
        this[ColorScheme.MicroflowEditor.Parameter.Border] = ColorDefinitions.Yellow5;
        this[ColorScheme.MicroflowEditor.StartEvent.Border] = ColorDefinitions.Green5;
        this[ColorScheme.MicroflowEditor.StartEvent.Background] = ColorDefinitions.Green2;
        // Usage markers are Grey0 on Green8; disabled markers take the _Opacity50 form of both.
        this[ColorScheme.MicroflowEditor.Usage.Background] = ColorDefinitions.Green8;
        this[ColorScheme.MicroflowEditor.Usage.BackgroundDisabled] = ColorDefinitions.Green8_Opacity50;
        this[ColorScheme.MicroflowEditor.Usage.Foreground] = ColorDefinitions.Grey0;
        this[ColorScheme.MicroflowEditor.Usage.ForegroundDisabled] = ColorDefinitions.Grey0_Opacity50;
        // A highlighted variable name is Grey0 on a Blue7 fill; otherwise names are Grey9 and
        // types Blue7, each fading to its _Opacity50 form when disabled.
        this[ColorScheme.MicroflowEditor.Variable.NameBackgroundHighlight] = ColorDefinitions.Blue7;
        this[ColorScheme.MicroflowEditor.Variable.NameForegroundDefault] = ColorDefinitions.Grey9;
        this[ColorScheme.MicroflowEditor.Variable.NameForegroundDisabled] = ColorDefinitions.Grey9_Opacity50;
        this[ColorScheme.MicroflowEditor.Variable.NameForegroundHighlight] = ColorDefinitions.Grey0;
        this[ColorScheme.MicroflowEditor.Variable.TypeForeground] = ColorDefinitions.Blue7;
        this[ColorScheme.MicroflowEditor.Variable.TypeForegroundDisabled] = ColorDefinitions.Blue7_Opacity50;
        // Mapping parameters use a Hex_FBCD94 border over Hex_FEFBD9, separate from the Yellow
        // ramp used for microflow parameters; objects use Grey5 over Grey2 on a Grey1 canvas,
        // joined by Grey8 connections and arrows.
        this[ColorScheme.MappingEditor.SubtleText] = ColorDefinitions.Grey9;
        this[ColorScheme.MappingEditor.Arrow] = ColorDefinitions.Grey8;
        this[ColorScheme.MappingEditor.Background] = ColorDefinitions.Grey1;
        this[ColorScheme.MappingEditor.Connection] = ColorDefinitions.Grey8;
        this[ColorScheme.MappingEditor.Parameter.Border] = ColorDefinitions.Hex_FBCD94;
        this[ColorScheme.MappingEditor.Parameter.Background] = ColorDefinitions.Hex_FEFBD9;
        this[ColorScheme.MappingEditor.Object.Border] = ColorDefinitions.Grey5;
        this[ColorScheme.MappingEditor.Object.Background] = ColorDefinitions.Grey2;
        this[ColorScheme.WorkflowEditor.Background] = ColorDefinitions.Midnight5;
        // Critical console lines invert to Grey0 text on LegacyRed; warnings and errors use the
        // same fields as Text.Warning and Text.Error, and separators LegacyGray.
        this[ColorScheme.Console.Background.Critical] = ColorDefinitions.LegacyRed;
        this[ColorScheme.Console.Background.Separator] = ColorDefinitions.LegacyGray;
        this[ColorScheme.Console.Text.Warning] = ColorDefinitions.Hex_FF8C00;
        this[ColorScheme.Console.Text.Error] = ColorDefinitions.LegacyRed;
        this[ColorScheme.Console.Text.Critical] = ColorDefinitions.Grey0;
        // The conflicted value uses LegacyGray and the commit info panel Blue2. The notification
        // bar reuses the NotificationBar Info pair for conflicts and its Success pair for success,
        // with the same Grey3 and Grey4 close button.
        this[ColorScheme.VersionControl.ConflictStatusBar.ConflictedValue] = ColorDefinitions.LegacyGray;
        this[ColorScheme.VersionControl.CommitForm.InfoPanelBackColor] = ColorDefinitions.Blue2;
        this[ColorScheme.VersionControl.NotificationBar.BackgroundConflict] = ColorDefinitions.Blue2;
        this[ColorScheme.VersionControl.NotificationBar.BackgroundSuccess] = ColorDefinitions.Green2;
        this[ColorScheme.VersionControl.NotificationBar.BorderConflict] = ColorDefinitions.Blue7;
        this[ColorScheme.VersionControl.NotificationBar.BorderSuccess] = ColorDefinitions.Green8;
        this[ColorScheme.VersionControl.NotificationBar.Text] = ColorDefinitions.Grey9;
        this[ColorScheme.VersionControl.NotificationBar.CloseButton.BackgroundMouseDown] = ColorDefinitions.Grey4;
        this[ColorScheme.VersionControl.NotificationBar.CloseButton.BackgroundMouseOver] = ColorDefinitions.Grey3;
        // Error and warning badges use one field for both fill and border (Red7, Orange7);
        // recommendation badges pair a Blue7 fill with a Blue7_Opacity50 border. Badge text is
        // Grey0 for all three.
        this[ColorScheme.ObleVio.BadgeText] = ColorDefinitions.Grey0;
        this[ColorScheme.ObleVio.ErrorBadgeBackground] = ColorDefinitions.Red7;
        this[ColorScheme.ObleVio.ErrorBadgeBorder] = ColorDefinitions.Red7;
        this[ColorScheme.ObleVio.RecommendationBadgeBackground] = ColorDefinitions.Blue7;
        this[ColorScheme.ObleVio.RecommendationBadgeBorder] = ColorDefinitions.Blue7_Opacity50;
        this[ColorScheme.ObleVio.SuppressedBestPracticeBotRecommendationText] = ColorDefinitions.Hex_979797;
        this[ColorScheme.ObleVio.WarningBadgeBackground] = ColorDefinitions.Orange7;
        this[ColorScheme.ObleVio.WarningBadgeBorder] = ColorDefinitions.Orange7;
        this[ColorScheme.VersionControl.Revisions.Background.BranchCreation] = ColorDefinitions.Hex_90EE90;
        this[ColorScheme.VersionControl.Revisions.Text.BranchCreation] = ColorDefinitions.Black;
        // Incomplete project-security cells and unused module-security cells share LegacyYellow3,
        // so they recolour together.
        this[ColorScheme.ProjectSecurity.IncompleteCellText] = ColorDefinitions.Black;
        this[ColorScheme.ProjectSecurity.IncompleteCellBackground] = ColorDefinitions.LegacyYellow3;
        this[ColorScheme.ModuleSecurity.NotUsedCellBackground] = ColorDefinitions.LegacyYellow3;
        // The QR code sits on Grey0 with a Grey0 border, so the border widens the plain white
        // margin around it.
        this[ColorScheme.ViewAppDialog.QRCodeBackground] = ColorDefinitions.Grey0;
        this[ColorScheme.ViewAppDialog.QRCodeBorder] = ColorDefinitions.Grey0;
        // Sign-in uses the Legacy- and Midnight-named fields rather than the grey and blue ramps.
        // The main button is LegacyBlue9 and becomes LegacyBlue10 both on hover and when pressed;
        // the secondary button is Grey0, turning LegacyWhiteSmoke on hover, outlined in
        // Midnight70.
        this[ColorScheme.SignIn.Background] = ColorDefinitions.Grey0;
        this[ColorScheme.SignIn.TextDefault] = ColorDefinitions.Midnight65;
        this[ColorScheme.SignIn.TextHeader] = ColorDefinitions.Midnight90;
        this[ColorScheme.SignIn.ButtonBackgroundDefault] = ColorDefinitions.LegacyBlue9;
        this[ColorScheme.SignIn.ButtonBackgroundMouseOver] = ColorDefinitions.LegacyBlue10;
        this[ColorScheme.SignIn.ButtonBackgroundPressed] = ColorDefinitions.LegacyBlue10;
        this[ColorScheme.SignIn.ButtonTextDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.SignIn.SecondaryButtonBackgroundDefault] = ColorDefinitions.Grey0;
        this[ColorScheme.SignIn.SecondaryButtonBackgroundMouseOver] = ColorDefinitions.LegacyWhiteSmoke;
        this[ColorScheme.SignIn.SecondaryButtonBorderDefault] = ColorDefinitions.Midnight70;
        this[ColorScheme.SignIn.SecondaryButtonTextDefault] = ColorDefinitions.Midnight75;
        // The survey panel is Grey0 with the usual close-button scale, Grey3 on hover and Grey4
        // pressed, and Grey4 separators.
        this[ColorScheme.Survey.Background.Default] = ColorDefinitions.Grey0;
        this[ColorScheme.Survey.Background.CloseButtonHover] = ColorDefinitions.Grey3;
        this[ColorScheme.Survey.Background.CloseButtonPressed] = ColorDefinitions.Grey4;
        this[ColorScheme.Survey.Background.Separator] = ColorDefinitions.Grey4;
        // Delete shares Red7 with the error colours used throughout this method, such as
        // Flow.LineError and the ObleVio error badge.
        this[ColorScheme.ConsumedRestService.Method.Get] = ColorDefinitions.Blue7;
        this[ColorScheme.ConsumedRestService.Method.Post] = ColorDefinitions.Green9;
        this[ColorScheme.ConsumedRestService.Method.Put] = ColorDefinitions.Orange10;
        this[ColorScheme.ConsumedRestService.Method.Patch] = ColorDefinitions.Purple6;
        this[ColorScheme.ConsumedRestService.Method.Delete] = ColorDefinitions.Red7;
    }

    /// <summary>
    /// Private palette read only by Init. Each field is a static readonly ColorSchemeValue built
    /// once from a "#RRGGBB" string or derived from an earlier field with WithOpacity. Static
    /// initializers run in the order written across all declarations in this class, so a derived
    /// field must stay below the field it reads; moved above, it would read that field before it is
    /// assigned. The numbered ramps run from pale at 1 to deep at 10, for example Red1 "#FFE5E9" to
    /// Red10 "#780328".
    /// </summary>
    private static class ColorDefinitions
    {
        public static readonly ColorSchemeValue
            Violet1 = new ColorSchemeValue("#F7E0FF"),
            Violet2 = new ColorSchemeValue("#EDBEFE"),
            Violet3 = new ColorSchemeValue("#E195FD"),
            Violet4 = new ColorSchemeValue("#D66CFB"),
            Violet5 = new ColorSchemeValue("#CA49F8"),
            Violet6 = new ColorSchemeValue("#BF2BF2"),
            Violet7 = new ColorSchemeValue("#AB19DB"),
            Violet8 = new ColorSchemeValue("#950ABF"),
            Violet9 = new ColorSchemeValue("#780194"),
            Violet10 = new ColorSchemeValue("#5C0066");

        /// <summary>
        /// Faded shades exist for steps 2 and 4, the steps Init fades for microflow activity
        /// backgrounds and borders.
        /// </summary>
        public static readonly ColorSchemeValue
            Red1 = new ColorSchemeValue("#FFE5E9"),
            Red2 = new ColorSchemeValue("#FEC3C3"),
            Red2_Opacity50 = Red2.WithOpacity(50),
            Red3 = new ColorSchemeValue("#FD9C9D"),
            Red4 = new ColorSchemeValue("#FD7072"),
            Red4_Opacity50 = Red4.WithOpacity(50),
            Red5 = new ColorSchemeValue("#FB4A4C"),
            Red6 = new ColorSchemeValue("#EB2C30"),
            Red7 = new ColorSchemeValue("#D31E23"),
            Red8 = new ColorSchemeValue("#BC1622"),
            Red9 = new ColorSchemeValue("#9E051B"),
            Red10 = new ColorSchemeValue("#780328");

        /// <summary>
        /// Orange7 is the strong warning tone for badges and page-editor warning buttons; Orange2
        /// and Orange4 form the pale warning fill and border.
        /// </summary>
        public static readonly ColorSchemeValue
            Orange1 = new ColorSchemeValue("#FFEBDC"),
            Orange2 = new ColorSchemeValue("#FFD6B7"),
            Orange2_Opacity50 = Orange2.WithOpacity(50),
            Orange3 = new ColorSchemeValue("#FEBD90"),
            Orange4 = new ColorSchemeValue("#FEA166"),
            Orange4_Opacity50 = Orange4.WithOpacity(50),
            Orange5 = new ColorSchemeValue("#FB8741"),
            Orange6 = new ColorSchemeValue("#F07224"),
            Orange7 = new ColorSchemeValue("#DB5F12"),
            Orange8 = new ColorSchemeValue("#C2480C"),
            Orange9 = new ColorSchemeValue("#9E2A03"),
            Orange10 = new ColorSchemeValue("#7D1401");

        /// <summary>
        /// Yellow2 and Yellow5 are the fill and border for non-persistable entities, exclusive
        /// splits and parameters; Yellow9 is the text-editor variable colour.
        /// </summary>
        public static readonly ColorSchemeValue
            Yellow1 = new ColorSchemeValue("#FFF2CF"),
            Yellow2 = new ColorSchemeValue("#FFE9AC"),
            Yellow2_Opacity50 = Yellow2.WithOpacity(50),
            Yellow3 = new ColorSchemeValue("#FFDE84"),
            Yellow4 = new ColorSchemeValue("#FFD45D"),
            Yellow5 = new ColorSchemeValue("#FCC73A"),
            Yellow5_Opacity50 = Yellow5.WithOpacity(50),
            Yellow6 = new ColorSchemeValue("#F1B00B"),
            Yellow7 = new ColorSchemeValue("#E39600"),
            Yellow8 = new ColorSchemeValue("#C97800"),
            Yellow9 = new ColorSchemeValue("#A05700"),
            Yellow10 = new ColorSchemeValue("#803600");

        /// <summary>
        /// Green8 is the progress-bar, empty-preview and usage colour, and its Green8_Opacity50
        /// serves disabled usage markers.
        /// </summary>
        public static readonly ColorSchemeValue
            Green1 = new ColorSchemeValue("#E1FAE1"),
            Green2 = new ColorSchemeValue("#B8F3B8"),
            Green2_Opacity50 = Green2.WithOpacity(50),
            Green3 = new ColorSchemeValue("#92EE92"),
            Green4 = new ColorSchemeValue("#6CE66C"),
            Green5 = new ColorSchemeValue("#4FD84F"),
            Green5_Opacity50 = Green5.WithOpacity(50),
            Green6 = new ColorSchemeValue("#31C431"),
            Green7 = new ColorSchemeValue("#1DB11D"),
            Green8 = new ColorSchemeValue("#0D990D"),
            Green8_Opacity50 = Green8.WithOpacity(50),
            Green9 = new ColorSchemeValue("#0A7D0A"),
            Green10 = new ColorSchemeValue("#076407");

        /// <summary>
        /// Blue7 "#146FF4" is the main accent, used for focus, selection, links and primary buttons
        /// throughout Init. Blue5 has two faded forms, WithOpacity(20) for the microflow drag fill
        /// and WithOpacity(50) for disabled notification buttons and activity borders, so one base
        /// can carry several opacity amounts.
        /// </summary>
        public static readonly ColorSchemeValue
            Blue1 = new ColorSchemeValue("#DCEEFE"),
            Blue2 = new ColorSchemeValue("#C2E2FF"),
            Blue2_Opacity50 = Blue2.WithOpacity(50),
            Blue3 = new ColorSchemeValue("#99D0FF"),
            Blue4 = new ColorSchemeValue("#6EBDFF"),
            Blue4_Opacity50 = Blue4.WithOpacity(50),
            Blue5 = new ColorSchemeValue("#47A9FF"),
            Blue5_Opacity20 = Blue5.WithOpacity(20),
            Blue5_Opacity50 = Blue5.WithOpacity(50),
            Blue6 = new ColorSchemeValue("#298EFB"),
            Blue7 = new ColorSchemeValue("#146FF4"),
            Blue7_Opacity50 = Blue7.WithOpacity(50),
            Blue8 = new ColorSchemeValue("#064AE4"),
            Blue9 = new ColorSchemeValue("#0123C6"),
            Blue10 = new ColorSchemeValue("#0006AB");

        /// <summary>
        /// Purple2 and Purple4 are the remote-entity and purple-activity pair; Purple6 colours
        /// runtime tokens and the Patch method.
        /// </summary>
        public static readonly ColorSchemeValue
            Purple1 = new ColorSchemeValue("#E2E0FC"),
            Purple2 = new ColorSchemeValue("#CDC4FF"),
            Purple2_Opacity50 = Purple2.WithOpacity(50),
            Purple3 = new ColorSchemeValue("#B2A1FF"),
            Purple4 = new ColorSchemeValue("#9C81FE"),
            Purple4_Opacity50 = Purple4.WithOpacity(50),
            Purple5 = new ColorSchemeValue("#845EFF"),
            Purple6 = new ColorSchemeValue("#6E3AFD"),
            Purple7 = new ColorSchemeValue("#5B1BEF"),
            Purple8 = new ColorSchemeValue("#4701D4"),
            Purple9 = new ColorSchemeValue("#3806AC"),
            Purple10 = new ColorSchemeValue("#2F008C");

        /// <summary>
        /// Grey0 is white and Grey10 "#0A1324" the darkest step; Init builds most surfaces, borders
        /// and text from this ramp. Grey10 has two faded forms, 50 for disabled notification text
        /// and buttons and 65 for the app selector blur.
        /// </summary>
        public static readonly ColorSchemeValue
            Grey0 = new ColorSchemeValue("#FFFFFF"),
            Grey0_Opacity50 = Grey0.WithOpacity(50),
            Grey1 = new ColorSchemeValue("#F7F7F7"),
            Grey1_Opacity50 = Grey1.WithOpacity(50),
            Grey2 = new ColorSchemeValue("#F2F2F3"),
            Grey2_Opacity50 = Grey2.WithOpacity(50),
            Grey3 = new ColorSchemeValue("#E7E7E9"),
            Grey3_Opacity50 = Grey3.WithOpacity(50),
            Grey4 = new ColorSchemeValue("#D9DBDD"),
            Grey5 = new ColorSchemeValue("#C1C3C8"),
            Grey5_Opacity50 = Grey5.WithOpacity(50),
            Grey6 = new ColorSchemeValue("#9EA2A9"),
            Grey7 = new ColorSchemeValue("#6B707B"),
            Grey7_Opacity50 = Grey7.WithOpacity(50),
            Grey8 = new ColorSchemeValue("#535965"),
            Grey8_Opacity50 = Grey8.WithOpacity(50),
            Grey9 = new ColorSchemeValue("#2F3646"),
            Grey9_Opacity50 = Grey9.WithOpacity(50),
            Grey10 = new ColorSchemeValue("#0A1324"),
            Grey10_Opacity50 = Grey10.WithOpacity(50),
            Grey10_Opacity65 = Grey10.WithOpacity(65);

        /// <summary>
        /// Transparent is black at WithOpacity(0), built from its own new value rather than from
        /// Black, so it does not depend on Black's position or value.
        /// </summary>
        public static readonly ColorSchemeValue
            Transparent = new ColorSchemeValue("#000000").WithOpacity(0);

        /// <summary>
        /// The title-bar close button's hover and pressed reds.
        /// </summary>
        public static readonly ColorSchemeValue
            Hex_F1707A = new ColorSchemeValue("#F1707A"),
            Hex_E81123 = new ColorSchemeValue("#E81123");

        /// <summary>
        /// Black must stay above PageEditorOverlay, which is derived from it with WithOpacity(35).
        /// </summary>
        public static readonly ColorSchemeValue
            Black = new ColorSchemeValue("#000000");

        /// <summary>
        /// LegacyBlue9 drives the create-page dialog and sign-in accents; its 15 and 50 opacity
        /// forms serve the page-editor highlight overlay and the category hover border.
        /// </summary>
        public static readonly ColorSchemeValue
            LegacyBlue9 = new ColorSchemeValue("#0098EC"),
            LegacyBlue9_Opacity15 = LegacyBlue9.WithOpacity(15),
            LegacyBlue9_Opacity50 = LegacyBlue9.WithOpacity(50),
            LegacyBlue10 = new ColorSchemeValue("#0086D9");

        /// <summary>
        /// ZenranixGray is used for Background.Tag and as the opaque base of the four Toggle blends
        /// in Init.
        /// </summary>
        public static readonly ColorSchemeValue
            ZenranixGray = new ColorSchemeValue("#EEEEEE");

        /// <summary>
        /// Midnight10 has the same "#E7E7E9" string as Grey3 but is a separate field, so editing
        /// one does not change the other.
        /// </summary>
        public static readonly ColorSchemeValue
            Midnight5 = new ColorSchemeValue("#F3F3F4"),
            Midnight10 = new ColorSchemeValue("#E7E7E9"),
            Midnight20 = new ColorSchemeValue("#CED0D3"),
            Midnight25 = new ColorSchemeValue("#C2C4C9"),
            Midnight50 = new ColorSchemeValue("#858992"),
            Midnight65 = new ColorSchemeValue("#606671"),
            Midnight70 = new ColorSchemeValue("#545A66"),
            Midnight75 = new ColorSchemeValue("#474E5C"),
            Midnight90 = new ColorSchemeValue("#232B3B");

        public static readonly ColorSchemeValue LegacyYellow3 = new ColorSchemeValue("#FFEDAA");

        /// <summary>
        /// Each Hex_ field is named after its own string, so a changed string calls for a new name
        /// and for every reference in Init to follow it.
        /// </summary>
        public static readonly ColorSchemeValue
            Hex_F0F0F0 = new ColorSchemeValue("#F0F0F0"),
            Hex_0B61CD = new ColorSchemeValue("#0B61CD"),
            Hex_A0A0A0 = new ColorSchemeValue("#A0A0A0"),
            Hex_E1E1E1 = new ColorSchemeValue("#E1E1E1"),
            Hex_778899 = new ColorSchemeValue("#778899"),
            Hex_FFE35D = new ColorSchemeValue("#FFE35D"),
            Hex_979797 = new ColorSchemeValue("#979797"),
            Hex_0595DB = new ColorSchemeValue("#0595DB"),
            Hex_0595DB_Opacity50 = Hex_0595DB.WithOpacity(50),
            Hex_E5E5E5 = new ColorSchemeValue("#E5E5E5"),
            Hex_FEFEFE = new ColorSchemeValue("#FEFEFE"),
            Hex_FBCD94 = new ColorSchemeValue("#FBCD94"),
            Hex_FF4500 = new ColorSchemeValue("#FF4500"),
            Hex_FFA27F = new ColorSchemeValue("#FFA27F"),
            Hex_FEFBD9 = new ColorSchemeValue("#FEFBD9"),
            Hex_FF8C00 = new ColorSchemeValue("#FF8C00"),
            Hex_F9C03A = new ColorSchemeValue("#F9C03A"),
            Hex_ECA51C = new ColorSchemeValue("#ECA51C"),
            Hex_90EE90 = new ColorSchemeValue("#90EE90"),
            Hex_0078D7 = new ColorSchemeValue("#0078D7");

        /// <summary>
        /// LegacyBlue_Opacity8 is the faint fill of the domain-model drag selection and is derived
        /// from LegacyBlue, so it must stay below it.
        /// </summary>
        public static readonly ColorSchemeValue
            LegacyRed = new ColorSchemeValue("#FF0000"),
            LegacyBlue = new ColorSchemeValue("#0000FF"),
            LegacyBlue_Opacity8 = LegacyBlue.WithOpacity(8),
            LegacyGray = new ColorSchemeValue("#808080"),
            LegacyLightGray = new ColorSchemeValue("#D3D3D3"),
            LegacyDimGray = new ColorSchemeValue("#696969"),
            LegacyAliceBlue = new ColorSchemeValue("#F0F8FF"),
            LegacyWhiteSmoke = new ColorSchemeValue("#F5F5F5");


        /// <summary>
        /// PageEditorOverlay is the only field in this group derived from another, here from Black
        /// declared above; the rest are plain hex values.
        /// </summary>
        public static readonly ColorSchemeValue
            PageEditorLightBlue = new ColorSchemeValue("#CDEAF8"),
            PageEditorBabyBlue = new ColorSchemeValue("#82CAED"),
            PageEditorOverlay = Black.WithOpacity(35),
            PageEditorGreen = new ColorSchemeValue("#5DDA54"),
            PageEditorLightGreen = new ColorSchemeValue("#AEEDAA");
    }
}
