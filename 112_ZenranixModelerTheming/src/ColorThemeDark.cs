/*
 * Builds the color set for the dark theme. Init walks a long list of scheme keys and stores a
 * palette value under each one through the indexer that ColorThemeBase provides, and the Theme
 * override names Theme.Dark as the theme these values belong to. Every concrete value comes from
 * the private nested ColorDefinitions class, where base colors are built from hex strings and
 * translucent variants are derived from a base with WithOpacity. A few keys get a Blend result
 * instead, from either a scheme key assigned earlier in Init or two palette values. Because those
 * Blend calls name keys, the order of assignments in Init matters for them.
 */
using System;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Internal, so only code in the same assembly can create it and call Init. It declares no
    /// storage of its own: every value goes through the base class indexer. What an unset key
    /// returns, or what happens when a key is written twice, is therefore decided in ColorThemeBase
    /// and not here.
    /// </summary>
    internal class ColorThemeDark : ColorThemeBase
    {
        /// <summary>
        /// Read-only and expression-bodied, so every read yields Theme.Dark and no field backs it.
        /// It is the only member that ties the assignments in Init to a Theme value, so a copy of
        /// this class made for another theme must change it along with the colors.
        /// </summary>
        protected override Theme Theme => Theme.Dark;

        /// <summary>
        /// Runs as one straight sequence of indexer writes with no branches, loops or parameters,
        /// so its result depends only on the ColorDefinitions fields and on what the Blend calls
        /// return. The grouping by UI area is for readers. A plain assignment can move anywhere in
        /// the method without changing its value. Only the lines that pass a scheme key to Blend
        /// depend on what has been assigned before them.
        /// </summary>
        public void Init()
        {
            // This file contains all color assignments for the Dark theme (previous default theme).
            // All colors should be defined using a new name in one of the following ways:
            // - If the color is already defined, this color can be reused. This way, changing the color is all that is needed to update the theme.
            // - If the color is only used once, inline the color. This way, changing the color is all that is needed to update the theme and there is no risk
            //   of the color being reused by another control in the future with different requirements.
            // - If the color is not in the palette, add a new color to the palette and reuse this color. This way, changing the color is all that is needed 
            //   to update the theme and there is no risk of the color being reused by another control in the future with different requirements.
            // The convention for names of colors should be:
            //     ControlName.Propertyname.State.Variation
            // In which:
            //     ControlName: the PascalCased name of the control for which the color is used. 
            //                  For mockup colors which are not linked to a control, the control may be left out
            //      Variation: when a color can be used in different variations it is the convention to always name the variation
            // 
            // Note: it is highly preferred to use constants for the colors, instead of including the full &HAARRGGBB values.

            // Controls
            // Shared colors, for which no Variation is needed.

            // Animations
            this[ColorScheme.Accent.Inverse] = ColorThemeDark.ColorDefinitions.Grey1;

            // Breadcrumbs
            this[ColorScheme.Breadcrumbs.Background] = ColorDefinitions.Grey2;
            // Both link states map to Blue7, so in this theme a disabled breadcrumb link gets the
            // same color as an enabled one. Giving the disabled state its own look needs a new
            // value only on the second line. The Background above uses Grey2, the step that most
            // panel and window surfaces below also use.
            this[ColorScheme.Breadcrumbs.LinkButtonDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Breadcrumbs.LinkButtonDisabled] = ColorDefinitions.Blue7;

            // Background
            this[ColorScheme.Background.Default] = ColorDefinitions.Grey1;
            // The Default key assigned just above is more than a final color. Later lines in the
            // NotificationBar and VersionControl groups pass ColorScheme.Background.Default itself
            // to Blend, so its assignment stays ahead of them. DropShadow takes Grey0, the lowest
            // grey step, which Window.Border, Window.TitleBar.Background and DockControl.Splitter
            // also use.
            this[ColorScheme.Background.DropShadow] = ColorDefinitions.Grey0;
            // Grey3Point5 sits outside the numbered Grey ramp. Besides popups, only PageEditor
            // keys read it: the CreatePage dialog header, footer, category list and items, and the
            // selected table-size and layout-grid selector buttons. Changing it therefore affects
            // exactly that set.
            this[ColorScheme.Background.Popup] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.Background.Selection] = ColorDefinitions.Blue5;
            // Selection and SelectionInactive share the Blue5 base, with the inactive form taken
            // at the opacity of 50 given in its field name. Retuning Blue5 in ColorDefinitions
            // moves both states together. The same Blue5_Opacity50 also colors the PageEditor
            // document header and the hover border of CreatePage category items.
            this[ColorScheme.Background.SelectionInactive] = ColorDefinitions.Blue5_Opacity50;
            // Tag uses Grey4, the same step that selected ComboBox items and selected or pressed
            // ContextMenu entries use, so tags and selected list entries share one color.
            this[ColorScheme.Background.Tag] = ColorDefinitions.Grey4;

            // Text
            this[ColorScheme.Text.Alternate] = ColorDefinitions.Grey7;
            // Most text keys in Init reuse Grey9, which the Default key here takes. Alternate
            // above steps down to Grey7, and InfoWindow below steps up to Grey10, the top of the
            // ramp. As a traced example, Text.Default takes ColorDefinitions.Grey9, which is
            // constructed from the string "#DEDEDE".
            this[ColorScheme.Text.Default] = ColorDefinitions.Grey9;
            // Error text uses Red5 and Warning text uses Orange7. The red in most other
            // error-related keys is Red7: dock badges, Console text, notification borders and flow
            // error lines. Keep the two reds in mind when changing either.
            this[ColorScheme.Text.Error] = ColorDefinitions.Red5;
            this[ColorScheme.Text.GlyphIcon] = ColorDefinitions.Grey9;
            this[ColorScheme.Text.InfoWindow] = ColorDefinitions.Grey10;
            // Link shares Blue7 with the breadcrumb link buttons, MxDock.Text.Link and most focus,
            // selection and popup borders. Changing Blue7 in ColorDefinitions therefore recolors
            // interactive and selected elements across the whole theme at once.
            this[ColorScheme.Text.Link] = ColorDefinitions.Blue7;
            this[ColorScheme.Text.Selection] = ColorDefinitions.Grey8;
            this[ColorScheme.Text.Warning] = ColorDefinitions.Orange7;

            // Tool Tip
            this[ColorScheme.ToolTip.Background] = ColorDefinitions.Grey9;
            // Tool tips reverse the usual pairing. Background takes Grey9, the default text step,
            // and Text takes Grey1, the default background step, with a Grey4 border between them.
            // Both values have to move together, or the text loses its contrast against the box.
            this[ColorScheme.ToolTip.Border] = ColorDefinitions.Grey4;
            this[ColorScheme.ToolTip.Text] = ColorDefinitions.Grey1;

            // DockControl
            this[ColorScheme.DockControl.Background] = ColorDefinitions.Grey1;
            // CanvasEditorBackground holds Grey1 just like Background.Default, but it is a
            // separate key. The DomainModelEditor annotation and entity backgrounds pass this key
            // to Blend, so they follow it rather than Background.Default. Changing one of the two
            // keys leaves the other key's blends unchanged.
            this[ColorScheme.DockControl.CanvasEditorBackground] = ColorDefinitions.Grey1;
            // The dock's close and menu buttons both use Grey3 on hover but differ when pressed.
            // The close button goes to Grey4 and the menu button to Grey2. Both draw their icons
            // in Grey7.
            this[ColorScheme.DockControl.CloseButtonBackgroundMouseDown] = ColorDefinitions.Grey4;
            this[ColorScheme.DockControl.CloseButtonBackgroundMouseOver] = ColorDefinitions.Grey3;
            this[ColorScheme.DockControl.CloseButtonIcon] = ColorDefinitions.Grey7;
            this[ColorScheme.DockControl.MenuButtonBackgroundMouseDown] = ColorDefinitions.Grey2;
            this[ColorScheme.DockControl.MenuButtonBackgroundMouseOver] = ColorDefinitions.Grey3;
            this[ColorScheme.DockControl.MenuButtonIcon] = ColorDefinitions.Grey7;
            // The splitter uses Grey0, below the Grey1 dock background, so the line between docked
            // panels stays darker than the panels on both sides. The selected and hovered tab
            // items share Grey2, and the tab strip matches the dock background.
            this[ColorScheme.DockControl.Splitter] = ColorDefinitions.Grey0;
            this[ColorScheme.DockControl.TabbedEditorBackground] = ColorDefinitions.Grey3;
            this[ColorScheme.DockControl.TabItemBackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.DockControl.TabItemBackgroundSelected] = ColorDefinitions.Grey2;
            this[ColorScheme.DockControl.TabItemTextDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.DockControl.TabItemTextSelected] = ColorDefinitions.Blue7;
            this[ColorScheme.DockControl.TabStripBackground] = ColorDefinitions.Grey1;
            this[ColorScheme.DockControl.ToolWindowBackground] = ColorDefinitions.Grey2;
            // Badge backgrounds vary by kind: Grey7 by default, Red7 for errors and Blue7 for
            // recommendations. ToolWindowBadgeText below is a single Grey1 for all three, so any
            // new badge background must still read against Grey1 text.
            this[ColorScheme.DockControl.ToolWindowBadgeBackgroundDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.DockControl.ToolWindowBadgeBackgroundError] = ColorDefinitions.Red7;
            this[ColorScheme.DockControl.ToolWindowBadgeBackgroundRecommendation] = ColorDefinitions.Blue7;
            this[ColorScheme.DockControl.ToolWindowBadgeText] = ColorDefinitions.Grey1;
            // The unsaved-document marker shares Blue7 with the selected tab text above, so both
            // follow any change to that accent step.
            this[ColorScheme.DockControl.UnsavedDocumentIndicator] = ColorDefinitions.Blue7;

            // Notification Bar
            this[ColorScheme.NotificationBar.BackgroundDanger] = Blend(ColorScheme.Background.Default, ColorDefinitions.Red5_Opacity20);
            // Each notification background blends the Background.Default key with a 20-opacity
            // tint of its own hue: Danger with Red5_Opacity20, Info with Blue5, Neutral with
            // Grey5, Success with Green5 and Warning with Orange5. The first argument is a key
            // rather than a palette value. These lines therefore stay after the Background.Default
            // assignment near the top of Init; moving them earlier could change what Blend is
            // given.
            this[ColorScheme.NotificationBar.BackgroundInfo] = Blend(ColorScheme.Background.Default, ColorDefinitions.Blue5_Opacity20);
            this[ColorScheme.NotificationBar.BackgroundNeutral] = Blend(ColorScheme.Background.Default, ColorDefinitions.Grey5_Opacity20);
            this[ColorScheme.NotificationBar.BackgroundSuccess] = Blend(ColorScheme.Background.Default, ColorDefinitions.Green5_Opacity20);
            this[ColorScheme.NotificationBar.BackgroundWarning] = Blend(ColorScheme.Background.Default, ColorDefinitions.Orange5_Opacity20);
            // Each border uses the step-7 color of the hue whose step 5 tints the background.
            // Danger pairs Red5_Opacity20 with Red7, Info pairs Blue5_Opacity20 with Blue7, and
            // Neutral follows the same rule with Grey5_Opacity20 and Grey7. A new kind should
            // follow the pattern so its border stands out from its tinted fill.
            this[ColorScheme.NotificationBar.BorderDanger] = ColorDefinitions.Red7;
            this[ColorScheme.NotificationBar.BorderInfo] = ColorDefinitions.Blue7;
            this[ColorScheme.NotificationBar.BorderNeutral] = ColorDefinitions.Grey7;
            this[ColorScheme.NotificationBar.BorderSuccess] = ColorDefinitions.Green7;
            this[ColorScheme.NotificationBar.BorderWarning] = ColorDefinitions.Orange7;
            // Text is a single Grey9 for every kind. The close button uses Grey4 when pressed and
            // Grey3 on hover, the same pair as the dock close button and the VersionControl
            // notification close button.
            this[ColorScheme.NotificationBar.Text] = ColorDefinitions.Grey9;
            this[ColorScheme.NotificationBar.CloseButton.BackgroundMouseDown] = ColorDefinitions.Grey4;
            this[ColorScheme.NotificationBar.CloseButton.BackgroundMouseOver] = ColorDefinitions.Grey3;

            // Status Bar
            this[ColorScheme.StatusBar.Background] = ColorDefinitions.Grey1;
            // The language dropdown starts at Grey1, the same as the status bar behind it, so at
            // rest it has no visible fill. It steps to Grey2 on hover and Grey3 when pressed.
            this[ColorScheme.StatusBar.Text] = ColorDefinitions.Grey9;
            this[ColorScheme.StatusBar.LanguageDropDown.BackgroundDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.StatusBar.LanguageDropDown.BackgroundMouseDown] = ColorDefinitions.Grey3;
            this[ColorScheme.StatusBar.LanguageDropDown.BackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.StatusBar.ProgressBar.Background] = ColorDefinitions.Grey3;
            // The status bar's progress bar uses the same Green7 bar on a Grey3 track as
            // Controls.ProgressBar further down, so both progress indicators match.
            this[ColorScheme.StatusBar.ProgressBar.Bar] = ColorDefinitions.Green7;

            // Toolbox
            this[ColorScheme.Toolbox.TileBackground] = ColorDefinitions.Grey2;
            // The tile border at rest equals the Grey2 tile background, so the edge appears only
            // when hover (Grey4) or press (Blue7) changes it.
            this[ColorScheme.Toolbox.TileBorderDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.Toolbox.TileBorderMouseDown] = ColorDefinitions.Blue7;
            this[ColorScheme.Toolbox.TileBorderMouseOver] = ColorDefinitions.Grey4;
            this[ColorScheme.Toolbox.TileFallbackIconBackground] = ColorDefinitions.Grey3;
            this[ColorScheme.Toolbox.Preview.Text] = ColorDefinitions.Grey9;
            this[ColorScheme.Toolbox.Preview.Background] = ColorDefinitions.Grey2;
            // BackgroundEmpty uses Green7, the same value as ImageSelector.ImageBackgroundEmpty,
            // which sets an empty preview apart from the Grey2 used for a filled one.
            this[ColorScheme.Toolbox.Preview.BackgroundEmpty] = ColorDefinitions.Green7;

            // Window
            this[ColorScheme.Window.Background] = ColorDefinitions.Grey2;
            // Window surfaces use Grey2 for the background, banner and panel. The border and title
            // bar drop to Grey0, and the title bar foreground and button glyphs use Grey10, the
            // top of the ramp.
            this[ColorScheme.Window.BannerBackground] = ColorDefinitions.Grey2;
            this[ColorScheme.Window.BannerText] = ColorDefinitions.Grey9;
            this[ColorScheme.Window.Border] = ColorDefinitions.Grey0;
            this[ColorScheme.Window.PanelBackground] = ColorDefinitions.Grey2;
            this[ColorScheme.Window.TitleBar.Background] = ColorDefinitions.Grey0;
            this[ColorScheme.Window.TitleBar.Foreground] = ColorDefinitions.Grey10;
            // These two lines are the only reads of the Hex_ palette fields. The title bar close
            // button takes Hex_E81123 on hover and Hex_F1707A when pressed, while the other title
            // bar buttons use Grey1 on hover and Grey2 when pressed.
            this[ColorScheme.Window.TitleBar.Button.BackgroundMouseDownClose] = ColorDefinitions.Hex_F1707A;
            this[ColorScheme.Window.TitleBar.Button.BackgroundMouseDownDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.Window.TitleBar.Button.BackgroundMouseOverClose] = ColorDefinitions.Hex_E81123;
            this[ColorScheme.Window.TitleBar.Button.BackgroundMouseOverDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.Window.TitleBar.Button.Foreground] = ColorDefinitions.Grey10;

            // Controls

            // ActionButton
            this[ColorScheme.Controls.ActionButton.Background.Default] = ColorDefinitions.Grey2;
            // The ActionButton shows state mostly through its border: Grey4 at rest and when
            // disabled, Grey6 on hover and Blue7 with focus. The background is Grey2 except Grey3
            // when disabled and Grey1 with focus.
            this[ColorScheme.Controls.ActionButton.Background.Disabled] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.ActionButton.Background.Focus] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.ActionButton.Background.MouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ActionButton.Border.Default] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ActionButton.Border.Disabled] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ActionButton.Border.Focus] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.ActionButton.Border.MouseOver] = ColorDefinitions.Grey6;
            // Disabled ActionButton text uses the opaque Grey6 step. In the Button group below,
            // disabled states are opacity variants instead, so the two controls dim in different
            // ways.
            this[ColorScheme.Controls.ActionButton.Text.Default] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.ActionButton.Text.Disabled] = ColorDefinitions.Grey6;

            // Button
            this[ColorScheme.Controls.Button.BackgroundDefault] = ColorDefinitions.Grey4;
            // Each disabled value is the matching enabled value at opacity 50. BackgroundDefault
            // Grey4 becomes Grey4_Opacity50, BorderDefault Grey6 becomes Grey6_Opacity50, and
            // TextDefault Grey10 becomes Grey10_Opacity50. Grey6_Opacity50 is read only in this
            // group, so it can be retuned without touching other keys.
            this[ColorScheme.Controls.Button.BackgroundDisabled] = ColorDefinitions.Grey4_Opacity50;
            this[ColorScheme.Controls.Button.BackgroundMouseDown] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.Button.BackgroundMouseOver] = ColorDefinitions.Grey5;
            this[ColorScheme.Controls.Button.BorderDefault] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.Button.BorderDisabled] = ColorDefinitions.Grey6_Opacity50;
            // Every other enabled border state (default, hover, pressed) is Grey6. Only the
            // default-button marker, in Blue7, and the disabled variant change a Button's border.
            this[ColorScheme.Controls.Button.BorderIsDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Button.BorderMouseDown] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.Button.BorderMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.Button.TextDefault] = ColorDefinitions.Grey10;
            this[ColorScheme.Controls.Button.TextDisabled] = ColorDefinitions.Grey10_Opacity50;

            // PrimaryButton
            this[ColorScheme.Controls.PrimaryButton.BackgroundDefault] = ColorDefinitions.Blue7;
            // Primary buttons climb the Blue ramp with interaction: Blue7 at rest, Blue8 on hover
            // and Blue9 when pressed. The border matches the background in every state, and the
            // disabled state uses Blue7_Opacity50 for both. Text is Grey0 on all of these blues,
            // and Grey0_Opacity50 when disabled.
            this[ColorScheme.Controls.PrimaryButton.BackgroundDisabled] = ColorDefinitions.Blue7_Opacity50;
            this[ColorScheme.Controls.PrimaryButton.BackgroundMouseDown] = ColorDefinitions.Blue9;
            this[ColorScheme.Controls.PrimaryButton.BackgroundMouseOver] = ColorDefinitions.Blue8;
            this[ColorScheme.Controls.PrimaryButton.BorderDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.PrimaryButton.BorderDisabled] = ColorDefinitions.Blue7_Opacity50;
            this[ColorScheme.Controls.PrimaryButton.BorderMouseDown] = ColorDefinitions.Blue9;
            this[ColorScheme.Controls.PrimaryButton.BorderMouseOver] = ColorDefinitions.Blue8;
            this[ColorScheme.Controls.PrimaryButton.TextDefault] = ColorDefinitions.Grey0;
            this[ColorScheme.Controls.PrimaryButton.TextDisabled] = ColorDefinitions.Grey0_Opacity50;

            // SplitButton
            this[ColorScheme.Controls.SplitButton.MenuBackgroundDefault] = ColorDefinitions.Grey2;
            // The split button menu goes from Grey2 to Grey3 on hover. Its Blue7 border matches
            // the ComboBox popup, DateTimePicker popup and autocompletion list borders, and its
            // Grey4 separator matches the ContextMenu and ToolBar separators.
            this[ColorScheme.Controls.SplitButton.MenuBackgroundMouseOver] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.SplitButton.MenuBorder] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.SplitButton.MenuSeparator] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.SplitButton.MenuTextDefault] = ColorDefinitions.Grey9;

            // CheckBox
            this[ColorScheme.Controls.CheckBox.BackgroundDefault] = ColorDefinitions.Transparent;
            // CheckBox backgrounds stay Transparent until checked. A checked box fills with Grey9,
            // or Grey9_Opacity50 when disabled. The mark further down is Grey1, so it depends on
            // that light fill for contrast.
            this[ColorScheme.Controls.CheckBox.BackgroundDisabled] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.CheckBox.BackgroundCheckedDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.CheckBox.BackgroundCheckedDisabled] = ColorDefinitions.Grey9_Opacity50;
            this[ColorScheme.Controls.CheckBox.BackgroundMouseOver] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.CheckBox.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.CheckBox.BorderDisabled] = ColorDefinitions.Grey4_Opacity50;
            this[ColorScheme.Controls.CheckBox.BorderCheckedDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.CheckBox.BorderCheckedDisabled] = ColorDefinitions.Grey9_Opacity50;
            // Hover moves the unchecked border from Grey4 to Grey9, the same as the checked
            // border, so a hovered unchecked box shows the checked outline without the fill.
            this[ColorScheme.Controls.CheckBox.BorderMouseOver] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.CheckBox.MarkDefault] = ColorDefinitions.Grey1;
            // MarkDisabled equals MarkDefault (Grey1). A disabled checked box is told apart by its
            // half-opacity background and border, not by its mark.
            this[ColorScheme.Controls.CheckBox.MarkDisabled] = ColorDefinitions.Grey1;

            // CheckBoxList
            this[ColorScheme.Controls.CheckBoxList.Background] = ColorDefinitions.Transparent;
            // The list container has no fill of its own (Transparent), and its Grey1 border
            // matches the default window background step.
            this[ColorScheme.Controls.CheckBoxList.Border] = ColorDefinitions.Grey1;

            // ComboBox
            this[ColorScheme.Controls.ComboBox.BackgroundDefault] = ColorDefinitions.Grey2;
            // The ComboBox background stays Grey2 in the default, editable, hover and pressed
            // states, and only Disabled changes it, to Grey3. State feedback comes from the
            // border: Grey4 at rest, Grey6 on hover and Blue7 when pressed.
            this[ColorScheme.Controls.ComboBox.BackgroundDisabled] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.ComboBox.BackgroundEditable] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ComboBox.BackgroundMouseDown] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ComboBox.BackgroundMouseDownEditable] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ComboBox.BackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ComboBox.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ComboBox.BorderDisabled] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ComboBox.BorderMouseDown] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.ComboBox.BorderMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.ComboBox.IconDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.ComboBox.IconDisabled] = ColorDefinitions.Grey7_Opacity50;
            this[ColorScheme.Controls.ComboBox.ItemBackgroundMouseOver] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.ComboBox.ItemBackgroundSelected] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ComboBox.PopupBackground] = ColorDefinitions.Grey2;
            // The popup uses a Grey2 body with a Blue7 border, the same pair as the DateTimePicker
            // calendar popup and the split button menu.
            this[ColorScheme.Controls.ComboBox.PopupBorder] = ColorDefinitions.Blue7;

            // Common
            this[ColorScheme.Controls.Common.BackgroundDisabled] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.Common.BorderContainer] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.Common.BorderSelection] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Common.Focus] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.Common.HighlightBackground] = ColorDefinitions.Yellow5;
            // The qualified ColorThemeDark.ColorDefinitions.Grey0 names the same static field as
            // the shorter ColorDefinitions.Grey0 used everywhere else, so both spellings give one
            // value. Highlights pair a Yellow5 background with Grey0 text, the same pair the
            // PageEditor theme settings warning uses.
            this[ColorScheme.Controls.Common.HighlightText] = ColorThemeDark.ColorDefinitions.Grey0;
            // Disabled text is Grey9_Opacity50, the default text step at half opacity. The same
            // field colors disabled MxDock menu text, disabled checked CheckBox parts, disabled
            // RadioButton marks and suppressed ObleVio recommendation text, so changing it moves
            // all of them.
            this[ColorScheme.Controls.Common.TextDisabled] = ColorDefinitions.Grey9_Opacity50;

            // ContextMenu
            this[ColorScheme.Controls.ContextMenu.Arrow] = ColorDefinitions.Grey7;
            // The menu border equals its Grey2 background, so the menu edge is not drawn
            // separately. Hover is Grey3, and Selected and MouseDown share Grey4.
            this[ColorScheme.Controls.ContextMenu.BackgroundDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ContextMenu.BackgroundSelected] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ContextMenu.BackgroundMouseDown] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ContextMenu.BackgroundMouseOver] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.ContextMenu.Border] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ContextMenu.CheckMarkBorder] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.ContextMenu.Separator] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ContextMenu.ShortcutDefault] = ColorDefinitions.Grey7;
            // Shortcut text uses Grey7 and its disabled form is Grey7_Opacity50.
            // MxDock.Text.MenuShortcut and MenuShortcutDisabled use the same pair.
            this[ColorScheme.Controls.ContextMenu.ShortcutDisabled] = ColorDefinitions.Grey7_Opacity50;

            // DateTimePicker
            this[ColorScheme.Controls.DateTimePicker.CalendarBackground] = ColorDefinitions.Grey2;
            // Calendar arrows move from Grey7 to Blue7 on hover. Pressed and selected day buttons
            // both use Blue7, with selected text in Grey1, and today's text is also Blue7.
            this[ColorScheme.Controls.DateTimePicker.CalendarArrowBackgroundDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.DateTimePicker.CalendarArrowBackgroundMouseOver] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonBackgroundMouseDown] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonBackgroundSelected] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonBorderMouseOver] = ColorDefinitions.Grey4;
            // Disabled day text depends on whether the day is active. Active days use
            // Grey9_Opacity50 and inactive days Grey7_Opacity50, each the opacity-50 form of its
            // enabled text (inactive text is Grey7).
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextDisabledAndActive] = ColorDefinitions.Grey9_Opacity50;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextDisabledAndInactive] = ColorDefinitions.Grey7_Opacity50;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextInactive] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextSelected] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.DateTimePicker.CalendarButtonTextToday] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.DateTimePicker.CalendarHeaderBackground] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.DateTimePicker.PopupBorder] = ColorDefinitions.Blue7;

            // Divider
            this[ColorScheme.Controls.Divider.Background] = ColorDefinitions.Grey1;

            // FlatExpander
            this[ColorScheme.Controls.FlatExpander.ContentBackground] = ColorDefinitions.Grey2;
            // All three header border states use Grey3, the same as HeaderBackground, so the
            // header edge never changes with hover or activation in this theme.
            this[ColorScheme.Controls.FlatExpander.HeaderBackground] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.FlatExpander.HeaderBorderActive] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.FlatExpander.HeaderBorderDefault] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.FlatExpander.HeaderBorderMouseOver] = ColorDefinitions.Grey3;

            // Grid
            this[ColorScheme.Controls.Grid.Background] = ColorDefinitions.Grey1;
            // Rows alternate between Grey2 and Grey3 over a Grey1 grid background. The grid lines
            // are also Grey1, so they match the background seen between cells.
            this[ColorScheme.Controls.Grid.CellBackgroundAlternate] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.Grid.CellBackgroundDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.Grid.GridLines] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.Grid.HeaderBackgroundDefault] = ColorDefinitions.Grey3;
            // Header backgrounds move down the ramp with interaction: Grey3 at rest, Grey2 on
            // hover and Grey1 when pressed. The resize handle and header grid lines share Grey1.
            this[ColorScheme.Controls.Grid.HeaderBackgroundMouseDown] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.Grid.HeaderBackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.Grid.HeaderGridLines] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.Grid.HeaderResizeHandle] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.Grid.HeaderSortIcon] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.Grid.HeaderText] = ColorDefinitions.Grey9;

            // GroupBox
            this[ColorScheme.Controls.GroupBox.GroupBorder] = ColorDefinitions.Grey1;

            // ImageSelector
            this[ColorScheme.Controls.ImageSelector.ImageBackground] = ColorDefinitions.Grey2;
            // An empty image slot uses Green7 instead of the Grey2 used behind an image, the same
            // pair as the Toolbox preview.
            this[ColorScheme.Controls.ImageSelector.ImageBackgroundEmpty] = ColorDefinitions.Green7;

            // NumericStepper
            this[ColorScheme.Controls.NumericStepper.BackgroundDefault] = ColorDefinitions.Grey2;
            // The NumericStepper follows the same rules as ComboBox and TextBox: a Grey2
            // background, Grey3 when disabled, and a border of Grey4 at rest, Grey6 on hover and
            // Blue7 when pressed.
            this[ColorScheme.Controls.NumericStepper.BackgroundDisabled] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.NumericStepper.BackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.NumericStepper.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.NumericStepper.BorderMouseDown] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.NumericStepper.BorderMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.NumericStepper.ButtonDefault] = ColorDefinitions.Grey3;
            // Stepper buttons go from Grey3 to Grey4 on hover and Grey5 when pressed, the same
            // steps as ScrollBar buttons. ButtonDisabled uses Grey3_Opacity50, which is read
            // nowhere else in Init.
            this[ColorScheme.Controls.NumericStepper.ButtonDisabled] = ColorDefinitions.Grey3_Opacity50;
            this[ColorScheme.Controls.NumericStepper.ButtonMouseDown] = ColorDefinitions.Grey5;
            this[ColorScheme.Controls.NumericStepper.ButtonMouseOver] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.NumericStepper.ButtonGlyphDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.NumericStepper.ButtonGlyphDisabled] = ColorDefinitions.Grey7_Opacity50;

            // ProgressBar
            this[ColorScheme.Controls.ProgressBar.Background] = ColorDefinitions.Grey3;
            // The bar and track repeat the StatusBar progress bar values, Green7 and Grey3. This
            // control also gets a Grey4 border.
            this[ColorScheme.Controls.ProgressBar.Bar] = ColorDefinitions.Green7;
            this[ColorScheme.Controls.ProgressBar.Border] = ColorDefinitions.Grey4;

            // RadioButton
            this[ColorScheme.Controls.RadioButton.BackgroundDefault] = ColorDefinitions.Transparent;
            // RadioButton backgrounds stay Transparent in every state. The Grey9 mark, or
            // Grey9_Opacity50 when disabled, matches the CheckBox checked fill and disabled
            // checked fill.
            this[ColorScheme.Controls.RadioButton.BackgroundDisabled] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.RadioButton.BackgroundMouseOver] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.RadioButton.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.RadioButton.BorderDisabled] = ColorDefinitions.Grey4_Opacity50;
            this[ColorScheme.Controls.RadioButton.BorderMouseOver] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.RadioButton.MarkDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.RadioButton.MarkDisabled] = ColorDefinitions.Grey9_Opacity50;

            // RadioButtonGroup
            this[ColorScheme.Controls.RadioButtonGroup.BackgroundChecked] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.RadioButtonGroup.BackgroundDefault] = ColorDefinitions.Transparent; // unselected, not hovered
            this[ColorScheme.Controls.RadioButtonGroup.BackgroundDisabled] = ColorDefinitions.Transparent;
            // Hover gives an unchecked segment an opaque Grey4. A checked segment fills with Grey9
            // and takes Grey1 text (TextChecked below), which reverses the default Grey9 text on a
            // transparent background.
            this[ColorScheme.Controls.RadioButtonGroup.BackgroundHovered] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.RadioButtonGroup.BorderChecked] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.RadioButtonGroup.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.RadioButtonGroup.BorderDisabled] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.RadioButtonGroup.TextChecked] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.RadioButtonGroup.TextDefault] = ColorDefinitions.Grey9;
            // Disabled segment text uses Grey4, the same value as the default and disabled borders
            // above, so disabled labels are drawn in the border color.
            this[ColorScheme.Controls.RadioButtonGroup.TextDisabled] = ColorDefinitions.Grey4;

            // ScrollBar
            this[ColorScheme.Controls.ScrollBar.Background] = ColorDefinitions.Grey3;
            // The track and arrow buttons share Grey3 at rest. Buttons go to Grey4 on hover and
            // Grey5 when pressed.
            this[ColorScheme.Controls.ScrollBar.ButtonDefault] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.ScrollBar.ButtonMouseDown] = ColorDefinitions.Grey5;
            this[ColorScheme.Controls.ScrollBar.ButtonMouseOver] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ScrollBar.GlyphDefault] = ColorDefinitions.Grey7;
            // Glyphs keep Grey7 in every state, so only the button background shows hover and
            // press.
            this[ColorScheme.Controls.ScrollBar.GlyphMouseDown] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.ScrollBar.GlyphMouseOver] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.ScrollBar.ThumbDefault] = ColorDefinitions.Grey4;
            // The thumb climbs one step per interaction: Grey4 at rest, Grey5 on hover and Grey6
            // while dragged.
            this[ColorScheme.Controls.ScrollBar.ThumbMouseDown] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.ScrollBar.ThumbMouseOver] = ColorDefinitions.Grey5;

            // Spinner
            this[ColorScheme.Controls.Spinner.Foreground] = ColorDefinitions.Grey9;

            // Splitter
            this[ColorScheme.Controls.Splitter.Background] = ColorDefinitions.Grey7;

            // TabControl
            this[ColorScheme.Controls.TabControl.Border] = ColorDefinitions.Grey1;
            // Every tab border state uses Grey1, the same as the control border. Selected and
            // hovered tabs use Grey2, the same value as TabPageBackground, so the selected tab
            // merges with its page. Selected text is Blue7, as in the dock tabs.
            this[ColorScheme.Controls.TabControl.TabItemBackgroundDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.TabControl.TabItemBackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.TabControl.TabItemBackgroundSelected] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.TabControl.TabItemBorderDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.TabControl.TabItemBorderMouseOver] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.TabControl.TabItemBorderSelected] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.TabControl.TabItemTextDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.TabControl.TabItemTextSelected] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.TabControl.TabPageBackground] = ColorDefinitions.Grey2;

            // TextBox
            this[ColorScheme.Controls.TextBox.BackgroundDefault] = ColorDefinitions.Grey2;
            // Read-only boxes use Grey3. Hover keeps the Grey2 background and changes only the
            // border, from Grey4 to Grey6.
            this[ColorScheme.Controls.TextBox.BackgroundReadOnly] = ColorDefinitions.Grey3;
            this[ColorScheme.Controls.TextBox.BackgroundMouseOver] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.TextBox.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.TextBox.BorderMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.TextBox.SelectionText] = ColorDefinitions.Grey9;
            // Selected text stays Grey9 on a Blue4 highlight, one step below the Blue5 of
            // Background.Selection, so text box selections and general selections do not share a
            // value.
            this[ColorScheme.Controls.TextBox.SelectionHighlight] = ColorDefinitions.Blue4;
            this[ColorScheme.Controls.TextBox.Watermark] = ColorDefinitions.Grey7;

            // TextEditor
            this[ColorScheme.Controls.TextEditor.Background] = ColorDefinitions.Grey2;
            // Each token kind has its own hue: Red8 for errors, Green7 for functions, Blue7 for
            // identifiers, Blue9 for keywords, Orange7 for literals, Purple9 for runtime tokens
            // and Yellow7 for variables. Identifiers and keywords share the blue hue at different
            // steps. The ConsumedRestService method colors reuse several of these values.
            this[ColorScheme.Controls.TextEditor.TextDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.TextEditor.TextError] = ColorDefinitions.Red8;
            this[ColorScheme.Controls.TextEditor.TextFunction] = ColorDefinitions.Green7;
            this[ColorScheme.Controls.TextEditor.TextIdentifier] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.TextEditor.TextKeyword] = ColorDefinitions.Blue9;
            this[ColorScheme.Controls.TextEditor.TextLiteral] = ColorDefinitions.Orange7;
            this[ColorScheme.Controls.TextEditor.TextRuntimeToken] = ColorDefinitions.Purple9;
            this[ColorScheme.Controls.TextEditor.TextVariable] = ColorDefinitions.Yellow7;
            // The completion list and its items share Grey2, the selected item is Grey4 and the
            // border is Blue7, matching the other popup borders.
            this[ColorScheme.Controls.TextEditor.AutoCompletionList.Background] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.TextEditor.AutoCompletionList.ItemBackground] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.TextEditor.AutoCompletionList.Text] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.TextEditor.AutoCompletionList.Border] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.TextEditor.AutoCompletionList.Selection] = ColorDefinitions.Grey4;

            // Toggle
            this[ColorScheme.Controls.Toggle.Background.OffDefault] = ColorDefinitions.Grey4;
            // These lines call Blend on a palette value, not the Blend that takes a scheme key,
            // and every such call uses Grey4 as its base. The disabled Toggle results therefore
            // come only from palette fields and do not depend on any other key or on where the
            // lines sit in Init.
            this[ColorScheme.Controls.Toggle.Background.OffDisabled] = ColorDefinitions.Grey4.Blend(ColorDefinitions.Grey4_Opacity50);
            this[ColorScheme.Controls.Toggle.Background.OnDefault] = ColorDefinitions.Blue7;
            // A disabled toggle that is on blends Blue7_Opacity50 onto Grey4, not onto Blue7.
            // Disabled on and off toggles are thus built on the same Grey4 base, and the off form
            // uses Grey4_Opacity50 on it.
            this[ColorScheme.Controls.Toggle.Background.OnDisabled] = ColorDefinitions.Grey4.Blend(ColorDefinitions.Blue7_Opacity50);
            this[ColorScheme.Controls.Toggle.Background.OnMouseOver] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Toggle.Background.OffMouseOver] = ColorDefinitions.Grey6;
            // An on toggle keeps Blue7 for its border and background at rest and on hover, so
            // hover shows only when the toggle is off (Grey4 to Grey6). Focus also uses Blue7.
            this[ColorScheme.Controls.Toggle.Border.Focus] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Toggle.Border.OnMouseOver] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Toggle.Border.OffMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.Controls.Toggle.Border.OffDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.Toggle.Border.OffDisabled] = ColorDefinitions.Grey4.Blend(ColorDefinitions.Grey4_Opacity50);
            this[ColorScheme.Controls.Toggle.Border.OnDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.Toggle.Border.OnDisabled] = ColorDefinitions.Grey4.Blend(ColorDefinitions.Blue7_Opacity50);
            this[ColorScheme.Controls.Toggle.Thumb.Default] = ColorDefinitions.Grey9;
            // The disabled thumb blends Grey9_Opacity50 onto Grey4, following the same Grey4-based
            // blending as the disabled track above. The enabled and hovered thumbs both stay
            // Grey9.
            this[ColorScheme.Controls.Toggle.Thumb.Disabled] = ColorDefinitions.Grey4.Blend(ColorDefinitions.Grey9_Opacity50);
            this[ColorScheme.Controls.Toggle.Thumb.MouseOver] = ColorDefinitions.Grey9;

            // ToolBar
            this[ColorScheme.Controls.ToolBar.Background] = ColorDefinitions.Grey2;
            // ToolBar buttons keep a Transparent background in every state and show interaction
            // only through the border: Transparent at rest, Grey4 on hover and Grey7 when pressed.
            this[ColorScheme.Controls.ToolBar.Separator] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ToolBar.Button.BackgroundDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.Button.BackgroundMouseDown] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.Button.BackgroundMouseOver] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.Button.BorderDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.Button.BorderMouseDown] = ColorDefinitions.Grey7;
            this[ColorScheme.Controls.ToolBar.Button.BorderMouseOver] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ToolBar.Button.Text] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundAction] = ColorDefinitions.Transparent;
            // The default, error and warning check buttons use 20-opacity fills (Grey5, Red5,
            // Orange5) with opaque borders (Grey5, Red4, Orange4). The Action variant differs,
            // with a Transparent fill and a Blue7 border.
            this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundDefault] = ColorDefinitions.Grey5_Opacity20;
            this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundError] = ColorDefinitions.Red5_Opacity20;
            this[ColorScheme.Controls.ToolBar.CheckButton.BackgroundWarning] = ColorDefinitions.Orange5_Opacity20;
            this[ColorScheme.Controls.ToolBar.CheckButton.BorderAction] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.ToolBar.CheckButton.BorderDefault] = ColorDefinitions.Grey5;
            this[ColorScheme.Controls.ToolBar.CheckButton.BorderError] = ColorDefinitions.Red4;
            this[ColorScheme.Controls.ToolBar.CheckButton.BorderWarning] = ColorDefinitions.Orange4;
            this[ColorScheme.Controls.ToolBar.Label.Text] = ColorDefinitions.Grey9;
            // A checked radio button gets a Blue7 background and border with Grey1 text. When also
            // disabled, the text stays Grey1 but the background and border drop to
            // Blue7_Opacity50. An unchecked disabled button keeps the Transparent background with
            // a Grey4_Opacity50 border.
            this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundChecked] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabled] = ColorDefinitions.Transparent;
            this[ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabledAndChecked] = ColorDefinitions.Blue7_Opacity50;
            this[ColorScheme.Controls.ToolBar.RadioButton.BorderChecked] = ColorDefinitions.Blue7;
            this[ColorScheme.Controls.ToolBar.RadioButton.BorderDefault] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ToolBar.RadioButton.BorderDisabled] = ColorDefinitions.Grey4_Opacity50;
            this[ColorScheme.Controls.ToolBar.RadioButton.BorderDisabledAndChecked] = ColorDefinitions.Blue7_Opacity50;
            this[ColorScheme.Controls.ToolBar.RadioButton.TextChecked] = ColorDefinitions.Grey1;
            this[ColorScheme.Controls.ToolBar.RadioButton.TextDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.ToolBar.RadioButton.TextDisabledAndChecked] = ColorDefinitions.Grey1;
            // The search box border equals its Grey2 background at rest, so its edge appears only
            // on hover (Grey4). Its button hover uses Grey3.
            this[ColorScheme.Controls.ToolBar.SearchBox.Background] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ToolBar.SearchBox.BorderDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.ToolBar.SearchBox.BorderMouseOver] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.ToolBar.SearchBox.ButtonMouseOver] = ColorDefinitions.Grey3;

            // Tree
            this[ColorScheme.Controls.Tree.Background] = ColorDefinitions.Grey2;
            // Child nodes share the Grey2 tree background, and root nodes stand out on Grey3. An
            // inactive selection is shown with a Grey4 border and Grey9 text.
            this[ColorScheme.Controls.Tree.ChildNodeBackground] = ColorDefinitions.Grey2;
            this[ColorScheme.Controls.Tree.InactiveSelectionBorder] = ColorDefinitions.Grey4;
            this[ColorScheme.Controls.Tree.InactiveSelectionText] = ColorDefinitions.Grey9;
            this[ColorScheme.Controls.Tree.LevelIndicator] = ColorDefinitions.Grey5;
            this[ColorScheme.Controls.Tree.RootNodeBackground] = ColorDefinitions.Grey3;

            // MxDock
            this[ColorScheme.MxDock.Background.ButtonDefault] = ColorDefinitions.Grey1;
            // MxDock buttons climb Grey1, Grey2, Grey3 through default, hover and pressed. Menus
            // sit one step lower: Grey0, Grey1, Grey2, with a Grey0 border and Grey3 separators.
            this[ColorScheme.MxDock.Background.ButtonHover] = ColorDefinitions.Grey2;
            this[ColorScheme.MxDock.Background.ButtonPressed] = ColorDefinitions.Grey3;
            this[ColorScheme.MxDock.Background.Menu] = ColorDefinitions.Grey0;
            this[ColorScheme.MxDock.Background.MenuHover] = ColorDefinitions.Grey1;
            this[ColorScheme.MxDock.Background.MenuPressed] = ColorDefinitions.Grey2;
            this[ColorScheme.MxDock.Border.Menu] = ColorDefinitions.Grey0;
            this[ColorScheme.MxDock.Border.MenuSeparator] = ColorDefinitions.Grey3;
            this[ColorScheme.MxDock.Text.Link] = ColorDefinitions.Blue7;
            this[ColorScheme.MxDock.Text.Menu] = ColorDefinitions.Grey10;
            // Menu text is Grey10, but disabled menu text takes the shared Grey9_Opacity50 rather
            // than a Grey10 variant. The shortcut text pair uses Grey7 and Grey7_Opacity50.
            this[ColorScheme.MxDock.Text.MenuDisabled] = ColorDefinitions.Grey9_Opacity50;
            this[ColorScheme.MxDock.Text.MenuSeparator] = ColorDefinitions.Grey7;
            this[ColorScheme.MxDock.Text.MenuShortcut] = ColorDefinitions.Grey7;
            this[ColorScheme.MxDock.Text.MenuShortcutDisabled] = ColorDefinitions.Grey7_Opacity50;
            this[ColorScheme.MxDock.Text.UserProfilePrimary] = ColorDefinitions.Grey8;
            this[ColorScheme.MxDock.Text.UserProfileSecondary] = ColorDefinitions.Grey7;

            // Notification
            this[ColorScheme.Notification.Background.Default] = ColorDefinitions.Grey0;
            // Notification primary buttons move down the Blue ramp (Blue7, Blue6 on hover, Blue5
            // when pressed), while Controls.PrimaryButton moves up (Blue8, Blue9). Secondary
            // buttons start at Grey0, the same as the notification background, so their Grey9
            // border marks their edge.
            this[ColorScheme.Notification.Background.PrimaryButtonDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Notification.Background.PrimaryButtonDisabled] = ColorDefinitions.Blue7_Opacity50;
            this[ColorScheme.Notification.Background.PrimaryButtonHover] = ColorDefinitions.Blue6;
            this[ColorScheme.Notification.Background.PrimaryButtonPressed] = ColorDefinitions.Blue5;
            this[ColorScheme.Notification.Background.SecondaryButtonDefault] = ColorDefinitions.Grey0;
            this[ColorScheme.Notification.Background.SecondaryButtonDisabled] = ColorDefinitions.Grey0_Opacity50;
            this[ColorScheme.Notification.Background.SecondaryButtonHover] = ColorDefinitions.Grey1;
            this[ColorScheme.Notification.Background.SecondaryButtonPressed] = ColorDefinitions.Grey2;
            this[ColorScheme.Notification.Border.SecondaryButtonDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.Notification.Border.SecondaryButtonDisabled] = ColorDefinitions.Grey9_Opacity50;
            // The close button uses Grey2 on hover and Grey3 when pressed, one step above the
            // Grey0 notification background and the same pair as the secondary button hover and
            // press.
            this[ColorScheme.Notification.Background.CloseButtonHover] = ColorDefinitions.Grey2;
            this[ColorScheme.Notification.Background.CloseButtonPressed] = ColorDefinitions.Grey3;
            this[ColorScheme.Notification.Text.ButtonDefault] = ColorDefinitions.Grey10;
            this[ColorScheme.Notification.Text.Header] = ColorDefinitions.Grey10;
            this[ColorScheme.Notification.Text.Message] = ColorDefinitions.Grey9;
            // Disabled text for both button kinds is Grey10_Opacity50, the opacity-50 form of the
            // Grey10 button text.
            this[ColorScheme.Notification.Text.PrimaryButtonDisabled] = ColorDefinitions.Grey10_Opacity50;
            this[ColorScheme.Notification.Text.SecondaryButtonDisabled] = ColorDefinitions.Grey10_Opacity50;

            // Dashboard
            this[ColorScheme.Dashboard.Background.Page] = ColorDefinitions.Grey3;
            // The dashboard puts Grey2 content on a Grey3 page, with thumbnails and starting
            // points also on Grey3. Its buttons use Blue7 and Blue6 on hover, the same as the
            // notification primary button's first two states.
            this[ColorScheme.Dashboard.Background.Content] = ColorDefinitions.Grey2;
            this[ColorScheme.Dashboard.Background.Thumbnail] = ColorDefinitions.Grey3;
            this[ColorScheme.Dashboard.Background.Spinner] = ColorDefinitions.Grey9;
            this[ColorScheme.Dashboard.Background.StartingPoint] = ColorDefinitions.Grey3;
            this[ColorScheme.Dashboard.Background.ButtonDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.Dashboard.Background.ButtonMouseOver] = ColorDefinitions.Blue6;
            this[ColorScheme.Dashboard.Border.Default] = ColorDefinitions.Grey4;
            this[ColorScheme.Dashboard.Border.Selected] = ColorDefinitions.Blue7;
            this[ColorScheme.Dashboard.Text.Default] = ColorDefinitions.Grey9;
            // The two title styles sit at opposite ends: TitleDefault is Grey7, below the Grey9
            // default text, and TitleLight is Grey10, above it. Button text also uses Grey10.
            this[ColorScheme.Dashboard.Text.TitleDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.Dashboard.Text.TitleLight] = ColorDefinitions.Grey10;
            this[ColorScheme.Dashboard.Text.Button] = ColorDefinitions.Grey10;

            // AppSelector
            this[ColorScheme.AppSelector.Background.AppsGridSelection] = ColorDefinitions.Blue5_Opacity20;
            // Grid selection and hover are 20-opacity tints (Blue5_Opacity20, Grey5_Opacity20),
            // unlike most opaque backgrounds in this group. Branch line row selection reuses the
            // same Blue5_Opacity20 with a Blue7 border.
            this[ColorScheme.AppSelector.Background.AppsGridHover] = ColorDefinitions.Grey5_Opacity20;
            // Blur is the only key that reads Grey0_Opacity65.
            this[ColorScheme.AppSelector.Background.Blur] = ColorDefinitions.Grey0_Opacity65;
            this[ColorScheme.AppSelector.Background.BranchLinesGrid] = ColorDefinitions.Grey2;
            this[ColorScheme.AppSelector.Background.BranchLinesGridHeader] = ColorDefinitions.Grey3;
            this[ColorScheme.AppSelector.Background.BranchLinesGridRowDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.AppSelector.Background.BranchLinesGridRowSelection] = ColorDefinitions.Blue5_Opacity20;
            // Generic and secondary buttons share the same backgrounds: Transparent, Grey4 on
            // hover and Grey5 when pressed. Secondary buttons add a Grey9 border in all three
            // states. Primary buttons follow Blue7, Blue6, Blue5 like the notification primary
            // button.
            this[ColorScheme.AppSelector.Background.ButtonDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.AppSelector.Background.ButtonHover] = ColorDefinitions.Grey4;
            this[ColorScheme.AppSelector.Background.ButtonPressed] = ColorDefinitions.Grey5;
            this[ColorScheme.AppSelector.Background.ButtonPrimaryDefault] = ColorDefinitions.Blue7;
            this[ColorScheme.AppSelector.Background.ButtonPrimaryHover] = ColorDefinitions.Blue6;
            this[ColorScheme.AppSelector.Background.ButtonPrimaryPressed] = ColorDefinitions.Blue5;
            this[ColorScheme.AppSelector.Background.ButtonSecondaryDefault] = ColorDefinitions.Transparent;
            this[ColorScheme.AppSelector.Background.ButtonSecondaryHover] = ColorDefinitions.Grey4;
            this[ColorScheme.AppSelector.Background.ButtonSecondaryPressed] = ColorDefinitions.Grey5;
            this[ColorScheme.AppSelector.Background.Default] = ColorDefinitions.Grey2;
            this[ColorScheme.AppSelector.Background.EmptyState] = ColorDefinitions.Grey2;
            this[ColorScheme.AppSelector.Background.LeftSidePanel] = ColorDefinitions.Grey3;
            this[ColorScheme.AppSelector.Background.SearchBox] = ColorDefinitions.Transparent;
            this[ColorScheme.AppSelector.Background.SlideInPanel] = ColorDefinitions.Grey2;
            // A warning gets an Orange5_Opacity20 fill with an Orange4 border, the same pair as
            // the ToolBar warning check button.
            this[ColorScheme.AppSelector.Background.Warning] = ColorDefinitions.Orange5_Opacity20;
            this[ColorScheme.AppSelector.Border.BranchLinesGrid] = ColorDefinitions.Grey4;
            this[ColorScheme.AppSelector.Border.BranchLinesGridRowDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.AppSelector.Border.BranchLinesGridRowSelection] = ColorDefinitions.Blue7;
            this[ColorScheme.AppSelector.Border.ButtonSecondaryDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Border.ButtonSecondaryHover] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Border.ButtonSecondaryPressed] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Border.SearchBoxMouseOver] = ColorDefinitions.Grey6;
            this[ColorScheme.AppSelector.Border.Warning] = ColorDefinitions.Orange4;
            // All button text is Grey10. Most other text is Grey9, with Header3 and EmptyState
            // stepping down to Grey7.
            this[ColorScheme.AppSelector.Text.Button] = ColorDefinitions.Grey10;
            this[ColorScheme.AppSelector.Text.ButtonPrimary] = ColorDefinitions.Grey10;
            this[ColorScheme.AppSelector.Text.ButtonSecondaryHover] = ColorDefinitions.Grey10;
            this[ColorScheme.AppSelector.Text.ButtonSecondaryPressed] = ColorDefinitions.Grey10;
            this[ColorScheme.AppSelector.Text.Default] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Text.EmptyState] = ColorDefinitions.Grey7;
            this[ColorScheme.AppSelector.Text.GridHeader] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Text.Header1] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Text.Header2] = ColorDefinitions.Grey9;
            this[ColorScheme.AppSelector.Text.Header3] = ColorDefinitions.Grey7;
            this[ColorScheme.AppSelector.Text.Warning] = ColorDefinitions.Grey9;

            // DomainModelEditor
            this[ColorScheme.DomainModelEditor.Annotation.Background] = Blend(ColorScheme.DockControl.CanvasEditorBackground, ColorDefinitions.Grey5_Opacity20);
            // The annotation background above blends Grey5_Opacity20 over the
            // DockControl.CanvasEditorBackground key, so it must stay after that key's assignment
            // in the DockControl group. Its border, text and resize handles are plain palette
            // values.
            this[ColorScheme.DomainModelEditor.Annotation.BorderDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.DomainModelEditor.Annotation.BorderSelected] = ColorDefinitions.Blue7;
            this[ColorScheme.DomainModelEditor.Annotation.ResizeHandleBackground] = ColorDefinitions.Grey9;
            this[ColorScheme.DomainModelEditor.Annotation.ResizeHandleBorder] = ColorDefinitions.Grey4;
            this[ColorScheme.DomainModelEditor.Annotation.Text] = ColorDefinitions.Grey7;
            this[ColorScheme.DomainModelEditor.Association.CaptionBackground] = ColorDefinitions.Grey1;
            this[ColorScheme.DomainModelEditor.Association.CaptionBorder] = ColorDefinitions.Grey4;
            this[ColorScheme.DomainModelEditor.Association.CaptionText] = ColorDefinitions.Grey9;
            this[ColorScheme.DomainModelEditor.Association.ConnectionPointMouseOverBackground] = ColorDefinitions.Grey9;
            this[ColorScheme.DomainModelEditor.Association.ConnectionPointMouseOverBorder] = ColorDefinitions.Grey0;
            this[ColorScheme.DomainModelEditor.Association.ConnectionPointSelected] = ColorDefinitions.Grey9;
            this[ColorScheme.DomainModelEditor.Association.LineDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.DomainModelEditor.Association.LineDragging] = ColorDefinitions.Grey7;
            // Remote associations use Purple4, the same value as Entity.RemoteBorder, so remote
            // lines match remote entity outlines. Selected lines use Blue7.
            this[ColorScheme.DomainModelEditor.Association.LineRemote] = ColorDefinitions.Purple4;
            this[ColorScheme.DomainModelEditor.Association.LineSelected] = ColorDefinitions.Blue7;
            // The delete outline depends on whether references exist: Blue7 when there are none
            // and Red7 when there are.
            this[ColorScheme.DomainModelEditor.Association.OutlineDeleteNoReferences] = ColorDefinitions.Blue7;
            this[ColorScheme.DomainModelEditor.Association.OutlineDeleteReferences] = ColorDefinitions.Red7;
            this[ColorScheme.DomainModelEditor.Association.OneWayNavigableIndicator] = ColorDefinitions.Grey9;
            this[ColorScheme.DomainModelEditor.Attribute.Selection] = ColorDefinitions.Blue7;
            this[ColorScheme.DomainModelEditor.Attribute.Text] = ColorDefinitions.Grey9;
            // The drag selection uses a Blue5_Opacity20 fill with a Blue4 border. The
            // MicroflowEditor drag selection shares the fill but draws its border in Blue7.
            this[ColorScheme.DomainModelEditor.DragSelection.Background] = ColorDefinitions.Blue5_Opacity20;
            this[ColorScheme.DomainModelEditor.DragSelection.Border] = ColorDefinitions.Blue4;
            // Inactive access rules use Grey7_Opacity50. The generalization label is drawn Blue7
            // with Grey1 text.
            this[ColorScheme.DomainModelEditor.Entity.CrudInactive] = ColorDefinitions.Grey7_Opacity50;
            this[ColorScheme.DomainModelEditor.Entity.GeneralizationLabelBackground] = ColorDefinitions.Blue7;
            this[ColorScheme.DomainModelEditor.Entity.GeneralizationLabelText] = ColorDefinitions.Grey1;
            // Each entity kind blends a 20-opacity step-5 tint over the CanvasEditorBackground key
            // and pairs it with an opaque step-4 border of the same hue: NonPersistable Yellow5
            // and Yellow4, Persistable Blue5 and Blue4, Remote Purple5 and Purple4, View Green5
            // and Green4. All four blends rely on that key being assigned earlier in the
            // DockControl group.
            this[ColorScheme.DomainModelEditor.Entity.NonPersistableBackground] = Blend(ColorScheme.DockControl.CanvasEditorBackground, ColorDefinitions.Yellow5_Opacity20);
            this[ColorScheme.DomainModelEditor.Entity.NonPersistableBorder] = ColorDefinitions.Yellow4;
            this[ColorScheme.DomainModelEditor.Entity.PersistableBackground] = Blend(ColorScheme.DockControl.CanvasEditorBackground, ColorDefinitions.Blue5_Opacity20);
            this[ColorScheme.DomainModelEditor.Entity.PersistableBorder] = ColorDefinitions.Blue4;
            this[ColorScheme.DomainModelEditor.Entity.RemoteBackground] = Blend(ColorScheme.DockControl.CanvasEditorBackground, ColorDefinitions.Purple5_Opacity20);
            this[ColorScheme.DomainModelEditor.Entity.RemoteBorder] = ColorDefinitions.Purple4;
            this[ColorScheme.DomainModelEditor.Entity.ViewBackground] = Blend(ColorScheme.DockControl.CanvasEditorBackground, ColorDefinitions.Green5_Opacity20);
            this[ColorScheme.DomainModelEditor.Entity.ViewBorder] = ColorDefinitions.Green4;
            this[ColorScheme.DomainModelEditor.Entity.Selection] = ColorDefinitions.Blue7;
            this[ColorScheme.DomainModelEditor.Entity.Text] = ColorDefinitions.Grey9;

            // PageEditor
            this[ColorScheme.PageEditor.Background.TopBarData] = ColorDefinitions.Blue5_Opacity20;
            // The top bar tells data containers apart with Blue5_Opacity20, against Grey3 for
            // standard ones. Page and container share Grey2, and Shade uses Grey3.
            this[ColorScheme.PageEditor.Background.TopBarStandard] = ColorDefinitions.Grey3;
            this[ColorScheme.PageEditor.Background.Page] = ColorDefinitions.Grey2;
            this[ColorScheme.PageEditor.Background.Container] = ColorDefinitions.Grey2;
            this[ColorScheme.PageEditor.Background.Shade] = ColorDefinitions.Grey3;
            // Button backgrounds are Grey5 for default, Grey9 for inverse, Blue4 for primary, and
            // Blue7, Green7, Orange7 and Red7 for info, success, warning and danger. Their text
            // colors are set in the Text block further down.
            this[ColorScheme.PageEditor.Background.ButtonDefault] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Background.ButtonInverse] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Background.ButtonPrimary] = ColorDefinitions.Blue4;
            this[ColorScheme.PageEditor.Background.ButtonInfo] = ColorDefinitions.Blue7;
            this[ColorScheme.PageEditor.Background.ButtonSuccess] = ColorDefinitions.Green7;
            this[ColorScheme.PageEditor.Background.ButtonWarning] = ColorDefinitions.Orange7;
            this[ColorScheme.PageEditor.Background.ButtonDanger] = ColorDefinitions.Red7;
            this[ColorScheme.PageEditor.Background.ButtonIcon] = ColorDefinitions.Grey4;
            this[ColorScheme.PageEditor.Background.ButtonGrey] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Background.ReadOnly] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Background.ControlBarButton] = ColorDefinitions.Grey4;
            this[ColorScheme.PageEditor.Background.ConditionalVisibility] = ColorDefinitions.Green7;
            this[ColorScheme.PageEditor.Background.CreatePageDialogHeader] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.PageEditor.Background.CreatePageDialogFooter] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.PageEditor.Background.CreatePageTab] = ColorDefinitions.Grey3;
            this[ColorScheme.PageEditor.Background.CreatePageTabHover] = ColorDefinitions.Grey4;
            this[ColorScheme.PageEditor.Background.CreatePageTabActive] = ColorDefinitions.Blue5;
            this[ColorScheme.PageEditor.Background.CreatePageCategoryItem] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.PageEditor.Background.CreatePageCategoriesList] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.PageEditor.Background.CreatePageTemplatesList] = ColorDefinitions.Grey1;
            this[ColorScheme.PageEditor.Background.CreatePageTemplateItem] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Background.EditableCaption] = ColorDefinitions.Grey1;
            this[ColorScheme.PageEditor.Background.TableSizeSelector] = ColorDefinitions.Grey2;
            this[ColorScheme.PageEditor.Background.TableSizeSelectorSelected] = ColorDefinitions.Blue5;
            this[ColorScheme.PageEditor.Background.TableSizeSelectorButtonSelected] = ColorDefinitions.Grey3Point5;
            this[ColorScheme.PageEditor.Background.LayoutGridSelector] = ColorDefinitions.Grey2;
            this[ColorScheme.PageEditor.Background.LayoutGridSelectorSelected] = ColorDefinitions.Grey3Point5;
            // The overlays and placeholders each read a palette field that no other key uses:
            // Grey4_Opacity60, Blue5_Opacity15, LegacyBlue9 and LegacyBlue10. Retuning those
            // fields affects only these four keys.
            this[ColorScheme.PageEditor.Background.DarkOverlay] = ColorDefinitions.Grey4_Opacity60;
            this[ColorScheme.PageEditor.Background.HighlightOverlay] = ColorDefinitions.Blue5_Opacity15;
            this[ColorScheme.PageEditor.Background.MainPlaceholder] = ColorDefinitions.LegacyBlue9;
            this[ColorScheme.PageEditor.Background.NormalPlaceholder] = ColorDefinitions.LegacyBlue10;
            this[ColorScheme.PageEditor.Background.DocumentHeader] = ColorDefinitions.Blue5_Opacity50;
            // A dangling argument error uses a Red1 background, with Grey9 text set in the Text
            // block. A validation message uses a Red5_Opacity20 fill, with a Red7 border set in
            // the Border block.
            this[ColorScheme.PageEditor.Background.DanglingArgumentError] = ColorDefinitions.Red1;
            this[ColorScheme.PageEditor.Background.ActionButton] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Background.ValidationMessage] = ColorDefinitions.Red5_Opacity20;

            // Widgets are outlined Grey5, hover raises the outline to Grey7 and selection uses
            // Blue7. The conditional visibility border is Green7, the same as its background key
            // above.
            this[ColorScheme.PageEditor.Border.Widget] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.Hover] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Border.Select] = ColorDefinitions.Blue7;
            this[ColorScheme.PageEditor.Border.ConditionalVisibility] = ColorDefinitions.Green7;
            this[ColorScheme.PageEditor.Border.DragOver] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Border.DropZone] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.Form] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.CreatePageDialog] = ColorDefinitions.Grey2;
            this[ColorScheme.PageEditor.Border.CreatePageCategoryItem] = ColorDefinitions.Grey3Point5;
            // A category item's border at rest equals its Grey3Point5 background. Hover uses
            // Blue5_Opacity50 and selection full Blue5, so the border strengthens along the same
            // hue.
            this[ColorScheme.PageEditor.Border.CreatePageCategoryItemHover] = ColorDefinitions.Blue5_Opacity50;
            this[ColorScheme.PageEditor.Border.CreatePageCategoryItemSelected] = ColorDefinitions.Blue5;
            this[ColorScheme.PageEditor.Border.CreatePageTemplateItem] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.CreatePageTemplateItemSelected] = ColorDefinitions.Blue5;
            this[ColorScheme.PageEditor.Border.LayoutGridSelector] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.LayoutGridSelectorHover] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Border.TableSizeSelector] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.TableSizeSelectorSelected] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Border.TableSizeSelectorButtonHover] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Border.ActionButton] = ColorDefinitions.Grey5;
            this[ColorScheme.PageEditor.Border.ValidationMessage] = ColorDefinitions.Red7;

            this[ColorScheme.PageEditor.Breadcrumb.Background] = ColorDefinitions.Grey2;
            // Breadcrumb text is Blue7 on Grey2, the same pair as the global Breadcrumbs keys at
            // the top of Init.
            this[ColorScheme.PageEditor.Breadcrumb.Text] = ColorDefinitions.Blue7;
            // ColorScheme.PageEditor.Icon
            this[ColorScheme.PageEditor.Icon.Primary] = ColorDefinitions.Grey7;
            // ColorScheme.PageEditor.Text
            this[ColorScheme.PageEditor.Text.Primary] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Text.Secondary] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Text.Data] = ColorDefinitions.Blue7;
            // Default button text is Grey0 on the Grey5 ButtonDefault background, and the list
            // view button text is also Grey0. Inverse button text uses Grey10.
            this[ColorScheme.PageEditor.Text.ButtonDefault] = ColorDefinitions.Grey0;
            this[ColorScheme.PageEditor.Text.ButtonInverse] = ColorDefinitions.Grey10;
            this[ColorScheme.PageEditor.Text.CreatePageTab] = ColorDefinitions.Grey8;
            this[ColorScheme.PageEditor.Text.CreatePageTabActive] = ColorDefinitions.Grey10;
            this[ColorScheme.PageEditor.Text.CreatePageCategory] = ColorDefinitions.Grey8;
            this[ColorScheme.PageEditor.Text.CreatePageCategoryActive] = ColorDefinitions.Grey10;
            this[ColorScheme.PageEditor.Text.TableSizeSelector] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Text.ActionButton] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Text.ActionButtonDisabled] = ColorDefinitions.Grey7;
            this[ColorScheme.PageEditor.Text.DanglingArgumentError] = ColorDefinitions.Grey9;
            this[ColorScheme.PageEditor.Text.ListViewButton] = ColorDefinitions.Grey0;
            // Info, success, warning and danger button text uses step 1 of the hue whose step 7
            // colors the button: Blue1 on Blue7, Green1 on Green7, Orange1 on Orange7 and Red1 on
            // Red7. Primary button text is Grey10 on the Blue4 background.
            this[ColorScheme.PageEditor.Text.InfoButton] = ColorDefinitions.Blue1;
            this[ColorScheme.PageEditor.Text.PrimaryButton] = ColorDefinitions.Grey10;
            this[ColorScheme.PageEditor.Text.SuccessButton] = ColorDefinitions.Green1;
            this[ColorScheme.PageEditor.Text.WarningButton] = ColorDefinitions.Orange1;
            this[ColorScheme.PageEditor.Text.DangerButton] = ColorDefinitions.Red1;
            // ThemeSettingsWarning
            this[ColorScheme.PageEditor.ThemeSettingsWarning.Background] = ColorDefinitions.Yellow5;
            // The theme settings warning pairs a Yellow5 background with Grey0 text, as
            // Controls.Common highlights do, and adds a Yellow4 border.
            this[ColorScheme.PageEditor.ThemeSettingsWarning.Border] = ColorDefinitions.Yellow4;
            this[ColorScheme.PageEditor.ThemeSettingsWarning.Text] = ColorDefinitions.Grey0;

            // MicroflowEditor
            this[ColorScheme.MicroflowEditor.ConnectionPointBackgroundDefault] = ColorDefinitions.Grey9;
            // Connection points and resize handles follow the same values: Grey9 at rest, Grey7 on
            // hover and a Grey5 border. Selection borders are Blue7, and Blue7_Opacity50 for
            // disabled selected items.
            this[ColorScheme.MicroflowEditor.ConnectionPointBackgroundMouseOver] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.ConnectionPointBorder] = ColorDefinitions.Grey5;
            this[ColorScheme.MicroflowEditor.ResizeHandleBackgroundDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.ResizeHandleBackgroundMouseOver] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.ResizeHandleBorder] = ColorDefinitions.Grey5;
            this[ColorScheme.MicroflowEditor.SelectionBorder] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.SelectionDisabledBorder] = ColorDefinitions.Blue7_Opacity50;

            this[ColorScheme.MicroflowEditor.Activity.Caption] = ColorDefinitions.Grey9;
            // Disabled captions drop to Grey6. A paused object border is Red5 in the selected
            // microflow and Red8 in others.
            this[ColorScheme.MicroflowEditor.Activity.DisabledCaption] = ColorDefinitions.Grey6;
            this[ColorScheme.MicroflowEditor.Activity.PausedObjectBorderSelectedMicroflow] = ColorDefinitions.Red5;
            this[ColorScheme.MicroflowEditor.Activity.PausedObjectBorderUnselectedMicroflow] = ColorDefinitions.Red8;

            // Activity colors come in enabled and disabled pairs. Enabled fills use step 5 at
            // opacity 20 and disabled fills step 5 at opacity 10; Gray uses Grey5. Blue is the
            // exception at 40 and 20, so disabled Blue equals enabled LightBlue (Blue5_Opacity20).
            // For example, Green is Green5_Opacity20 and its disabled form Green5_Opacity10.
            this[ColorScheme.MicroflowEditor.Activity.Background.Blue] = ColorDefinitions.Blue5_Opacity40;
            this[ColorScheme.MicroflowEditor.Activity.Background.Gray] = ColorDefinitions.Grey5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.Green] = ColorDefinitions.Green5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.LightBlue] = ColorDefinitions.Blue5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.Orange] = ColorDefinitions.Orange5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.Purple] = ColorDefinitions.Purple5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.Red] = ColorDefinitions.Red5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.Background.Yellow] = ColorDefinitions.Yellow5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Blue] = ColorDefinitions.Blue5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Gray] = ColorDefinitions.Grey5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Green] = ColorDefinitions.Green5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.LightBlue] = ColorDefinitions.Blue5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Orange] = ColorDefinitions.Orange5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Purple] = ColorDefinitions.Purple5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Red] = ColorDefinitions.Red5_Opacity10;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBackground.Yellow] = ColorDefinitions.Yellow5_Opacity10;

            // Enabled borders use step 4 of each hue, and Gray uses Grey5. Blue and LightBlue both
            // use Blue4, so only their fill opacity sets them apart.
            this[ColorScheme.MicroflowEditor.Activity.Border.Blue] = ColorDefinitions.Blue4;
            this[ColorScheme.MicroflowEditor.Activity.Border.Gray] = ColorDefinitions.Grey5;
            this[ColorScheme.MicroflowEditor.Activity.Border.Green] = ColorDefinitions.Green4;
            this[ColorScheme.MicroflowEditor.Activity.Border.LightBlue] = ColorDefinitions.Blue4;
            this[ColorScheme.MicroflowEditor.Activity.Border.Orange] = ColorDefinitions.Orange4;
            this[ColorScheme.MicroflowEditor.Activity.Border.Purple] = ColorDefinitions.Purple4;
            this[ColorScheme.MicroflowEditor.Activity.Border.Red] = ColorDefinitions.Red4;
            this[ColorScheme.MicroflowEditor.Activity.Border.Yellow] = ColorDefinitions.Yellow4;
            // Disabled borders use step 7 at opacity 20, for example Green7_Opacity20 for Green.
            // Red instead uses Red5_Opacity20, the same field as the enabled Red background.
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Blue] = ColorDefinitions.Blue7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Gray] = ColorDefinitions.Grey7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Green] = ColorDefinitions.Green7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.LightBlue] = ColorDefinitions.Blue7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Orange] = ColorDefinitions.Orange7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Purple] = ColorDefinitions.Purple7_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Red] = ColorDefinitions.Red5_Opacity20;
            this[ColorScheme.MicroflowEditor.Activity.DisabledBorder.Yellow] = ColorDefinitions.Yellow7_Opacity20;

            // The annotation shares its Grey5_Opacity20 fill with Loop and ContinueEvent. Its
            // border and placeholder are Grey7, and its caption is Grey9.
            this[ColorScheme.MicroflowEditor.Annotation.Background] = ColorDefinitions.Grey5_Opacity20;
            this[ColorScheme.MicroflowEditor.Annotation.Border] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.Annotation.Caption] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.Annotation.PlaceHolder] = ColorDefinitions.Grey7;
            // Events use a 20-opacity step-5 fill with a step-4 border. Break and error events are
            // orange, end events red and start events green. Parameters follow the same rule in
            // yellow.
            this[ColorScheme.MicroflowEditor.BreakEvent.Background] = ColorDefinitions.Orange5_Opacity20;
            this[ColorScheme.MicroflowEditor.BreakEvent.Border] = ColorDefinitions.Orange4;
            this[ColorScheme.MicroflowEditor.ContinueEvent.Background] = ColorDefinitions.Grey5_Opacity20;
            this[ColorScheme.MicroflowEditor.ContinueEvent.Border] = ColorDefinitions.Grey5;
            this[ColorScheme.MicroflowEditor.DragSelection.Background] = ColorDefinitions.Blue5_Opacity20;
            this[ColorScheme.MicroflowEditor.DragSelection.Border] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.EndEvent.Background] = ColorDefinitions.Red5_Opacity20;
            this[ColorScheme.MicroflowEditor.EndEvent.Border] = ColorDefinitions.Red4;
            this[ColorScheme.MicroflowEditor.EntityAccessBadge.Background] = ColorDefinitions.Grey1;
            this[ColorScheme.MicroflowEditor.EntityAccessBadge.Border] = ColorDefinitions.Grey4;
            this[ColorScheme.MicroflowEditor.ErrorEvent.Background] = ColorDefinitions.Orange5_Opacity20;
            this[ColorScheme.MicroflowEditor.ErrorEvent.Border] = ColorDefinitions.Orange4;
            // The merge and split shapes use step-4 tints instead: Red4_Opacity20 for
            // ExclusiveMerge, Yellow4_Opacity20 for ExclusiveSplit and Green4_Opacity20 for
            // InheritanceSplit. Each of these three fields is read only by its own shape.
            this[ColorScheme.MicroflowEditor.ExclusiveMerge.Background] = ColorDefinitions.Red4_Opacity20;
            this[ColorScheme.MicroflowEditor.ExclusiveMerge.Border] = ColorDefinitions.Red4;
            this[ColorScheme.MicroflowEditor.ExclusiveSplit.Background] = ColorDefinitions.Yellow4_Opacity20;
            this[ColorScheme.MicroflowEditor.ExclusiveSplit.Border] = ColorDefinitions.Yellow4;
            this[ColorScheme.MicroflowEditor.ExclusiveSplit.Caption] = ColorDefinitions.Grey9;
            // The arrowhead is Grey8, one step above the Grey7 line, so the arrow tip is set off
            // from its line. Bezier handles use Grey1 at rest and Grey7 on hover, with Grey7
            // borders and lines.
            this[ColorScheme.MicroflowEditor.Flow.ArrowHead] = ColorDefinitions.Grey8;
            this[ColorScheme.MicroflowEditor.Flow.BezierHandleBackgroundDefault] = ColorDefinitions.Grey1;
            this[ColorScheme.MicroflowEditor.Flow.BezierHandleBackgroundMouseOver] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.Flow.BezierHandleBorder] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.Flow.BezierHandleLine] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.Flow.Caption] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.Flow.CaptionBackground] = ColorDefinitions.Grey3;
            this[ColorScheme.MicroflowEditor.Flow.CaptionBorder] = ColorDefinitions.Grey5;
            // The error handling icon pairs a Yellow7 fill with a Yellow5 border. Error flow lines
            // use Red7, and both insert and selected lines use Blue7.
            this[ColorScheme.MicroflowEditor.Flow.ErrorHandlingIconBackground] = ColorDefinitions.Yellow7;
            this[ColorScheme.MicroflowEditor.Flow.ErrorHandlingIconBorder] = ColorDefinitions.Yellow5;
            this[ColorScheme.MicroflowEditor.Flow.LineDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.Flow.LineError] = ColorDefinitions.Red7;
            this[ColorScheme.MicroflowEditor.Flow.LineInsertObject] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.Flow.LineSelected] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.Flow.SnapLine] = ColorDefinitions.Grey7;
            this[ColorScheme.MicroflowEditor.InheritanceSplit.Background] = ColorDefinitions.Green4_Opacity20;
            this[ColorScheme.MicroflowEditor.InheritanceSplit.Border] = ColorDefinitions.Green4;
            this[ColorScheme.MicroflowEditor.InheritanceSplit.Caption] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.Loop.Background] = ColorDefinitions.Grey5_Opacity20;
            this[ColorScheme.MicroflowEditor.Loop.Border] = ColorDefinitions.Grey5;
            this[ColorScheme.MicroflowEditor.Loop.Caption] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.Loop.WhileLabel] = ColorDefinitions.Blue7;
            // ObleVio suggestions draw in Blue6. The hovered point uses Blue6_Opacity50, which no
            // other key reads.
            this[ColorScheme.MicroflowEditor.ObleVio.SuggestionLine] = ColorDefinitions.Blue6;
            this[ColorScheme.MicroflowEditor.ObleVio.SuggestionPoint] = ColorDefinitions.Blue6;
            this[ColorScheme.MicroflowEditor.ObleVio.SuggestionPointMouseOver] = ColorDefinitions.Blue6_Opacity50;
            this[ColorScheme.MicroflowEditor.Parameter.Background] = ColorDefinitions.Yellow5_Opacity20;
            this[ColorScheme.MicroflowEditor.Parameter.Border] = ColorDefinitions.Yellow4;
            this[ColorScheme.MicroflowEditor.StartEvent.Background] = ColorDefinitions.Green5_Opacity20;
            this[ColorScheme.MicroflowEditor.StartEvent.Border] = ColorDefinitions.Green4;
            // Usage badges are Green7 with Grey1 text. Their disabled forms are the opacity-50
            // variants of both, Green7_Opacity50 and Grey1_Opacity50, and neither variant is read
            // anywhere else.
            this[ColorScheme.MicroflowEditor.Usage.Background] = ColorDefinitions.Green7;
            this[ColorScheme.MicroflowEditor.Usage.BackgroundDisabled] = ColorDefinitions.Green7_Opacity50;
            this[ColorScheme.MicroflowEditor.Usage.Foreground] = ColorDefinitions.Grey1;
            this[ColorScheme.MicroflowEditor.Usage.ForegroundDisabled] = ColorDefinitions.Grey1_Opacity50;
            // A highlighted variable name is Blue1 text on a Blue7 background, while the type is
            // drawn in Blue7 directly. Disabled name and type use the opacity-50 forms of Grey9
            // and Blue7.
            this[ColorScheme.MicroflowEditor.Variable.NameBackgroundHighlight] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.Variable.NameForegroundDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.MicroflowEditor.Variable.NameForegroundDisabled] = ColorDefinitions.Grey9_Opacity50;
            this[ColorScheme.MicroflowEditor.Variable.NameForegroundHighlight] = ColorDefinitions.Blue1;
            this[ColorScheme.MicroflowEditor.Variable.TypeForeground] = ColorDefinitions.Blue7;
            this[ColorScheme.MicroflowEditor.Variable.TypeForegroundDisabled] = ColorDefinitions.Blue7_Opacity50;

            // MappingEditor
            this[ColorScheme.MappingEditor.SubtleText] = ColorDefinitions.Grey9;
            // Parameters here use an opaque Yellow7 fill with a Yellow5 border, unlike the
            // translucent Yellow5_Opacity20 of MicroflowEditor.Parameter. Objects keep the
            // translucent Grey5_Opacity20 fill with a Grey5 border.
            this[ColorScheme.MappingEditor.Arrow] = ColorDefinitions.Grey7;
            this[ColorScheme.MappingEditor.Background] = ColorDefinitions.Grey1;
            this[ColorScheme.MappingEditor.Connection] = ColorDefinitions.Grey7;
            this[ColorScheme.MappingEditor.Parameter.Border] = ColorDefinitions.Yellow5;
            this[ColorScheme.MappingEditor.Parameter.Background] = ColorDefinitions.Yellow7;
            this[ColorScheme.MappingEditor.Object.Border] = ColorDefinitions.Grey5;
            this[ColorScheme.MappingEditor.Object.Background] = ColorDefinitions.Grey5_Opacity20;

            // WorkflowEditor
            this[ColorScheme.WorkflowEditor.Background] = ColorDefinitions.Grey2;

            // Console
            this[ColorScheme.Console.Background.Separator] = ColorDefinitions.Grey2;
            // Critical and error text share Red7, so critical lines are set apart only by the Red1
            // background. Warning text is Orange7, the same as Text.Warning.
            this[ColorScheme.Console.Background.Critical] = ColorDefinitions.Red1;
            this[ColorScheme.Console.Text.Warning] = ColorDefinitions.Orange7;
            this[ColorScheme.Console.Text.Critical] = ColorDefinitions.Red7;
            this[ColorScheme.Console.Text.Error] = ColorDefinitions.Red7;

            // VersionControl
            this[ColorScheme.VersionControl.ConflictStatusBar.ConflictedValue] = ColorDefinitions.Grey6;
            // Branch creation revisions pair a Green5 background with Grey0 text. The conflict
            // status bar marks conflicted values with Grey6.
            this[ColorScheme.VersionControl.Revisions.Background.BranchCreation] = ColorDefinitions.Green5;
            this[ColorScheme.VersionControl.Revisions.Text.BranchCreation] = ColorDefinitions.Grey0;
            // This uses the same Blend inputs as NotificationBar.BackgroundInfo and the conflict
            // background below: the Background.Default key with Blue5_Opacity20. Like those lines,
            // it relies on Background.Default being assigned near the top of Init.
            this[ColorScheme.VersionControl.CommitForm.InfoPanelBackColor] = Blend(ColorScheme.Background.Default, ColorDefinitions.Blue5_Opacity20);

            this[ColorScheme.VersionControl.NotificationBar.BackgroundConflict] = Blend(ColorScheme.Background.Default, ColorDefinitions.Blue5_Opacity20);
            // The success and conflict backgrounds and borders repeat the main NotificationBar
            // rule: a Background.Default blend with a step-5 tint plus a step-7 border (Blue7 for
            // conflict, Green7 for success).
            this[ColorScheme.VersionControl.NotificationBar.BackgroundSuccess] = Blend(ColorScheme.Background.Default, ColorDefinitions.Green5_Opacity20);
            this[ColorScheme.VersionControl.NotificationBar.BorderConflict] = ColorDefinitions.Blue7;
            this[ColorScheme.VersionControl.NotificationBar.BorderSuccess] = ColorDefinitions.Green7;
            this[ColorScheme.VersionControl.NotificationBar.Text] = ColorDefinitions.Grey9;
            // The close button hover and press values (Grey3, Grey4) match the main
            // NotificationBar close button, so both notification bars behave alike.
            this[ColorScheme.VersionControl.NotificationBar.CloseButton.BackgroundMouseDown] = ColorDefinitions.Grey4;
            this[ColorScheme.VersionControl.NotificationBar.CloseButton.BackgroundMouseOver] = ColorDefinitions.Grey3;

            // ObleVio
            this[ColorScheme.ObleVio.BadgeText] = ColorDefinitions.Grey1;
            // Error and warning badges draw their border in the same color as their background
            // (Red7, Orange7), while the recommendation border is Blue7_Opacity50 against a Blue7
            // fill. Badge text is Grey1, as on the dock tool window badges.
            this[ColorScheme.ObleVio.ErrorBadgeBackground] = ColorDefinitions.Red7;
            this[ColorScheme.ObleVio.ErrorBadgeBorder] = ColorDefinitions.Red7;
            this[ColorScheme.ObleVio.RecommendationBadgeBackground] = ColorDefinitions.Blue7;
            this[ColorScheme.ObleVio.RecommendationBadgeBorder] = ColorDefinitions.Blue7_Opacity50;
            // Suppressed recommendation text reuses the shared Grey9_Opacity50 disabled-text
            // value, so it dims the same way as other disabled text.
            this[ColorScheme.ObleVio.SuppressedBestPracticeBotRecommendationText] = ColorDefinitions.Grey9_Opacity50;
            this[ColorScheme.ObleVio.WarningBadgeBackground] = ColorDefinitions.Orange7;
            this[ColorScheme.ObleVio.WarningBadgeBorder] = ColorDefinitions.Orange7;

            // ProjectSecurity
            this[ColorScheme.ProjectSecurity.IncompleteCellText] = ColorDefinitions.Orange7;
            // Incomplete cells pair Orange7 text with a Grey2 background. The module security
            // unused-cell key above uses Yellow5.
            this[ColorScheme.ProjectSecurity.IncompleteCellBackground] = ColorDefinitions.Grey2;

            // ModuleSecurity
            this[ColorScheme.ModuleSecurity.NotUsedCellBackground] = ColorDefinitions.Yellow5;

            // ViewAppDialog
            this[ColorScheme.ViewAppDialog.QRCodeBackground] = ColorDefinitions.Grey8;
            // The QR code sits on Grey8 with a Grey3 border.
            this[ColorScheme.ViewAppDialog.QRCodeBorder] = ColorDefinitions.Grey3;

            // NativeUI
            // SignIn
            this[ColorScheme.SignIn.Background] = ColorDefinitions.Grey2;
            // The sign-in primary button moves down the Blue ramp (Blue5, Blue4 on hover, Blue3
            // when pressed) with Grey10 text. The secondary button goes from Grey2 to Grey1 on
            // hover, with a Grey7 border and Grey10 text.
            this[ColorScheme.SignIn.TextDefault] = ColorDefinitions.Grey9;
            this[ColorScheme.SignIn.TextHeader] = ColorDefinitions.Grey9;
            this[ColorScheme.SignIn.ButtonBackgroundDefault] = ColorDefinitions.Blue5;
            this[ColorScheme.SignIn.ButtonBackgroundMouseOver] = ColorDefinitions.Blue4;
            this[ColorScheme.SignIn.ButtonBackgroundPressed] = ColorDefinitions.Blue3;
            this[ColorScheme.SignIn.ButtonTextDefault] = ColorDefinitions.Grey10;
            this[ColorScheme.SignIn.SecondaryButtonBackgroundDefault] = ColorDefinitions.Grey2;
            this[ColorScheme.SignIn.SecondaryButtonBackgroundMouseOver] = ColorDefinitions.Grey1;
            this[ColorScheme.SignIn.SecondaryButtonBorderDefault] = ColorDefinitions.Grey7;
            this[ColorScheme.SignIn.SecondaryButtonTextDefault] = ColorDefinitions.Grey10;

            // Survey
            this[ColorScheme.Survey.Background.Default] = ColorDefinitions.Grey2;
            // The survey close button uses Grey3 on hover and Grey4 when pressed, over a Grey2
            // background with Grey1 separators.
            this[ColorScheme.Survey.Background.CloseButtonHover] = ColorDefinitions.Grey3;
            this[ColorScheme.Survey.Background.CloseButtonPressed] = ColorDefinitions.Grey4;
            this[ColorScheme.Survey.Background.Separator] = ColorDefinitions.Grey1;

            // ConsumedRestService
            this[ColorScheme.ConsumedRestService.Method.Get] = ColorDefinitions.Blue7;
            // Each HTTP method has its own hue: Get Blue7, Post Green7, Put Orange7, Patch Purple9
            // and Delete Red8. Patch and Delete reuse the TextEditor runtime-token and error
            // values, so changing those fields recolors both places.
            this[ColorScheme.ConsumedRestService.Method.Post] = ColorDefinitions.Green7;
            this[ColorScheme.ConsumedRestService.Method.Put] = ColorDefinitions.Orange7;
            this[ColorScheme.ConsumedRestService.Method.Patch] = ColorDefinitions.Purple9;
            this[ColorScheme.ConsumedRestService.Method.Delete] = ColorDefinitions.Red8;
        }

        // This file contains all color definitions for the default theme (previous default theme).
        // All colors should be defined using a new name which is not another color name and include the hex value of the color.
        // The convention is to name colors as:
        //     PaletteColorVariation and include a number for the intensity, so for example Grey9, Red5, Blue8Opacity40.
        // Lighter colors (meaning greys, with low opacity or with a low color intensity, when mixed with a dark background) get a higher number as it is
        // expected that lighter colors will be used a lot (for example all text is grey9 for this reason).
        private static class ColorDefinitions
        {
            /// <summary>
            /// Each base color is a ColorSchemeValue built from a string of a '#' followed by six
            /// hex digits. Hues run in ten-step ramps numbered 1 to 10, and Grey adds a step 0;
            /// each opacity variant is listed right after its base. The fields are static readonly,
            /// so each is created once when the nested class is initialized, and every Init line
            /// naming a field gets that one value.
            /// </summary>
            public static readonly ColorSchemeValue Violet1 = new ColorSchemeValue("#4B1352");
            public static readonly ColorSchemeValue Violet2 = new ColorSchemeValue("#5C1963");
            public static readonly ColorSchemeValue Violet3 = new ColorSchemeValue("#732083");
            public static readonly ColorSchemeValue Violet4 = new ColorSchemeValue("#902AAC");
            public static readonly ColorSchemeValue Violet5 = new ColorSchemeValue("#A836CE");
            public static readonly ColorSchemeValue Violet6 = new ColorSchemeValue("#BF46EC");
            public static readonly ColorSchemeValue Violet7 = new ColorSchemeValue("#CD59F7");
            public static readonly ColorSchemeValue Violet8 = new ColorSchemeValue("#DA76FE");
            public static readonly ColorSchemeValue Violet9 = new ColorSchemeValue("#E599FF");
            public static readonly ColorSchemeValue Violet10 = new ColorSchemeValue("#EDB8FF");

            public static readonly ColorSchemeValue Red1 = new ColorSchemeValue("#5C1028");
            public static readonly ColorSchemeValue Red2 = new ColorSchemeValue("#78152F");
            public static readonly ColorSchemeValue Red3 = new ColorSchemeValue("#9C243A");
            public static readonly ColorSchemeValue Red4 = new ColorSchemeValue("#BA2B37");
            /// <summary>
            /// Red4_Opacity20 reads Red4 while static fields are being initialized. C# runs static
            /// field initializers in the order they are written, so a derived field must stay below
            /// its base. If it were moved above, WithOpacity would be called on Red4 before Red4 is
            /// assigned, giving its default value. Each WithOpacity argument matches the suffix in
            /// the field name.
            /// </summary>
            public static readonly ColorSchemeValue Red4_Opacity20 = Red4.WithOpacity(20);
            public static readonly ColorSchemeValue Red5 = new ColorSchemeValue("#D4373C");
            /// <summary>
            /// Red5 has two variants. The opacity-10 form is read only by the disabled red activity
            /// background. The opacity-20 form serves the danger notification blend, ToolBar error
            /// check buttons, PageEditor validation messages, red activity fills, disabled red
            /// activity borders and end events.
            /// </summary>
            public static readonly ColorSchemeValue Red5_Opacity10 = Red5.WithOpacity(10);
            public static readonly ColorSchemeValue Red5_Opacity20 = Red5.WithOpacity(20);
            public static readonly ColorSchemeValue Red6 = new ColorSchemeValue("#E3494B");
            public static readonly ColorSchemeValue Red7 = new ColorSchemeValue("#F25C5C");
            public static readonly ColorSchemeValue Red8 = new ColorSchemeValue("#FE7777");
            public static readonly ColorSchemeValue Red9 = new ColorSchemeValue("#FF9B99");
            public static readonly ColorSchemeValue Red10 = new ColorSchemeValue("#FFBDBD");

            public static readonly ColorSchemeValue Orange1 = new ColorSchemeValue("#5C2315");
            public static readonly ColorSchemeValue Orange2 = new ColorSchemeValue("#7D2E1A");
            public static readonly ColorSchemeValue Orange3 = new ColorSchemeValue("#A14225");
            public static readonly ColorSchemeValue Orange4 = new ColorSchemeValue("#C05C2E");
            public static readonly ColorSchemeValue Orange5 = new ColorSchemeValue("#DB723C");
            /// <summary>
            /// Orange5's variants follow the red pattern: opacity 10 for the disabled orange
            /// activity fill, and opacity 20 for the warning notification blend, ToolBar warning,
            /// AppSelector warning, orange activity fill and break and error events.
            /// </summary>
            public static readonly ColorSchemeValue Orange5_Opacity10 = Orange5.WithOpacity(10);
            public static readonly ColorSchemeValue Orange5_Opacity20 = Orange5.WithOpacity(20);
            public static readonly ColorSchemeValue Orange6 = new ColorSchemeValue("#E98549");
            public static readonly ColorSchemeValue Orange7 = new ColorSchemeValue("#F69558");
            /// <summary>
            /// Orange7_Opacity20 is read only as the disabled orange activity border.
            /// </summary>
            public static readonly ColorSchemeValue Orange7_Opacity20 = Orange7.WithOpacity(20);
            public static readonly ColorSchemeValue Orange8 = new ColorSchemeValue("#FFA874");
            public static readonly ColorSchemeValue Orange9 = new ColorSchemeValue("#FFBF97");
            public static readonly ColorSchemeValue Orange10 = new ColorSchemeValue("#FFD5BB");

            public static readonly ColorSchemeValue Yellow1 = new ColorSchemeValue("#5C2E14");
            public static readonly ColorSchemeValue Yellow2 = new ColorSchemeValue("#82481E");
            public static readonly ColorSchemeValue Yellow3 = new ColorSchemeValue("#A66E24");
            public static readonly ColorSchemeValue Yellow4 = new ColorSchemeValue("#C7912E");
            /// <summary>
            /// Yellow4_Opacity20 is read only by the ExclusiveSplit fill. Yellow5's variants below
            /// cover the yellow activity fills, microflow parameters and the non-persistable entity
            /// blend.
            /// </summary>
            public static readonly ColorSchemeValue Yellow4_Opacity20 = Yellow4.WithOpacity(20);
            public static readonly ColorSchemeValue Yellow5 = new ColorSchemeValue("#E3AE3B");
            public static readonly ColorSchemeValue Yellow5_Opacity10 = Yellow5.WithOpacity(10);
            public static readonly ColorSchemeValue Yellow5_Opacity20 = Yellow5.WithOpacity(20);
            public static readonly ColorSchemeValue Yellow6 = new ColorSchemeValue("#F0C247");
            public static readonly ColorSchemeValue Yellow7 = new ColorSchemeValue("#FBCF55");
            public static readonly ColorSchemeValue Yellow7_Opacity20 = Yellow7.WithOpacity(20);
            public static readonly ColorSchemeValue Yellow8 = new ColorSchemeValue("#FFDA70");
            public static readonly ColorSchemeValue Yellow9 = new ColorSchemeValue("#FFE495");
            public static readonly ColorSchemeValue Yellow10 = new ColorSchemeValue("#FFEEBA");

            public static readonly ColorSchemeValue Green1 = new ColorSchemeValue("#124112");
            public static readonly ColorSchemeValue Green2 = new ColorSchemeValue("#186118");
            public static readonly ColorSchemeValue Green3 = new ColorSchemeValue("#1F801F");
            public static readonly ColorSchemeValue Green4 = new ColorSchemeValue("#289D28");
            /// <summary>
            /// Green4_Opacity20 is read only by the InheritanceSplit fill. Green5's variants cover
            /// the success blends, green activity fills, start events and the view entity blend.
            /// </summary>
            public static readonly ColorSchemeValue Green4_Opacity20 = Green4.WithOpacity(20);
            public static readonly ColorSchemeValue Green5 = new ColorSchemeValue("#34B634");
            public static readonly ColorSchemeValue Green5_Opacity10 = Green5.WithOpacity(10);
            public static readonly ColorSchemeValue Green5_Opacity20 = Green5.WithOpacity(20);
            public static readonly ColorSchemeValue Green6 = new ColorSchemeValue("#43C943");
            public static readonly ColorSchemeValue Green7 = new ColorSchemeValue("#5BDB5B");
            public static readonly ColorSchemeValue Green7_Opacity20 = Green7.WithOpacity(20);
            /// <summary>
            /// Green7_Opacity50 is read only as the disabled usage badge background.
            /// </summary>
            public static readonly ColorSchemeValue Green7_Opacity50 = Green7.WithOpacity(50);
            public static readonly ColorSchemeValue Green8 = new ColorSchemeValue("#72E972");
            public static readonly ColorSchemeValue Green9 = new ColorSchemeValue("#96F396");
            public static readonly ColorSchemeValue Green10 = new ColorSchemeValue("#C0FAC0");

            public static readonly ColorSchemeValue Blue1 = new ColorSchemeValue("#101374");
            public static readonly ColorSchemeValue Blue2 = new ColorSchemeValue("#24278F");
            public static readonly ColorSchemeValue Blue3 = new ColorSchemeValue("#2B36B0");
            public static readonly ColorSchemeValue Blue4 = new ColorSchemeValue("#344BCE");
            public static readonly ColorSchemeValue Blue5 = new ColorSchemeValue("#3A65E5");
            /// <summary>
            /// Blue5 has the most opacity variants: 10 for the disabled light-blue activity, 15 for
            /// the PageEditor highlight overlay, 20 for selections, blends and tints, 40 for the
            /// enabled blue activity, and 50 for inactive selection and related keys.
            /// </summary>
            public static readonly ColorSchemeValue Blue5_Opacity10 = Blue5.WithOpacity(10);
            public static readonly ColorSchemeValue Blue5_Opacity15 = Blue5.WithOpacity(15);
            public static readonly ColorSchemeValue Blue5_Opacity20 = Blue5.WithOpacity(20);
            public static readonly ColorSchemeValue Blue5_Opacity40 = Blue5.WithOpacity(40);
            public static readonly ColorSchemeValue Blue5_Opacity50 = Blue5.WithOpacity(50);
            public static readonly ColorSchemeValue Blue6 = new ColorSchemeValue("#4481F2");
            /// <summary>
            /// Blue6_Opacity50 is read only by the hovered ObleVio suggestion point.
            /// </summary>
            public static readonly ColorSchemeValue Blue6_Opacity50 = Blue6.WithOpacity(50);
            public static readonly ColorSchemeValue Blue7 = new ColorSchemeValue("#579BF9");
            /// <summary>
            /// Blue7_Opacity20 is read only by the disabled blue and light-blue activity borders.
            /// Blue7_Opacity50 serves disabled primary buttons, disabled toggles, disabled
            /// selection borders and disabled checked ToolBar radio buttons, among others.
            /// </summary>
            public static readonly ColorSchemeValue Blue7_Opacity20 = Blue7.WithOpacity(20);
            public static readonly ColorSchemeValue Blue7_Opacity50 = Blue7.WithOpacity(50);
            public static readonly ColorSchemeValue Blue8 = new ColorSchemeValue("#6DB1FE");
            public static readonly ColorSchemeValue Blue9 = new ColorSchemeValue("#8AC4FF");
            public static readonly ColorSchemeValue Blue10 = new ColorSchemeValue("#ADD8FF");

            public static readonly ColorSchemeValue Purple1 = new ColorSchemeValue("#2A0B66");
            public static readonly ColorSchemeValue Purple2 = new ColorSchemeValue("#341984");
            public static readonly ColorSchemeValue Purple3 = new ColorSchemeValue("#4326A3");
            public static readonly ColorSchemeValue Purple4 = new ColorSchemeValue("#5131C5");
            public static readonly ColorSchemeValue Purple5 = new ColorSchemeValue("#603EDC");
            /// <summary>
            /// Purple5's opacity variants back the purple activity fills (enabled and disabled) and
            /// the remote entity blend. Purple7_Opacity20 below is read only as the disabled purple
            /// activity border.
            /// </summary>
            public static readonly ColorSchemeValue Purple5_Opacity10 = Purple5.WithOpacity(10);
            public static readonly ColorSchemeValue Purple5_Opacity20 = Purple5.WithOpacity(20);
            public static readonly ColorSchemeValue Purple6 = new ColorSchemeValue("#724EF5");
            public static readonly ColorSchemeValue Purple7 = new ColorSchemeValue("#8568F8");
            public static readonly ColorSchemeValue Purple7_Opacity20 = Purple7.WithOpacity(20);
            public static readonly ColorSchemeValue Purple8 = new ColorSchemeValue("#9782FF");
            public static readonly ColorSchemeValue Purple9 = new ColorSchemeValue("#AFA1FF");
            public static readonly ColorSchemeValue Purple10 = new ColorSchemeValue("#C9C0FF");

            /// <summary>
            /// The Grey ramp starts at step 0 and runs to 10, one more step than the hue ramps.
            /// Step 0 colors drop shadows, window borders, the title bar, splitters, highlighted
            /// text and text on blue primary buttons.
            /// </summary>
            public static readonly ColorSchemeValue Grey0 = new ColorSchemeValue("#171717");
            /// <summary>
            /// Grey0_Opacity50 dims primary button text and disabled notification secondary
            /// buttons. Grey0_Opacity65 is read only by the AppSelector blur.
            /// </summary>
            public static readonly ColorSchemeValue Grey0_Opacity50 = Grey0.WithOpacity(50);
            public static readonly ColorSchemeValue Grey0_Opacity65 = Grey0.WithOpacity(65);
            public static readonly ColorSchemeValue Grey1 = new ColorSchemeValue("#252525");
            public static readonly ColorSchemeValue Grey1_Opacity50 = Grey1.WithOpacity(50);
            public static readonly ColorSchemeValue Grey2 = new ColorSchemeValue("#313131");
            public static readonly ColorSchemeValue Grey3 = new ColorSchemeValue("#3E3E3E");
            public static readonly ColorSchemeValue Grey3_Opacity50 = Grey3.WithOpacity(50);
            /// <summary>
            /// Grey4 is one of the most used steps: borders, separators, selected items, and the
            /// base for every Toggle Blend call in Init. Its opacity-50 variant dims disabled
            /// borders and backgrounds. The opacity-60 variant is read only by the PageEditor dark
            /// overlay.
            /// </summary>
            public static readonly ColorSchemeValue Grey4 = new ColorSchemeValue("#4F4F4F");
            public static readonly ColorSchemeValue Grey4_Opacity50 = Grey4.WithOpacity(50);
            public static readonly ColorSchemeValue Grey4_Opacity60 = Grey4.WithOpacity(60);
            public static readonly ColorSchemeValue Grey5 = new ColorSchemeValue("#646464");
            /// <summary>
            /// Grey5_Opacity10 is read only by the disabled gray activity fill. Grey5_Opacity20
            /// tints neutral notifications, hovered grid rows, annotations, loops, continue events,
            /// mapping objects and ToolBar default check buttons.
            /// </summary>
            public static readonly ColorSchemeValue Grey5_Opacity10 = Grey5.WithOpacity(10);
            public static readonly ColorSchemeValue Grey5_Opacity20 = Grey5.WithOpacity(20);
            public static readonly ColorSchemeValue Grey6 = new ColorSchemeValue("#848484");
            public static readonly ColorSchemeValue Grey6_Opacity50 = Grey6.WithOpacity(50);
            public static readonly ColorSchemeValue Grey7 = new ColorSchemeValue("#A4A4A4");
            public static readonly ColorSchemeValue Grey7_Opacity20 = Grey7.WithOpacity(20);
            public static readonly ColorSchemeValue Grey7_Opacity50 = Grey7.WithOpacity(50);
            public static readonly ColorSchemeValue Grey8 = new ColorSchemeValue("#C5C5C5");
            public static readonly ColorSchemeValue Grey9 = new ColorSchemeValue("#DEDEDE");
            /// <summary>
            /// Grey9_Opacity50 is the shared dimmed form of default text, read by many disabled and
            /// suppressed text keys. Changing it alters all of them together.
            /// </summary>
            public static readonly ColorSchemeValue Grey9_Opacity50 = Grey9.WithOpacity(50);
            public static readonly ColorSchemeValue Grey10 = new ColorSchemeValue("#FFFFFF");
            public static readonly ColorSchemeValue Grey10_Opacity50 = Grey10.WithOpacity(50);

            /// <summary>
            /// Transparent is built in a single expression: the constructor, then WithOpacity(0).
            /// It depends on no other named field, so unlike the variants above, its position in
            /// the class does not matter for initialization order.
            /// </summary>
            public static readonly ColorSchemeValue Transparent = new ColorSchemeValue("#000000").WithOpacity(0);

            /// <summary>
            /// The two Hex_ fields stand outside every ramp, and their names repeat their own hex
            /// strings. Each is read by only one title bar close button state, so they can be
            /// retuned without affecting other keys.
            /// </summary>
            public static readonly ColorSchemeValue Hex_F1707A = new ColorSchemeValue("#F1707A");
            public static readonly ColorSchemeValue Hex_E81123 = new ColorSchemeValue("#E81123");

            /// <summary>
            /// The LegacyBlue fields are separate from the Blue ramp, so changing Blue9 or Blue10
            /// does not change them. They are read only by the PageEditor main and normal
            /// placeholder backgrounds.
            /// </summary>
            public static readonly ColorSchemeValue LegacyBlue9 = new ColorSchemeValue("#375184");
            public static readonly ColorSchemeValue LegacyBlue10 = new ColorSchemeValue("#2B385F");

            // this color has a small decimal value, so hard to match with other color, 
            // define as specifc color which can be modified in future once new values are decided
            public static readonly ColorSchemeValue Grey3Point5 = new ColorSchemeValue("#454545");
        }
    }
}
