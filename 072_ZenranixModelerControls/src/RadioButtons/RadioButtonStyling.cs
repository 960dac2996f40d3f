/*
 * Defines style keys for radio-button groups and registers the Eto style handlers behind them.
 * When a control of the matching type has its Style set to one of these keys, Eto runs the
 * handler, which applies the scheme colors and sizes. RadioButtonGroup selects the delimiter keys
 * as buttons are hovered and checked. The button keys cover checked, unchecked, hovered, disabled,
 * icon and text looks.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.RadioButtons
{
    [StylesInitializer(int.MaxValue)]
    public static class RadioButtonStyling
    {
        /// <summary>
        /// Key strings are matched against a control's Style property, so renaming one requires
        /// updating every place that sets it.
        /// </summary>
        public const string RADIO_BUTTON_CHECKED_STYLE = "RadioButtonCheckedStyle";
        public const string RADIO_BUTTON_HOVERED_CHECKED_STYLE = "RadioButtonHoveredCheckedStyle";
        public const string RADIO_BUTTON_HOVERED_UNCHECKED_STYLE = "RadioButtonHoveredUncheckedStyle";
        public const string RADIO_BUTTON_DISABLED_STYLE = "RadioButtonDisabledStyle";
        public const string RADIO_BUTTON_DISABLED_CHECKED_STYLE = "RadioButtonDisabledCheckedStyle";
        public const string RADIO_BUTTON_ICON_STYLE = "RadioButtonIconStyle";
        public const string RADIO_BUTTON_LEFT_STYLE = "RadioButtonLeftStyle";
        public const string RADIO_BUTTON_MIDDLE_STYLE = "RadioButtonMiddleStyle";
        public const string RADIO_BUTTON_RIGHT_STYLE = "RadioButtonRightStyle";
        public const string RADIO_BUTTON_TEXT_STYLE = "RadioButtonTextStyle";
        public const string RADIO_BUTTON_UNCHECKED_STYLE = "RadioButtonUncheckedStyle";

        /// <summary>
        /// Delimiter keys apply to the 1-pixel Panels that RadioButtonGroup inserts between
        /// buttons.
        /// </summary>
        public const string RADIO_BUTTON_DELIMITER_CHECKED_STYLE = "RadioButtonDelimiterCheckedStyle";
        public const string RADIO_BUTTON_DELIMITER_HOVERED_STYLE = "RadioButtonDelimiterHoveredStyle";
        public const string RADIO_BUTTON_DELIMITER_STYLE = "RadioButtonDelimiterStyle";
        public const string RADIO_BUTTON_DESCRIPTION_STYLE = "RadioButtonDescriptionStyle";
        /// <summary>
        /// Shared height for delimiters and buttons, which keeps the separators as tall as the
        /// buttons they divide.
        /// </summary>
        public const int RADIO_BUTTON_HEIGHT = 20;

        public static void Init()
        {
            Style.Add<Panel>(RADIO_BUTTON_DELIMITER_CHECKED_STYLE, panel =>
            {
                // Each delimiter style fixes the size at 1 × 20 and changes only the color. The
                // hovered style and the plain style both use BorderDefault.
                panel.Size = new Size(1, RADIO_BUTTON_HEIGHT);
                panel.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BorderChecked;
            });

            Style.Add<Panel>(RADIO_BUTTON_DELIMITER_HOVERED_STYLE, panel =>
            {
                panel.Size = new Size(1, RADIO_BUTTON_HEIGHT);
                panel.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BorderDefault;
            });

            Style.Add<Panel>(RADIO_BUTTON_DELIMITER_STYLE, panel =>
            {
                panel.Size = new Size(1, RADIO_BUTTON_HEIGHT);
                panel.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BorderDefault;
            });

            Style.Add<Button>(RADIO_BUTTON_CHECKED_STYLE, button =>
            {
                button.TextColor = ColorScheme.Controls.RadioButtonGroup.TextChecked;
                button.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BackgroundChecked;
            });

            // A hovered checked button keeps the same colors as a checked one, so hovering does
            // not change how the selection looks.
            Style.Add<Button>(RADIO_BUTTON_HOVERED_CHECKED_STYLE, button =>
            {
                button.TextColor = ColorScheme.Controls.RadioButtonGroup.TextChecked;
                button.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BackgroundChecked;
            });

            Style.Add<Button>(RADIO_BUTTON_HOVERED_UNCHECKED_STYLE, button =>
            {
                button.TextColor = ColorScheme.Controls.RadioButtonGroup.TextDefault;
                button.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BackgroundHovered;
            });

            Style.Add<Button>(RADIO_BUTTON_DISABLED_STYLE, button =>
            {
                button.TextColor = ColorScheme.Controls.RadioButtonGroup.TextDisabled;
                button.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BackgroundDisabled;
            });

            // Icon and text buttons share a minimum width of 32 and a fixed height of 20.
            Style.Add<Button>(RADIO_BUTTON_ICON_STYLE, button =>
            {
                button.MinimumSize = new Size(32, RADIO_BUTTON_HEIGHT);
                button.Height = RADIO_BUTTON_HEIGHT;
            });

            Style.Add<Button>(RADIO_BUTTON_TEXT_STYLE, button =>
            {
                button.MinimumSize = new Size(32, RADIO_BUTTON_HEIGHT);
                button.Height = RADIO_BUTTON_HEIGHT;
            });

            Style.Add<Button>(RADIO_BUTTON_UNCHECKED_STYLE, button =>
            {
                button.TextColor = ColorScheme.Text.Default;
                button.BackgroundColor = ColorScheme.Controls.RadioButtonGroup.BackgroundDefault;
            });

            // Used on the description labels that RadioButtonGroup places under buttons.
            Style.Add<Label>(RADIO_BUTTON_DESCRIPTION_STYLE, label =>
            {
                label.Font = FontScheme.Normal10px;
            });
        }
    }
}
