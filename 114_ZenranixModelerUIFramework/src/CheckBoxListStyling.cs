/*
 * Registers the named Eto styles used by the check box list controls: the base list layout, the
 * enabled and disabled text colors, and the background and top padding of the select-all variant's
 * parts. A control picks a style up by assigning one of these constants to its Style property.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework;

[StylesInitializer(int.MaxValue)]
public static class CheckBoxListStyling
{
    public const string CHECK_BOX_LIST_WITH_SELECT_ALL_STYLE = "CheckBoxListWithSelectAllStyle";
    public const string CHECK_BOX_LIST_STYLE = "CheckBoxListStyle";
    public const string CHECK_BOX_LIST_ENABLED_STYLE = "CheckBoxListEnabledStyle";
    public const string CHECK_BOX_LIST_DISABLED_STYLE = "CheckBoxListDisabledStyle";
    public const string CHECK_BOX_LIST_WITH_SELECT_ALL_LIST_STYLE = "CheckBoxListWithSelectAllListStyle";
    public const string CHECK_BOX_LIST_WITH_SELECT_ALL_CHECKBOX_STYLE = "CheckBoxListWithSelectAllCheckboxStyle";

    /// <summary>
    /// Starting height for CheckedListBoxSpec until its Height call replaces it.
    /// </summary>
    public const int CHECK_BOX_LIST_DEFAULT_HEIGHT = 150;

    public static void Init()
    {
        Style.Add<CheckBoxList>(CHECK_BOX_LIST_STYLE, checkBoxList =>
        {
            checkBoxList.Orientation = Orientation.Vertical;
            checkBoxList.TextColor = ColorScheme.Text.Default;
            // Only Height is set, giving 4 units between rows of the vertical list.
            checkBoxList.Spacing = new Size {Height = 4};
            // Padding order is left, top, right, bottom, so the bottom edge gets none.
            checkBoxList.Padding = new Padding(4, 4, 4, 0);
        });

        Style.Add<CheckBoxList>(CHECK_BOX_LIST_ENABLED_STYLE, checkBoxList =>
        {
            // Reapplying the default color lets a list switched back from the disabled style drop
            // the disabled text color.
            checkBoxList.TextColor = ColorScheme.Text.Default;
        });

        Style.Add<CheckBoxList>(CHECK_BOX_LIST_DISABLED_STYLE, checkBoxList =>
        {
            checkBoxList.TextColor = ColorScheme.Controls.Common.TextDisabled;
        });

        Style.Add<Scrollable>(CHECK_BOX_LIST_WITH_SELECT_ALL_LIST_STYLE, panel =>
        {
            panel.BackgroundColor = ColorScheme.Controls.CheckBoxList.Background;
        });

        Style.Add<Panel>(CHECK_BOX_LIST_WITH_SELECT_ALL_CHECKBOX_STYLE, panel =>
        {
            panel.Padding = new Padding(0, 4, 0, 0);
        });
    }
}
