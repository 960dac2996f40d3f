/*
 * Registers default styles under a null style name, giving every TextBox, TextArea and PasswordBox
 * the theme's text and background colors. It also provides a helper that switches a text control
 * between editable and read-only appearance. Editable controls get hover highlighting through two
 * shared static handlers that recover the control from the event sender, so one handler pair
 * serves all controls.
 */
using System;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.TextBoxes;

[StylesInitializer(int.MaxValue)] //Should be the last control created, since all controls can contain text editors.
public static class TextBoxStyling
{
    public const string TEXT_CONTROL_EDITABLE_STYLE = "TextControlEditableStyle";
    public const string TEXT_CONTROL_READONLY_STYLE = "TextControlReadonlyStyle";

    public static void Init()
    {
        Style.Add<TextBox>(null, textBox =>
        {
            InitializeColors(textBox);

            // A width of -1 leaves the width to layout while fixing the height at 24.
            textBox.Size = new Size(width: -1, 24);
        });
        Style.Add<Eto.Forms.TextArea>(null, InitializeColors);
        Style.Add<PasswordBox>(null, InitializeColors);
    }

    private static void InitializeColors(TextControl textControl)
    {
        textControl.TextColor = ColorScheme.Text.Default;
        textControl.BackgroundColor = ColorScheme.Controls.TextBox.BackgroundDefault;
    }

    public static void SetReadOnlyBackgroundColor(TextControl textControl, bool isEditable)
    {
        if (isEditable)
        {
            textControl.BackgroundColor = ColorScheme.Controls.TextBox.BackgroundDefault;
            // Removing before adding keeps repeated calls from attaching the hover handlers twice;
            // the read-only branch only removes them.
            textControl.MouseEnter -= OnMouseEnter;
            textControl.MouseLeave -= OnMouseLeave;
            textControl.MouseEnter += OnMouseEnter;
            textControl.MouseLeave += OnMouseLeave;
        }
        else
        {
            textControl.BackgroundColor = ColorScheme.Controls.TextBox.BackgroundReadOnly;
            textControl.MouseEnter -= OnMouseEnter;
            textControl.MouseLeave -= OnMouseLeave;
        }
    }

    private static void OnMouseEnter(object? sender, EventArgs e)
    {
        TextControl textControl = (TextControl) sender!;
        // A focused control keeps its background on hover, but leaving always restores the default
        // color.
        if (!textControl.HasFocus)
        {
            textControl.BackgroundColor = ColorScheme.Controls.TextBox.BackgroundMouseOver;
        }
    }

    private static void OnMouseLeave(object? sender, EventArgs e)
    {
        TextControl textControl = (TextControl) sender!;
        textControl.BackgroundColor = ColorScheme.Controls.TextBox.BackgroundDefault;
    }
}
