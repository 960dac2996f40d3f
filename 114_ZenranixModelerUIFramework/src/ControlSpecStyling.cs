/*
 * Registers named Eto styles for property-editor controls under the string constants declared
 * here, and a control picks a style up by setting its Style to the matching name. Init does the
 * registering and carries the styles initializer attribute. Shared values recur throughout:
 * 24-pixel rows, 8-pixel spacing, and theme colours from ColorScheme.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    [StylesInitializer(int.MaxValue)]
    public static class ControlSpecStyling
    {
        public const string NUMERIC_STEPPER_EDITABLE_STYLE = "NumericStepperEditableStyle";
        public const string NUMERIC_STEPPER_READONLY_STYLE = "NumericStepperReadonlyStyle";
        public const string PROPERTY_SPEC_LABEL_CONTAINER_STYLE = "PropertySpecLabelContainerStyle";
        public const string PROPERTY_SPEC_LABEL_STYLE = "PropertySpecLabelStyle";
        public const string PROPERTY_SPEC_STYLE = "PropertySpecStyle";
        public const string SELECTOR_STYLE = "SelectorStyle";
        public const string SELECTOR_TEXT_BOX_STYLE = "SelectorTextBoxStyle";
        public const string SELECTOR_TEXT_BOX_PANEL_STYLE = "SelectorTextBoxPanelStyle";
        public const string TEXT_BOX_AND_BUTTON_STYLE = "TextBoxAndButtonStyle";
        public const string TEXT_BOX_AND_BUTTON_TEXT_BOX_STYLE = "TextBoxAndButtonTextBoxStyle";

        public static void Init()
        {
            // Registered with a null name, so it applies to every NumericStepper. A width of -1
            // leaves Eto to size the width, and only the height is fixed at 24.
            Style.Add<NumericStepper>(null, numericStepper =>
            {
                numericStepper.Size = new Eto.Drawing.Size(-1, 24);
                numericStepper.TextColor = ColorScheme.Text.Default;
            });

            // The editable and read-only styles differ only in background colour, with the
            // read-only one using the disabled background.
            Style.Add<NumericStepper>(NUMERIC_STEPPER_EDITABLE_STYLE,
                numericStepper => { numericStepper.BackgroundColor = ColorScheme.Background.Default; });

            Style.Add<NumericStepper>(NUMERIC_STEPPER_READONLY_STYLE,
                numericStepper =>
                {
                    numericStepper.BackgroundColor = ColorScheme.Controls.Common.BackgroundDisabled;
                });

            // A right padding of 8 separates a property label from its editor.
            Style.Add<Panel>(PROPERTY_SPEC_LABEL_CONTAINER_STYLE, panel => { panel.Padding = new Padding(0, 0, 8, 0); });

            Style.Add<Label>(PROPERTY_SPEC_LABEL_STYLE, label =>
            {
                label.TextColor = ColorScheme.Text.Default;
                label.Wrap = WrapMode.None;
                label.Height = 24;
                label.VerticalAlignment = VerticalAlignment.Center;
            });

            // A minimum height of 24 keeps a property row as tall as its 24-pixel label even when
            // the editor is smaller.
            Style.Add<StackLayout>(PROPERTY_SPEC_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.MinimumSize = new Size(0, 24);
            });

            Style.Add<StackLayout>(SELECTOR_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Spacing = 8;
            });

            // Gives selector text boxes the disabled background.
            Style.Add<TextBox>(SELECTOR_TEXT_BOX_STYLE,
                textBox => { textBox.BackgroundColor = ColorScheme.Controls.Common.BackgroundDisabled; });

            Style.Add<StackLayout>(TEXT_BOX_AND_BUTTON_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Spacing = 8;
            });
        }
    }
}
