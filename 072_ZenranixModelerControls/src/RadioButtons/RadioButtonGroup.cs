/*
 * Renders a RadioButtonGroupViewModel as a horizontal strip and rebuilds the whole strip whenever
 * the model's Items collection changes. Each rebuild turns every item into a control: a
 * CheckButton for legacy groups, a hover-aware RadioButton for other kinds, and a Separator for
 * anything that is not a button. Between non-legacy buttons it inserts 1-pixel delimiter panels.
 * Hover and checked events restyle those delimiters in place without a rebuild. The group owns
 * both the view model and the controls, and disposes them along with itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.Controls;
using Zenranix.Modeler.Utility;
using Label = Eto.Forms.Label;

namespace Zenranix.Modeler.Controls.RadioButtons
{
    public class RadioButtonGroup : Panel
    {
        /// <summary>
        /// Holds the buttons, possibly wrapped with descriptions, with delimiter panels between
        /// them; the delimiter logic relies on this alternating order.
        /// </summary>
        private readonly StackLayout buttonGroup;

        protected RadioButtonGroupViewModel RadioButtonGroupViewModel { get; }

        public RadioButtonGroup(RadioButtonGroupViewModel radioButtonGroupViewModel)
        {
            RadioButtonGroupViewModel = radioButtonGroupViewModel;

            buttonGroup = new StackLayout
            {
                Orientation = Orientation.Horizontal
            };

            Content = buttonGroup;

            radioButtonGroupViewModel.Items.CollectionChanged += OnItemsChanged;

            UpdateButtons();
        }

        /// <summary>
        /// Subclasses can return false to stop descriptions being shown even when items have them.
        /// </summary>
        protected virtual bool CanShowDescription => true;

        protected virtual Control PrepareControlToAdd(Control source)
        {
            return source;
        }

        /// <summary>
        /// Undoes the description wrapper: a StackLayout yields its first item, which is the
        /// button. Delimiter panels and every other control pass through unchanged.
        /// </summary>
        protected virtual Control RetrieveUnderlyingControl(Control source)
        {
            return source is StackLayout {Items: {} items} ? items[0].Control : source;
        }

        /// <summary>
        /// When any item in the group has a description, every button is wrapped in a vertical
        /// stack so that all of them line up; a button with an empty description gets a null second
        /// item.
        /// </summary>
        private Control PrepareControlToAdd(Control source, RadioButtonViewModel viewModel, bool showDescription)
        {
            if (!showDescription)
                return PrepareControlToAdd(source);

            var layout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(PrepareControlToAdd(source), HorizontalAlignment.Stretch, false),
                    new StackLayoutItem(viewModel is not { Description.IsEmpty: false } ? null : new Label { Style = RadioButtonStyling.RADIO_BUTTON_DESCRIPTION_STYLE, Text = (string)viewModel.Description }, HorizontalAlignment.Left, false),
                }
            };

            return layout;
        }

        /// <summary>
        /// Old controls are captured before the layout is cleared and are disposed only after the
        /// new ones are in place, so the strip never displays disposed controls.
        /// </summary>
        private void UpdateButtons()
        {
            var oldControls = buttonGroup.Controls.Select(RetrieveUnderlyingControl).ToList();
            var buttons = CreateNewButtons(RadioButtonGroupViewModel.Items);
            UpdateLayout(buttons, RadioButtonGroupViewModel.Items);
            DisposeControls(oldControls);
        }

        private void UpdateLayout(List<Control> buttons, ObservableCollection<IRadioButtonGroupItem> buttonViewModels)
        {
            // One non-empty description is enough to switch wrapping on for the whole group.
            var showDescription = CanShowDescription && buttonViewModels.Any(b => b is RadioButtonViewModel { Description.IsEmpty: false });

            buttonGroup.SuspendLayout();
            buttonGroup.Items.Clear();

            for (var i = 0; i < buttons.Count; i++)
            {
                // buttons[i] matches buttonViewModels[i] because CreateNewButtons emits exactly
                // one control per item, in order. Non-legacy buttons expand to share the width.
                buttonGroup.Items.Add(new StackLayoutItem(PrepareControlToAdd(buttons[i], buttonViewModels[i] as RadioButtonViewModel, showDescription), RadioButtonGroupViewModel.ButtonKind != RadioButtonKind.Legacy));

                // Adds a delimiter after every non-legacy button except the last one; with three
                // buttons this gives button, delimiter, button, delimiter, button.
                if (RadioButtonGroupViewModel.ButtonKind != RadioButtonKind.Legacy && i < buttons.Count - 1)
                {
                    var style = RadioButtonStyling.RADIO_BUTTON_DELIMITER_STYLE;
                    // AddSeparator adds separators only to legacy groups, so in a group built
                    // through the view model's methods these casts find buttons.
                    var button = (RadioButtonViewModel)buttonViewModels[i];
                    var nextButton = (RadioButtonViewModel)buttonViewModels[i + 1];

                    // Apply a different style for buttons that border the checked button
                    if ((button.Enabled && button.Checked) || (nextButton.Enabled && nextButton.Checked))
                        style = RadioButtonStyling.RADIO_BUTTON_DELIMITER_CHECKED_STYLE;

                    buttonGroup.Items.Add(new StackLayoutItem(new Panel { Style = style }, false));
                }
            }

            buttonGroup.ResumeLayout();
        }

        /// <summary>
        /// Builds controls for the Items collection and preserves its order; event hooks are
        /// attached only to non-legacy RadioButtons and are removed again in DisposeControls.
        /// </summary>
        private List<Control> CreateNewButtons(ObservableCollection<IRadioButtonGroupItem> itemViewModels)
        {
            var result = new List<Control>();

            foreach (var itemViewModel in itemViewModels)
            {
                switch (itemViewModel)
                {
                    case RadioButtonViewModel viewModel:
                        if (RadioButtonGroupViewModel.ButtonKind == RadioButtonKind.Legacy)
                        {
                            result.Add(new CheckButton(viewModel));
                        }
                        else
                        {
                            var button = new RadioButton(viewModel);
                            button.MouseEnter += OnButtonMouseEnter;
                            button.MouseLeave += OnButtonMouseLeave;
                            button.CheckedChanged += OnButtonCheckedChanged;
                            result.Add(button);
                        }

                        break;
                    default:
                        result.Add(new Separator());
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// A checked button keeps the checked style on the delimiters beside it, so hovering over
        /// it changes nothing.
        /// </summary>
        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            if (((RadioButtonViewModel)button.DataContext).Checked)
                return;

            UpdateButtonsDelimiterStyle(button, RadioButtonStyling.RADIO_BUTTON_DELIMITER_HOVERED_STYLE);
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            if (((RadioButtonViewModel)button.DataContext).Checked)
                return;

            UpdateButtonsDelimiterStyle(button, RadioButtonStyling.RADIO_BUTTON_DELIMITER_STYLE);
        }

        /// <summary>
        /// Delimiters next to a newly checked button take the checked style, and delimiters next to
        /// an unchecked one revert to the plain style.
        /// </summary>
        private void OnButtonCheckedChanged(object sender, EventArgs empty)
        {
            var button = (RadioButton)sender;
            var viewModel = (RadioButtonViewModel)button.DataContext;
            UpdateButtonsDelimiterStyle(button, viewModel.Checked ? RadioButtonStyling.RADIO_BUTTON_DELIMITER_CHECKED_STYLE : RadioButtonStyling.RADIO_BUTTON_DELIMITER_STYLE);
        }

        /// <summary>
        /// Any change to the collection, including each AddButton call, triggers a full rebuild.
        /// </summary>
        private void OnItemsChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Locates the delimiters around a button and restyles them. A delimiter keeps its style
        /// whenever the button on its far side is checked. Example: with buttons A, B and C, the
        /// controls are A, d1, B, d2, C; hovering over B (index 2, buttonIndex 1) restyles d1
        /// unless A is checked and d2 unless C is checked.
        /// </summary>
        private void UpdateButtonsDelimiterStyle(RadioButton button, string style)
        {
            var controls = buttonGroup.Controls.Select(RetrieveUnderlyingControl).ToArray();
            // index counts every control, delimiters included, while buttonIndex counts buttons
            // only and is used to look up the matching view models in Buttons.
            var index = controls.IndexOf(button);
            var buttonIndex = controls.OfType<RadioButton>().ToArray().IndexOf(button);
            var buttons = RadioButtonGroupViewModel.Buttons.ToArray();

            if (index > 0)
            {
                var left = controls[index - 1];

                if (!buttons[buttonIndex - 1].Checked)
                    left.Style = style;
            }

            if (index < controls.Length - 1)
            {
                var right = controls[index + 1];

                if (!buttons[buttonIndex + 1].Checked)
                    right.Style = style;
            }
        }

        /// <summary>
        /// The group disposes the view model it was handed, so callers must not reuse that model
        /// after the group is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RadioButtonGroupViewModel.Items.CollectionChanged -= OnItemsChanged;
                RadioButtonGroupViewModel.Dispose();

                var controls = buttonGroup.Controls.Select(RetrieveUnderlyingControl).ToList();
                // The controls are removed from the layout before they are disposed.
                buttonGroup.Items.Clear();
                DisposeControls(controls);
                buttonGroup.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Unhooks the handlers attached in CreateNewButtons before it disposes each control.
        /// </summary>
        private void DisposeControls(IEnumerable<Control> controls)
        {
            foreach (var control in controls)
            {
                if (control is RadioButton button)
                {
                    button.MouseEnter -= OnButtonMouseEnter;
                    button.MouseLeave -= OnButtonMouseLeave;
                    button.CheckedChanged -= OnButtonCheckedChanged;
                }

                control.Dispose();
            }
        }
    }

    /// <summary>
    /// Marker item that AddSeparator places in Items; CreateNewButtons draws it as a Separator.
    /// </summary>
    internal class RadioButtonGroupSeparatorItem : IRadioButtonGroupItem
    {
    }
}
