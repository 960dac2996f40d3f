/*
 * Interactive demo for the custom state button. The dialog builds one button with a look for each
 * of its five states, then places editors below it whose change handlers write straight into the
 * button or into one state object, so every edit shows at once. The general panel edits size,
 * corner radius, text, font, image, enabled flag and focus. One panel per state edits colors and
 * border thickness. SliderAndTextControl pairs a slider with a read-only number and re-raises the
 * slider's change event.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenranix.Modeler.Controls.Demo
{
    /// <summary>
    /// Dialog that holds the demo button and its editors in a vertical stack inside a padded panel.
    /// </summary>
    public class CustomStateButtonDemoDialog : DialogBase
    {
        public CustomStateButtonDemoDialog()
        {

            Title = "Custom State button demo";
            MinimumSize = new Eto.Drawing.Size(500, 300);

            var container = new Panel() { Padding = 8 };
            var mainLayout = new StackLayout() { Spacing = 4, HorizontalContentAlignment = HorizontalAlignment.Stretch };

            // Each state block has no new, so it sets properties on the state object the button
            // already exposes. All five states use border thickness 1, and focus differs from
            // default only in its highlight border color.
            var button = new CustomStateButton()
            {
                DisabledState =
                {
                    BackgroundColor = CustomStateButtonColors.Background.Disabled,
                    BorderColor = CustomStateButtonColors.Border.Disabled,
                    TextColor = Eto.Drawing.SystemColors.DisabledText,
                    BorderThickness = 1
                },
                PressedState =
                {
                    BackgroundColor = CustomStateButtonColors.Background.Pressed,
                    BorderColor = CustomStateButtonColors.Border.Pressed,
                    TextColor = Eto.Drawing.SystemColors.ControlText,
                    BorderThickness = 1
                },
                HoverState =
                {
                    BackgroundColor = CustomStateButtonColors.Background.Hover,
                    BorderColor = CustomStateButtonColors.Border.Hover,
                    TextColor = Eto.Drawing.SystemColors.ControlText,
                    BorderThickness = 1
                },
                FocusState =
                {
                    BackgroundColor = CustomStateButtonColors.Background.Default,
                    BorderColor = Eto.Drawing.SystemColors.Highlight,
                    TextColor = Eto.Drawing.SystemColors.ControlText,
                    BorderThickness = 1
                },
                DefaultState =
                {
                    BackgroundColor = CustomStateButtonColors.Background.Default,
                    BorderColor = CustomStateButtonColors.Border.Default,
                    TextColor = Eto.Drawing.SystemColors.ControlText,
                    BorderThickness = 1
                },
                Size = new Eto.Drawing.Size(200, 50),
                Text = "My test button"
            };

            // The editors get this same button and its state objects, so they change the live
            // button; the order of the Items.Add calls below is the top-to-bottom order on screen.
            var generalSettings = new CustomButtonGeneralSettingsControl(button);

            container.Content = mainLayout;
            // Expand false with centre alignment keeps the button at its 200 by 50 size instead of
            // stretching it to the dialog width.
            mainLayout.Items.Add(new StackLayoutItem(button) { Expand = false, HorizontalAlignment = HorizontalAlignment.Center });
            mainLayout.Items.Add(generalSettings);
            mainLayout.Items.Add(new CustomButtonSettingsControl(button.DefaultState, "Default state"));
            // Focus and hover editors share one horizontal row, each expanding to take half the
            // width; the next row does the same for pressed and disabled.
            mainLayout.Items.Add(new StackLayoutItem(new StackLayout(
                new StackLayoutItem(new CustomButtonSettingsControl(button.FocusState, "Focused state"), false) { HorizontalAlignment = HorizontalAlignment.Stretch , Expand = true},
                new StackLayoutItem(new CustomButtonSettingsControl(button.HoverState, "Hover state"), false) { Expand = true, HorizontalAlignment = HorizontalAlignment.Stretch })
            { Spacing = 4, Orientation = Orientation.Horizontal }, false) { HorizontalAlignment = HorizontalAlignment.Stretch });
            mainLayout.Items.Add(new StackLayoutItem(new StackLayout(
                new StackLayoutItem(new CustomButtonSettingsControl(button.PressedState, "Pressed state"), false) { Expand = true, HorizontalAlignment = HorizontalAlignment.Stretch },
                new StackLayoutItem(new CustomButtonSettingsControl(button.DisabledState, "Disabled state"), false) { Expand = true, HorizontalAlignment = HorizontalAlignment.Stretch })
            { Spacing = 4, Orientation = Orientation.Horizontal }, false) { HorizontalAlignment = HorizontalAlignment.Stretch });

            Content = container;
        }

        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;
    }

    /// <summary>
    /// Editors for settings that belong to the whole button rather than to one state. Each control
    /// starts from the button's current value and pushes each change back through its handler.
    /// Because handlers are attached after the initial values are set, seeding does not write back
    /// to the button.
    /// </summary>
    internal class CustomButtonGeneralSettingsControl : Panel
    {
        public CustomButtonGeneralSettingsControl(CustomStateButton targetButton)
        {
            var mainPanel = new StackLayout();

            var visualSettingsLayout = new StackLayout() { Orientation = Orientation.Horizontal, Spacing = 4, HorizontalContentAlignment = HorizontalAlignment.Stretch };
            var textSettings = new TableLayout() { Spacing = new Eto.Drawing.Size(4, 4) };
            var imageSettings = new TableLayout() { Spacing = new Eto.Drawing.Size(4, 4) };
            var textSettingsGroupbox = new GroupBox() { Text = "Text", Content = textSettings };
            var imageSettingsGroupbox = new GroupBox() { Text = "Image", Content = imageSettings };
            visualSettingsLayout.Items.Add(new StackLayoutItem(textSettingsGroupbox, true));
            visualSettingsLayout.Items.Add(new StackLayoutItem(imageSettingsGroupbox, true));

            var generalSettingsLayout = new TableLayout() { Spacing = new Eto.Drawing.Size(4, 4) };

            var enabledCheckBox = new Eto.Forms.CheckBox
            {
                Checked = targetButton.Enabled,
            };

            // GetValueOrDefault turns a null Checked into false, so an indeterminate checkbox
            // disables the button.
            enabledCheckBox.CheckedChanged += (object sender, EventArgs args) =>
            {
                targetButton.Enabled = enabledCheckBox.Checked.GetValueOrDefault();
            };

            // Every slider starts its range at 0, as SliderAndTextControl sets; height goes up to
            // 100 and width up to 300.
            var heightSlider = new SliderAndTextControl(100, targetButton.Height);
            heightSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.Height = heightSlider.Value;
            };

            var widthSlider = new SliderAndTextControl(300, targetButton.Width);
            widthSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.Width = widthSlider.Value;
            };

            // Text offset, with a maximum of 150, is set on the button itself, while image offset
            // further down is set on each state.
            var textOffsetSlider = new SliderAndTextControl(150, targetButton.TextOffset);
            textOffsetSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.TextOffset = textOffsetSlider.Value;
            };

            // Only the top-left radius seeds the slider, truncated to int, so a button with
            // unequal corners starts at its top-left value. On change the int is cast to
            // CornerRadiusF; for example, slider value 12 becomes (CornerRadiusF)12.
            var cornerRadiusSlider = new SliderAndTextControl(150, (int)targetButton.CornerRadius.TopLeft);
            cornerRadiusSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.CornerRadius = (CornerRadiusF)cornerRadiusSlider.Value;
            };

            var buttonTextBox = new TextBox
            {
                Text = targetButton.Text
            };

            buttonTextBox.TextChanged += (object sender, EventArgs args) =>
            {
                targetButton.Text = buttonTextBox.Text;
            };

            // EnumDropDown lists the values of the enum, and the current alignment is preselected.
            var textAlignmentCombobox = new EnumDropDown<Eto.Drawing.FormattedTextAlignment>
            {
                SelectedValue = targetButton.TextAlignment
            };

            textAlignmentCombobox.SelectedValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.TextAlignment = textAlignmentCombobox.SelectedValue;
            };

            var fontPicker = new FontPicker(targetButton.Font);
            fontPicker.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.Font = fontPicker.Value;
            };

            // Only .png files are offered. A chosen path is loaded once into an Icon, and that
            // same Icon object is given to every state, so the image stays the same across hover,
            // press, focus and disabled.
            var filePicker = new FilePicker();
            filePicker.Filters.Add(new FileFilter("PNG", ".png"));
            filePicker.FilePathChanged += (object sender, EventArgs args) =>
            {
                var icon = new Eto.Drawing.Icon(filePicker.FilePath);
                targetButton.ForAllStates(s => { s.Image = icon; });
            };

            // Image alignment and offset are read from the default state only but written to every
            // state through ForAllStates. This keeps all states in step after any edit.
            var imageAlignmentCombobox = new EnumDropDown<ButtonImagePosition>
            {
                SelectedValue = targetButton.DefaultState.ImagePosition
            };

            imageAlignmentCombobox.SelectedValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.ForAllStates(s => { s.ImagePosition = imageAlignmentCombobox.SelectedValue; });
            };

            var imageOffsetSlider = new SliderAndTextControl(150, targetButton.DefaultState.ImageOffset);
            imageOffsetSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                targetButton.ForAllStates(s => { s.ImageOffset = imageOffsetSlider.Value; });
            };

            // The general rows sit above the text and image group boxes, and both expand to fill
            // the width.
            mainPanel.Items.Add(new StackLayoutItem(generalSettingsLayout, HorizontalAlignment.Stretch, true));
            mainPanel.Items.Add(new StackLayoutItem(visualSettingsLayout, HorizontalAlignment.Stretch, true));

            var box = new GroupBox() { Text = "General", Content = mainPanel };

            // Each row pairs a non-scaling label cell with a scaling editor cell, so the editors
            // take the spare width.
            generalSettingsLayout.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Height:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(heightSlider, true)));
            generalSettingsLayout.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Width:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(widthSlider, true)));
            generalSettingsLayout.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Corner radius:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(cornerRadiusSlider, true)));

            textSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Text:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(buttonTextBox, true)));
            textSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Font:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(fontPicker, true)));
            textSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Alignment:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(textAlignmentCombobox, true)));
            textSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Offset:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(textOffsetSlider, true)));

            imageSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Image:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(filePicker, true)));
            imageSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Alignment:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(imageAlignmentCombobox, true)));
            imageSettings.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Offset:",
                VerticalAlignment = VerticalAlignment.Center
            }, false), new TableCell(imageOffsetSlider, true)));

            // These rows follow the slider rows, so Enabled and Focus appear below Corner radius.
            // The checkbox cell does not scale, so it keeps its natural size.
            generalSettingsLayout.Rows.Add(new TableRow(new TableCell(new Label
            {
                Text = "Enabled:",
            }, false), new TableCell(enabledCheckBox, false)));

            // Moves keyboard focus to the demo button so its focused state can be seen.
            generalSettingsLayout.Rows.Add(new TableRow(new TableCell(new Button(
                (sender, args) =>
                {
                    targetButton.Focus();
                })
            { Text = "Focus" }, false)));


            Content = box;
        }
    }


    /// <summary>
    /// Editor for one state object of the button. Its four controls write directly to that state,
    /// so the button's look for that state changes as you edit.
    /// </summary>
    internal class CustomButtonSettingsControl : Panel
    {
        /// <summary>
        /// groupName becomes the title of the surrounding group box.
        /// </summary>
        public CustomButtonSettingsControl(ICustomButtonStateViewModel state, string groupName)
        {
            var backgroundColorPicker = new ColorPicker
            {
                Value = state.BackgroundColor,
            };

            backgroundColorPicker.ValueChanged += (object sender, EventArgs args) =>
            {
                state.BackgroundColor = backgroundColorPicker.Value;
            };

            var borderColorPicker = new ColorPicker
            {
                Value = state.BorderColor,
            };

            borderColorPicker.ValueChanged += (object sender, EventArgs args) =>
            {
                state.BorderColor = borderColorPicker.Value;
            };

            var textColorPicker = new ColorPicker
            {
                Value = state.TextColor,
            };

            textColorPicker.ValueChanged += (object sender, EventArgs args) =>
            {
                state.TextColor = textColorPicker.Value;
            };

            // Border thickness is truncated to int for the 0 to 25 slider and set back as an int,
            // so after the slider moves the thickness is a whole number.
            var borderThicknessSlider = new SliderAndTextControl(25, (int)state.BorderThickness);
            borderThicknessSlider.ValueChanged += (object sender, EventArgs args) =>
            {
                state.BorderThickness = borderThicknessSlider.Value;
            };

            // Labels passed straight to TableRow become cells that do not scale; only the editor
            // cells are marked to scale and take the extra width.
            var box = new GroupBox() { Text = groupName, Content = new TableLayout(
                new TableRow(new Label { Text = "Background color:", VerticalAlignment = VerticalAlignment.Center }, new TableCell(backgroundColorPicker, true)),
                new TableRow(new Label { Text = "Border color:", VerticalAlignment = VerticalAlignment.Center }, new TableCell(borderColorPicker, true)),
                new TableRow(new Label { Text = "Text color:", VerticalAlignment = VerticalAlignment.Center }, new TableCell(textColorPicker, true)),
                new TableRow(new Label { Text = "Border thickness:", VerticalAlignment = VerticalAlignment.Center }, new TableCell(borderThicknessSlider, true))
                ) { Spacing = new Eto.Drawing.Size(4, 4) } };
            Content = box;
        }
    }

    /// <summary>
    /// Slider with a read-only number beside it that shows the current value. The range always
    /// starts at 0, steps by 1 and snaps to ticks.
    /// </summary>
    internal class SliderAndTextControl : Panel
    {
        /// <summary>
        /// The slider holds the value; the text box only displays it.
        /// </summary>
        private readonly Slider slider;
        private readonly TextBox textBox;

        /// <summary>
        /// Raised after the text box is updated, passing on the slider's sender and args.
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;

        /// <summary>
        /// Reads and writes go to the slider. The text box only follows when the slider raises its
        /// own change event.
        /// </summary>
        public int Value
        {
            get => slider.Value;
            set
            {
                slider.Value = value;
            }
        }

        public SliderAndTextControl(int maxValue, int initialValue = 0)
        {
            var mainLayout = new StackLayout() { Orientation = Orientation.Horizontal };

            // Disabled and read-only so the number cannot be typed; it shows initialValue before
            // the slider's handler exists.
            textBox = new TextBox()
            {
                ReadOnly = true,
                Enabled = false,
                Width = 30,
                Text = initialValue.ToString()
            };

            slider = new Slider
            {
                MinValue = 0,
                MaxValue = maxValue,
                TickFrequency = 1,
                SnapToTick = true,
                Value = initialValue
            };

            // Attached after Value is set in the initializer, so the starting value raises no
            // ValueChanged.
            slider.ValueChanged += OnValueChanged;

            mainLayout.Items.Add(new StackLayoutItem(slider, true));
            mainLayout.Items.Add(textBox);
            this.Content = mainLayout;
        }

        /// <summary>
        /// Updates the text first, so listeners of ValueChanged see a matching number.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs args)
        {
            textBox.Text = slider.Value.ToString();
            ValueChanged?.Invoke(sender, args);
        }
    }
}
