/*
 * Builds one form row: a caption label held at 170 pixels wide, with the given control placed
 * beside it.
 */
using Eto.Forms;

namespace Zenranix.DataImporter.Implementations.Controls;

internal static class CreateControl
{
    public static StackLayout CreateLabelAndControlRow(string label, Control control)
    {
        var rowLayout = new StackLayout
        {
            Orientation = Orientation.Horizontal,
            Spacing = 10
        };

        rowLayout.Items.Add(new StackLayoutItem(new Label { Text = label, Width = 170 }, false));

        // Only the control expands, so it takes the leftover width while the labels stay aligned
        // across rows.
        rowLayout.Items.Add(new StackLayoutItem(control, expand: true));

        return rowLayout;
    }
}
