/*
 * Edits a choice property with one radio button per allowed value, on either an Eto StackLayout or
 * a Windows Forms FlowLayoutPanel. Each backend keeps a dictionary from a value-and-caption Choice
 * to its button. On each update the buttons are reconciled with AllowedValues: stale choices are
 * removed, new ones are inserted at their position, and tab order is fixed. The checked state is
 * then synced to the property value with the change handlers kept out of the way, so the sync does
 * not write back. A button that becomes checked writes its value to the property and raises the
 * change event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Control = Eto.Forms.Control;
using FlowDirection = System.Windows.Forms.FlowDirection;
using Orientation = Eto.Forms.Orientation;
using Panel = Eto.Forms.Panel;
using RadioButton = Eto.Forms.RadioButton;

namespace Zenranix.Modeler.UIFramework
{
    public sealed class RadioButtonsEditController<T> : ChoiceEditController<T>
    {
        /// <summary>
        /// Dictionary key for a button: two choices are equal only when both value and caption
        /// match, so a changed caption for the same value counts as a new choice and gets a new
        /// button.
        /// </summary>
        class Choice
        {
            public Choice(T value, string caption)
            {
                Value = value;
                Caption = caption;
            }
            public T Value { get; }
            public string Caption { get; }

            private bool Equals(Choice other)
            {
                if (other == null) return false;
                if (ReferenceEquals(this, other)) return true;
                return Equals(other.Value, Value) && Equals(other.Caption, Caption);
            }

            public override bool Equals(object obj)
            {
                if (obj == null) return false;
                if (ReferenceEquals(this, obj)) return true;
                // Exact type match, so an instance of any other type never compares equal.
                if (obj.GetType() != typeof(Choice)) return false;
                return Equals((Choice)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Mixes the two hashes with multiplier 397, and a null value or caption
                    // contributes 0. Inside unchecked the multiplication wraps on overflow even in
                    // a checked build.
                    return ((Value != null ? Value.GetHashCode() : 0) * 397) ^ (Caption?.GetHashCode() ?? 0);
                }
            }
        }

        /// <summary>
        /// Created by CreateEtoEditControl; UpdateItems dereferences it, so the control must be
        /// created before any update.
        /// </summary>
        internal StackLayout stackLayout;
        private readonly bool renderVertically;
        private readonly int extraVerticalSpace;
        /// <summary>
        /// Base row height for the legacy panel; in vertical layout it is added to
        /// extraVerticalSpace and DPI-scaled per button.
        /// </summary>
        private const int ROW_HEIGHT = 20;

        /// <summary>
        /// Windows Forms panel holding the legacy radio buttons.
        /// </summary>
        private FlowLayoutPanel legacyPanel;

        /// <summary>
        /// Eto based radio buttons, keyed by the choice they represent.
        /// </summary>
        private readonly Dictionary<Choice, RadioButton> radioButtons = new Dictionary<Choice, RadioButton>();

        /// <summary>
        /// The values whose radio buttons are disabled.
        /// </summary>
        private readonly IList<T> disabledValues = new List<T>();

        /// <summary>
        /// Windows Forms radio buttons, keyed by the choice they represent.
        /// </summary>
        private readonly Dictionary<Choice, System.Windows.Forms.RadioButton> legacyRadioButtons = new Dictionary<Choice, System.Windows.Forms.RadioButton>();

        /// <summary>
        /// This widget wraps around a number of radio buttons to present the user with a choice
        /// among a small number of options.
        /// </summary>
        /// <param name="showLabel">Whether or not the label of this choice widget is displayed.</param>
        /// <param name="renderVertically">
        /// Whether the individual choices (radio buttons) are laid out top to bottom instead of left to right.
        /// </param>
        /// <param name="disabledValues">Values whose radio buttons are disabled.</param>
        /// <param name="extraVerticalSpace">Extra space added below each radio button.</param>
        public RadioButtonsEditController(
            bool showLabel,
            bool renderVertically,
            IEnumerable<T> disabledValues,
            int extraVerticalSpace = 0)
            : base(showLabel)
        {
            this.renderVertically = renderVertically;
            this.extraVerticalSpace = extraVerticalSpace;
            // A null argument simply means that no value is disabled.
            if (disabledValues != null)
            {
                ListUtil.AddRange(this.disabledValues, disabledValues);
            }
        }

        /// <summary>
        /// Creates the Eto based edit control.
        /// </summary>
        /// <returns>Never returns null.</returns>
        protected override Control CreateEtoEditControl()
        {
            stackLayout = new StackLayout
            {
                Orientation = renderVertically ? Orientation.Vertical : Orientation.Horizontal
            };

            return stackLayout;
        }

        protected override void UpdateEtoEditControl()
        {
            // Reconcile the buttons first, so the check loop below runs over the current set of
            // choices.
            UpdateItems();

            var selectedValue = Property.GetValue();
            foreach (var kvp in radioButtons)
            {
                var radioButton = kvp.Value;
                var shouldCheck = Equals(kvp.Key.Value, selectedValue);
                if (radioButton.Checked != shouldCheck)
                {
                    // The handler is detached while Checked is set programmatically, so this sync
                    // does not call Property.SetValue or raise a change event.
                    radioButton.CheckedChanged -= OnRadioButtonCheckedChanged;
                    radioButton.Checked = shouldCheck;
                    radioButton.CheckedChanged += OnRadioButtonCheckedChanged;
                }
            }

            // Enabled is touched only when it differs from IsEditable.
            if (stackLayout.Enabled != Property.IsEditable)
            {
                stackLayout.Enabled = Property.IsEditable;

                // On macOS each button's Enabled is also set directly, skipping the buttons for
                // disabled values so they stay disabled when the property becomes editable.
                if (Eto.EtoEnvironment.Platform.IsMac)
                {
                    var etoRadioButtons =
                        radioButtons
                            .Where(pair => !disabledValues.Contains(pair.Key.Value))
                            .Select(pair => pair.Value);

                    foreach (var etoRadioButton in etoRadioButtons)
                    {
                        etoRadioButton.Enabled = Property.IsEditable;
                    }
                }
            }
        }

        internal void UpdateItems()
        {
            // The caption is part of each Choice, so a changed caption makes the old button stale
            // and creates a new one.
            var choices = AllowedValues.Select(value => new Choice(value, GetCaption(value))).ToList();
            this.stackLayout.SuspendLayout();

            // Except relies on Choice equality; ToArray materializes the result before
            // RemoveRadioButton mutates the dictionary that is being enumerated.
            var indexesToRemove = radioButtons.Keys.Except(choices).ToArray();
            foreach (var indexToRemove in indexesToRemove)
            {
                RemoveRadioButton(indexToRemove);
            }

            // Example: buttons A and B exist and the allowed values become B, C. A is removed, B
            // is found and kept, C is inserted at index 1, and the tab indexes become B=0 and C=1.
            for (int i = 0; i < choices.Count; i++)
            {
                var choice = choices[i];
                var radioButton = InsertRadioButton(i, choice);
                if (radioButton.TabIndex != i)
                {
                    radioButton.TabIndex = i;
                }
            }

            this.stackLayout.ResumeLayout();
        }

        /// <summary>
        /// Creates a radio button for the choice, unless one already exists.
        /// </summary>
        /// <param name="index">Location of the radio button to insert</param>
        /// <param name="choice">The choice the radio button represents</param>
        /// <returns>The existing or newly created radio button.</returns>
        private RadioButton InsertRadioButton(int index, Choice choice)
        {
            // An existing button is returned as it is, without moving it to the index.
            if (radioButtons.TryGetValue(choice, out RadioButton existingRadioButton))
            {
                return existingRadioButton;
            }

            var newRadioButton = new RadioButton
            {
                Style = "RadioButtonStyle",
                Text = choice.Caption,
                Tag = choice,
                Enabled = !disabledValues.Contains(choice.Value)
            };

            existingRadioButton = newRadioButton;

            existingRadioButton.CheckedChanged += OnRadioButtonCheckedChanged;
            radioButtons.Add(choice, existingRadioButton);

            // The new button is placed at the choice's position among the layout items.
            stackLayout.Items.Insert(index, existingRadioButton);

            if (extraVerticalSpace > 0)
            {
                // The spacer panel is appended at the end of the item list rather than directly
                // after the inserted button.
                stackLayout.Items.Add(new Panel { Height = extraVerticalSpace });
            }

            return existingRadioButton;
        }

        /// <summary>
        /// Removes the radio button of the given choice, if there is one.
        /// </summary>
        /// <param name="choice">The choice whose radio button is removed.</param>
        private void RemoveRadioButton(Choice choice)
        {
            if (!radioButtons.TryGetValue(choice, out var radioButton))
            {
                return;
            }

            radioButtons.Remove(choice);
            radioButton.CheckedChanged -= OnRadioButtonCheckedChanged;

            // First throws if no layout item holds this button, so the dictionary and the layout
            // items must stay in step.
            stackLayout.Items.Remove(stackLayout.Items.First(sli => radioButton.Equals(sli.Control)));
        }

        void OnRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var radioButton = ((RadioButton)sender);
            // Unchecking the previously selected button also fires this event; only the newly
            // checked button writes the value.
            if (!radioButton.Checked) return;
            Property.SetValue(((Choice)radioButton.Tag).Value);
            RaisePropertyValueChanged();
        }

        #region Equality & State

        private bool Equals(RadioButtonsEditController<T> other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            if (!base.Equals(other)) return false;

            if (!other.renderVertically.Equals(renderVertically)) return false;
            if (!EnumerableUtil.UnorderedEquals(other.disabledValues, disabledValues)) return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as RadioButtonsEditController<T>);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash covers only the base hash and the layout direction. That is consistent
                // with Equals, because equal controllers still produce equal hashes.
                int hashCode = base.GetHashCode() * 397;
                hashCode = hashCode ^ renderVertically.GetHashCode();
                return hashCode;
            }
        }

        #endregion
        #region Legacy

        /// <summary>
        /// Creates the Windows Forms edit control. All legacy logic pivots around <see cref="legacyPanel" />
        /// </summary>
        /// <returns>Never returns null.</returns>
        protected override System.Windows.Forms.Control CreateEditControl()
        {
            legacyPanel = new FlowLayoutPanel
            {
                Height = ROW_HEIGHT,
                FlowDirection = renderVertically ? FlowDirection.TopDown : FlowDirection.LeftToRight
            };

            return legacyPanel;
        }

        protected override void UpdateEditControl()
        {
            UpdateLegacyItems();
            // All handlers are detached while Checked is synced, so the sync does not write back
            // to the property; they are reattached afterwards.
            DisableLegacyRadioButtonEvents();

            var value = Property.GetValue();
            foreach (var kvp in legacyRadioButtons)
            {
                var shouldCheck = Equals(kvp.Key.Value, value);
                if (kvp.Value.Checked != shouldCheck)
                {
                    kvp.Value.Checked = shouldCheck;
                }
            }

            EnableLegacyRadioButtonEvents();

            if (legacyPanel.Enabled != Property.IsEditable)
            {
                legacyPanel.Enabled = Property.IsEditable;
            }

            // Size the panel so that there is no unwanted space between the flow panel and other controls.
            int fixedHeight = Theming.DpiUtil.DpiAware(ROW_HEIGHT + extraVerticalSpace);
            // Preferred size within the current width and a very tall bound gives the height of
            // the wrapped rows in a horizontal flow.
            int preferredHeight = this.legacyPanel.GetPreferredSize(new Size(this.legacyPanel.Width, 10000)).Height;
            // A vertical layout uses one fixed row per button. For example, if the scaled row
            // height is 24, three buttons give a height of 72.
            int optimalHeight = renderVertically ? legacyRadioButtons.Count * fixedHeight : preferredHeight;
            if (legacyPanel.Height != optimalHeight)
            {
                legacyPanel.Height = optimalHeight;
            }
        }

        private void UpdateLegacyItems()
        {
            var choices = AllowedValues.Select(allowedValue => new Choice(allowedValue, GetCaption(allowedValue))).ToList();

            // The list is built before removing, because RemoveLegacyRadioButton changes the
            // dictionary.
            var indexesToRemove = legacyRadioButtons.Keys.Where(k => !choices.Contains(k)).ToList();
            foreach (var indexToRemove in indexesToRemove)
            {
                RemoveLegacyRadioButton(indexToRemove);
            }

            for (int i = 0; i < choices.Count; i++)
            {
                var choice = choices[i];
                if (!legacyRadioButtons.ContainsKey(choice))
                {
                    InsertLegacyRadioButton(i, choice);
                }

                if (legacyRadioButtons[choice].TabIndex != i)
                {
                    legacyRadioButtons[choice].TabIndex = i;
                }
            }
        }


        private void DisableLegacyRadioButtonEvents()
        {
            foreach (var radioButton in legacyRadioButtons.Values)
            {
                radioButton.CheckedChanged -= OnLegacyRadioButtonCheckedChanged;
            }
        }

        private void EnableLegacyRadioButtonEvents()
        {
            foreach (var radioButton in legacyRadioButtons.Values)
            {
                radioButton.CheckedChanged += OnLegacyRadioButtonCheckedChanged;
            }
        }

        private void InsertLegacyRadioButton(int index, Choice choice)
        {
            // The bottom margin adds extraVerticalSpace below each button.
            var radioButton = new System.Windows.Forms.RadioButton
            {
                Tag = choice,
                AutoSize = true,
                Margin = new Padding(0, 1, 6, 1 + extraVerticalSpace),
                Text = choice.Caption,
                Enabled = !disabledValues.Contains(choice.Value),
            };
            radioButton.CheckedChanged += OnLegacyRadioButtonCheckedChanged;

            this.legacyRadioButtons.Add(choice, radioButton);
            this.legacyPanel.Controls.Add(radioButton);
            // Controls.Add appends the button, and SetChildIndex moves it to the choice's position
            // in the flow order.
            this.legacyPanel.Controls.SetChildIndex(radioButton, index);
        }

        private void RemoveLegacyRadioButton(Choice choice)
        {
            // The indexer throws KeyNotFoundException for an unknown choice; UpdateLegacyItems
            // only passes keys it read from this dictionary.
            System.Windows.Forms.RadioButton radioButton = this.legacyRadioButtons[choice];
            radioButton.CheckedChanged -= OnLegacyRadioButtonCheckedChanged;
            this.legacyRadioButtons.Remove(choice);
            this.legacyPanel.Controls.Remove(radioButton);
        }

        private void OnLegacyRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var radioButton = (System.Windows.Forms.RadioButton)sender;
            if (radioButton.Checked)
            {
                Property.SetValue(((Choice)radioButton.Tag).Value);
                RaisePropertyValueChanged();
            }
        }

        #endregion
    }
}
