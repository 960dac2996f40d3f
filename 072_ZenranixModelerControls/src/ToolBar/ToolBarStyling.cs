/*
 * Defines the named styles and sizes for toolbar controls and registers them with Eto when Init
 * runs. Each Style.Add call pairs a style name with a handler for one control type, and Eto runs
 * that handler on a control of that type whose Style names it. The base button style fixes size
 * and colors, and the checked and unchecked variants only swap the background. The radio button
 * group handler registers its own nested set of styles on the group it is applied to.
 */
using System.Diagnostics.CodeAnalysis;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.ToolBar
{
    // Forms means Eto.Forms here, not the namespace Zenranix.Modeler.Controls.Forms.
    using Forms = Eto.Forms;

    [StylesInitializer(int.MaxValue)]
    public static class ToolBarStyling
    {
        /// <summary>
        /// These strings are the keys controls put in their Style property, so changing one here
        /// changes which handler matches, and a control that spells out the old value itself no
        /// longer matches.
        /// </summary>
        public const string TOOLBAR_BUTTON_CHECKED_STYLE = "ToolBarButtonCheckedStyle";
        public const string TOOLBAR_BUTTON_ACTION_HIGHLIGHT_CHECKED_STYLE = "ToolBarButtonActionHighlightCheckedStyle";
        public const string TOOLBAR_BUTTON_ERROR_HIGHLIGHT_CHECKED_STYLE = "ToolBarButtonErrorHighlightCheckedStyle";
        public const string TOOLBAR_BUTTON_OPENED_MENU_STYLE = "ToolBarButtonOpenedMenuStyle";
        public const string TOOLBAR_BUTTON_CLOSED_MENU_STYLE = "ToolBarButtonClosedMenuStyle";
        public const string TOOLBAR_BUTTON_UNCHECKED_STYLE = "ToolBarButtonUncheckedStyle";
        public const string TOOLBAR_BUTTON_WARNING_HIGHLIGHT_CHECKED_STYLE = "ToolBarButtonWarningHighlightCheckedStyle";
        public const string TOOLBAR_BUTTON_STYLE = "ToolBarButtonStyle";
        public const string TOOLBAR_COMBOBOX_STYLE = "ToolBarComboBoxStyle";
        public const string TOOLBAR_CONTROL_CONTAINER_STYLE = "ToolBarControlContainerStyle";
        public const string TOOLBAR_ICON_STYLE = "ToolBarIconStyle";
        public const string TOOLBAR_LABEL_STYLE = "ToolBarLabelStyle";
        public const string TOOLBAR_SEARCHBOX_STYLE = "ToolBarSearchBoxStyle";
        public const string TOOLBAR_SEPARATOR_STYLE = "ToolBarSeparatorStyle";
        public const string TOOLBAR_STYLE = "ToolBarStyle";
        public const string TOOLBAR_RADIO_BUTTON_GROUP_STYLE = "ToolbarRadioButtonGroupStyle";
        
        /// <summary>
        /// A height of 28 with 20-pixel buttons centered vertically leaves 4 pixels above and below
        /// each button.
        /// </summary>
        public const int TOOLBAR_BUTTON_SIZE = 20;
        public const int TOOLBAR_HEIGHT = 28;
        public const int TOOLBAR_COMBOBOX_HEIGHT = 20;
        public const int TOOLBAR_RADIO_BUTTON_TEXT_KIND_MAX_WIDTH = 132;

        public static void Init()
        {
            // The checked variants differ only in background color, taken from the color scheme
            // for the default, error, action and warning cases.
            Style.Add<Forms.Button>(TOOLBAR_BUTTON_CHECKED_STYLE, button =>
            {
                button.BackgroundColor = ColorScheme.Controls.ToolBar.CheckButton.BackgroundDefault;
            });
            
            Style.Add<Forms.Button>(TOOLBAR_BUTTON_ERROR_HIGHLIGHT_CHECKED_STYLE, button =>
            {
                button.BackgroundColor = ColorScheme.Controls.ToolBar.CheckButton.BackgroundError;
            });
            
            Style.Add<Forms.Button>(TOOLBAR_BUTTON_ACTION_HIGHLIGHT_CHECKED_STYLE, button =>
            {
                button.BackgroundColor = ColorScheme.Controls.ToolBar.CheckButton.BackgroundAction;
            });

            Style.Add<Forms.Button>(TOOLBAR_BUTTON_UNCHECKED_STYLE, button =>
            {
                // Transparent lets the toolbar background show through an unchecked button.
                button.BackgroundColor = Colors.Transparent;
            });
            
            Style.Add<Forms.Button>(TOOLBAR_BUTTON_WARNING_HIGHLIGHT_CHECKED_STYLE, button =>
            {
                button.BackgroundColor = ColorScheme.Controls.ToolBar.CheckButton.BackgroundWarning;
            });

            Style.Add<Forms.Button>(TOOLBAR_BUTTON_STYLE, SetButtonStyle);
            
            Style.Add<Forms.ComboBox>(TOOLBAR_COMBOBOX_STYLE, comboBox =>
            {
                // Matches the button height so combo boxes line up with buttons in the row.
                comboBox.Height = TOOLBAR_COMBOBOX_HEIGHT;
            });

            Style.Add<Forms.Panel>(TOOLBAR_CONTROL_CONTAINER_STYLE, panel =>
            {
                // Four pixels on each side and none above or below, so a wrapped control keeps the
                // row height.
                panel.Padding = new Padding(4, 0);
            });

            Style.Add<Forms.Panel>(TOOLBAR_ICON_STYLE, panel =>
            {
                panel.Width = TOOLBAR_BUTTON_SIZE;
                panel.Height = TOOLBAR_BUTTON_SIZE;
                // Centers the icon in the 20-pixel square: an icon size of 16 gives (20 - 16) / 2
                // = 2 on every side, and integer division drops the half pixel when the difference
                // is odd.
                var padding = (TOOLBAR_BUTTON_SIZE - Styling.DEFAULT_ICON_SIZE) / 2;
                panel.Padding = new Padding(padding);
            });

            // The same name is registered again for Label below, and each handler only acts on
            // controls of its own type, so a Panel with this style gets the padding and a Label
            // gets the text color.
            Style.Add<Forms.Panel>(TOOLBAR_LABEL_STYLE, panel =>
            {
                panel.Padding = new Padding(2, 2, 4, 2);
            });
            
            Style.Add<Forms.Label>(TOOLBAR_LABEL_STYLE, label =>
            {
                label.TextColor = ColorScheme.Controls.ToolBar.Label.Text;
            });

            Style.Add<Forms.Panel>(TOOLBAR_SEARCHBOX_STYLE, panel =>
            {
                // The cast makes this style usable only on SearchBox panels; any other Panel given
                // it throws InvalidCastException.
                var searchBox = (Search.SearchBox) panel;
                searchBox.BackgroundColor = ColorScheme.Controls.ToolBar.SearchBox.Background;
                searchBox.BorderColor = ColorScheme.Controls.ToolBar.SearchBox.BorderDefault;
            });

            Style.Add<Forms.Panel>(TOOLBAR_SEPARATOR_STYLE, panel =>
            {
                // A separator is a 9 x 20 panel whose padding of 4, 2 leaves a colored inner strip
                // 9 - 8 = 1 pixel wide and 20 - 4 = 16 pixels tall.
                panel.Content = new Forms.Panel {BackgroundColor = ColorScheme.Controls.ToolBar.Separator};
                panel.Padding = new Padding(4, 2);
                panel.Size = new Size(9, TOOLBAR_BUTTON_SIZE);
            });

            Style.Add<Forms.StackLayout>(TOOLBAR_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Controls.ToolBar.Background;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Padding = new Padding(2, 0);
                stackLayout.Height = TOOLBAR_HEIGHT;
            });

            // The group handler adds its nested styles to that group's own Styles collection, not
            // the global table, whenever this style is applied to a group.
            Style.Add<RadioButtonGroup>(TOOLBAR_RADIO_BUTTON_GROUP_STYLE, InitRadioButtonGroupStyles);
        }

        private static void InitRadioButtonGroupStyles(RadioButtonGroup radioButtonGroup)
        {
            radioButtonGroup.Padding = new Padding(4, 0);

            // Delimiters are 1-pixel lines the height of a button: the checked and hovered
            // variants use the checked border color, and the plain one uses the default border
            // color.
            radioButtonGroup.Styles.Add<Forms.Panel>("RadioButtonDelimiterCheckedStyle", panel =>
            {
                panel.Size = new Size(1, TOOLBAR_BUTTON_SIZE);
                panel.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BorderChecked;
            });

            radioButtonGroup.Styles.Add<Forms.Panel>("RadioButtonDelimiterHoveredStyle", panel =>
            {
                panel.Size = new Size(1, TOOLBAR_BUTTON_SIZE);
                panel.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BorderChecked;
            });

            radioButtonGroup.Styles.Add<Forms.Panel>("RadioButtonDelimiterStyle", panel =>
            {
                panel.Size = new Size(1, TOOLBAR_BUTTON_SIZE);
                panel.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BorderDefault;
            });

            // The checked, hovered-checked and hovered-unchecked styles set the same text and
            // background colors.
            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonCheckedStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.ToolBar.RadioButton.TextChecked;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundChecked;
            });

            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonHoveredCheckedStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.ToolBar.RadioButton.TextChecked;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundChecked;
            });

            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonHoveredUncheckedStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.ToolBar.RadioButton.TextChecked;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundChecked;
            });

            // Disabled buttons take the shared disabled text color, while disabled and checked
            // ones use their own pair of colors.
            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonDisabledStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.Common.TextDisabled;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabled;
            });

            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonDisabledCheckedStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.ToolBar.RadioButton.TextDisabledAndChecked;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundDisabledAndChecked;
            });
            
            // Icon and text buttons share a 32 x 20 minimum and a fixed 20-pixel height, matching
            // the toolbar button size.
            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonIconStyle", button =>
            {
                button.MinimumSize = new Size(32, 20);
                button.Height = 20;
            });
            
            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonTextStyle", button =>
            {
                button.MinimumSize = new Size(32, 20);
                button.Height = 20;
            });
            
            radioButtonGroup.Styles.Add<Forms.Button>("RadioButtonUncheckedStyle", button =>
            {
                button.TextColor = ColorScheme.Controls.ToolBar.RadioButton.TextDefault;
                button.BackgroundColor = ColorScheme.Controls.ToolBar.RadioButton.BackgroundDefault;
            });
        }
        
        private static void SetButtonStyle(Forms.Button button)
        {
            // Size.Empty clears any minimum so the width follows the content, while the height
            // stays fixed at the button size.
            button.MinimumSize = Size.Empty;
            button.Height = TOOLBAR_BUTTON_SIZE;
            button.BackgroundColor = ColorScheme.Controls.ToolBar.Button.BackgroundDefault;
            button.TextColor = ColorScheme.Controls.ToolBar.Button.Text;
        }
    }
}
