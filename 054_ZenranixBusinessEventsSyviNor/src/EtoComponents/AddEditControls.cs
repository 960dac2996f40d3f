/*
 * Static builders for the Eto layouts used by the add and edit screens. Most rows put a fixed
 * 170-wide label on the left, an expanding control in the middle and optional fixed-width buttons
 * on the right. The button variants are built by calling one another, so Select always comes
 * before Show, and Show before Find Usages. The description helpers reuse the same 170-wide
 * indent, so their text lines up under the controls.
 */
using Eto.Drawing;
using Eto.Forms;
using Image = Eto.Drawing.Image;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents
{
    public static class AddEditControls
    {
        /// <summary>
        /// Each option's value is stored in the list item's Tag, and its label is what the user
        /// sees.
        /// </summary>
        public static DropDown CreateDropDown<T>(IEnumerable<(T value, string label)> options, Action<T> onSelectionChange)
        {
            var dropdown = new DropDown();
            foreach (var (value, label) in options)
            {
                dropdown.Items.Add(new ListItem { Text = label, Tag = value });
            }
            // Preselects the first item, or nothing when options is empty. Because the handler is
            // attached after this line, the initial selection does not call onSelectionChange.
            dropdown.SelectedValue = dropdown.Items.FirstOrDefault();
            dropdown.SelectedIndexChanged += (sender, args) =>
             {
                 // Passes default(T) when nothing is selected or the Tag is not a T.
                 onSelectionChange(dropdown.SelectedValue is ListItem listItem && listItem.Tag is T t ? t : default);
             };

            return dropdown;
        }
        public static StackLayout CreateLabelAndControlRow(string label, Control control)
        {
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Spacing = 10
            };
            // The label does not expand and the control does, so the control takes all remaining
            // width and every row's controls line up at the same offset.
            layout.Items.Add(new StackLayoutItem(new Label { Text = label, Width = 170 }, false));
            layout.Items.Add(new StackLayoutItem(control, true));
            return layout;
        }

        public static StackLayout CreateLabelAndControlRowWithShowButton(string label, Control control, Action onShowClick)
        {
            var layout = CreateLabelAndControlRow(label, control);
            var showButton = new Button((_, _) => onShowClick()) { Text = "Show...", Width = 80 };
            layout.Items.Add(new StackLayoutItem(showButton, false));
            return layout;
        }

        public static StackLayout CreateLabelAndControlRowWithSelectButton(string label, Control control, Action onSelectClick)
        {
            var layout = CreateLabelAndControlRow(label, control);
            var selectButton = new Button((_, _) => onSelectClick()) { Text = "Select...", Width = 80 };
            layout.Items.Add(new StackLayoutItem(selectButton, false));
            return layout;
        }

        public static StackLayout CreateLabelAndControlRowWithSelectAndShowButton(string label, Control control, Action onSelectClick, Action onShowClick)
        {
            // Builds the row with the Select button, then appends Show, giving the order label,
            // control, Select, Show.
            var layout = CreateLabelAndControlRowWithSelectButton(label, control, onSelectClick);
            var showButton = new Button((_, _) => onShowClick()) { Text = "Show...", Width = 80 };
            layout.Items.Add(new StackLayoutItem(showButton, false));
            return layout;
        }

        public static StackLayout CreateLabelAndControlRowWithShowAndFindUsagesButton(string label, Control control, Action onShowClick, Action onFindUsages)
        {
            // The Find Usages button is slightly wider, at 95, than the 80-wide Show and Select
            // buttons.
            var layout = CreateLabelAndControlRowWithShowButton(label, control, onShowClick);
            var findUsagesButton = new Button((_, _) => onFindUsages()) { Text = "Find Usages...", Width = 95 };
            layout.Items.Add(new StackLayoutItem(findUsagesButton, false));
            return layout;
        }

        public static StackLayout CreateDescription(string description)
        {
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Spacing = 10
            };
            // An empty label of the standard label width acts as an indent, so the description
            // starts in the control column.
            layout.Items.Add(new StackLayoutItem(new Label { Width = 170 }, false));
            layout.Items.Add(new StackLayoutItem(new Label { Text = description }, true));
            return layout;
        }

        public static StackLayout CreateDescriptionNoIndent(string description)
        {
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal
            };
            // The spacer has zero width, so the description starts at the left edge.
            layout.Items.Add(new StackLayoutItem(new Label { Width = 0 }, false));
            layout.Items.Add(new StackLayoutItem(new Label { Text = description }, true));
            return layout;
        }

        public static StackLayout CreateButton(string ButtonText, Image icon)
        {
            var layout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
            };
            // The empty label expands and pushes the non-expanding button to the right edge of the
            // row.
            layout.Items.Add(new StackLayoutItem(new Label { Width = 0 }, true));
            layout.Items.Add(new StackLayoutItem(new Button { Text = ButtonText, Image = icon }, false));
            return layout;
        }

    }
}
