/*
 * Edits a choice property either as a DropDown or, when typing is allowed, as an autocompleting
 * ComboBox. CreateEtoEditControl picks the control and subscribes UpdatePropertyValue to its
 * change event. UpdateEtoEditControl then syncs items, selected value, tooltip and editability
 * from the property, in that order, so that the value is looked up among the current items. Every
 * programmatic change goes through WithoutEvents so it is not echoed back into the property. User
 * changes are parsed by TryGetValue and written with SetValue before listeners are notified.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Convert = System.Convert;

namespace Zenranix.Modeler.UIFramework
{
    public class ComboBoxEditController<T> : ChoiceEditController<T>
    {
        private DropDown control;
        private DropDown DropDown => control;
        private ComboBox ComboBox => control as ComboBox;
        private bool IsComboBox => ComboBox != null;

        public ComboBoxEditController() : this(true)
        {
        }

        protected ComboBoxEditController(bool showLabel) : base(showLabel)
        {
        }

        /// <summary>
        /// Typing switches both the control that is built and the kind that is reported; a typing
        /// combo reports a plain text-box view state instead of the choice list.
        /// </summary>
        public override PropertyKind Kind => AllowTyping ? PropertyKind.ComboBoxItemTemplate : PropertyKind.DropDownItemTemplate;

        public override IPropertyViewState GetPropertyViewState()
        {
            return Kind == PropertyKind.ComboBoxItemTemplate ?
                new TextBoxPropertyViewState(null) :
                new ChoicePropertyViewState(AllowedValues.Cast<object>(), (v) => GetCaption((T) v), AllowTyping);
        }

        protected override Control CreateEtoEditControl()
        {
            if (AllowTyping)
            {
                var comboBox = new ComboBox
                {
                    AutoComplete = true
                };
                comboBox.TextChanged += UpdatePropertyValue;
                control = comboBox;
            }
            else
            {
                control = new DropDown();
                control.SelectedIndexChanged += UpdatePropertyValue;
            }

            return control;
        }

        protected override void UpdateEtoEditControl()
        {
            UpdateItems();
            UpdateControlValue();
            control.ToolTip = Property.ToolTip.IsEmpty? null: (string)Property.ToolTip;
            UpdateEditability();
        }

        private void UpdateEditability()
        {
            // A ComboBox is made read-only while a DropDown is disabled; either one is written
            // only when it differs from the property.
            if (IsComboBox)
            {
                if (ComboBox.ReadOnly != !Property.IsEditable)
                {
                    ComboBox.ReadOnly = !Property.IsEditable;
                }
            }
            else
            {
                if (DropDown.Enabled != Property.IsEditable)
                {
                    DropDown.Enabled = Property.IsEditable;
                }
            }
        }

        private void UpdateItems()
        {
            var choices = AllowedValues.Select(v => new Choice(v, GetCaption(v))).ToList();
            // SequenceEqual compares Choice objects by value and caption, so an unchanged list
            // leaves the items and the selection untouched.
            if (control.Items.Cast<ListItem>().Select(li => (Choice) li.Tag).SequenceEqual(choices))
            {
                return;
            }

            // Without suspending events, clearing and refilling could fire the change handler and
            // write an intermediate value into the property.
            WithoutEvents(() =>
            {
                control.Items.Clear();
                foreach (var choice in choices)
                {
                    control.Items.Add(new ListItem
                    {
                        Text = choice.Caption,
                        Tag = choice
                    });
                }
            });
        }

        private void UpdateControlValue()
        {
            var newValue = Property.GetValue();
            var hasOldValue = TryGetValue(out var oldValue);
            // Skips only when something is selected and the value parsed from the control equals
            // the property's value; a failed parse forces a rewrite.
            if (control.SelectedValue != null && hasOldValue && Equals(oldValue, newValue))
            {
                return;
            }

            WithoutEvents(() =>
            {
                if (IsComboBox)
                {
                    ComboBox.Text = Convert.ToString(newValue);
                }
                else
                {
                    // Picks the first item whose value equals the new one; with no match this is
                    // null.
                    DropDown.SelectedValue = DropDown.Items.Cast<ListItem>()
                        .FirstOrDefault(listItem => Equals(((Choice) listItem.Tag).Value, newValue));
                }
            });
        }

        private void UpdatePropertyValue(object sender, EventArgs e)
        {
            if (!TryGetValue(out var t))
            {
                return;
            }

            Property.SetValue(t);
            // Listeners are notified only after the property already holds the parsed value.
            RaisePropertyValueChanged();
        }

        private void WithoutEvents(Action action)
        {
            if (IsComboBox)
            {
                ComboBox.TextChanged -= UpdatePropertyValue;
                action();
                ComboBox.TextChanged += UpdatePropertyValue;
            }
            else
            {
                DropDown.SelectedIndexChanged -= UpdatePropertyValue;
                action();
                DropDown.SelectedIndexChanged += UpdatePropertyValue;
            }
        }

        private T GetValue()
        {
            if (IsComboBox)
            {
                // Parses the typed text into T; for int, "12" gives 12 while "abc" throws
                // FormatException.
                return (T) System.Convert.ChangeType(ComboBox.Text, typeof(T));
            }

            // A DropDown with nothing selected gives default(T).
            var choice = (DropDown.SelectedValue as ListItem)?.Tag as Choice;
            return choice == null ? default(T) : choice.Value;
        }

        private bool TryGetValue(out T value)
        {
            // Only FormatException is turned into false with default(T); other conversion errors
            // propagate.
            try
            {
                value = GetValue();
                return true;
            }
            catch (FormatException)
            {
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Item payload stored in ListItem.Tag, pairing a value with the caption shown for it.
        /// </summary>
        private class Choice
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
                if (other is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                return Equals(other.Value, Value) && Equals(other.Caption, Caption);
            }

            public override bool Equals(object obj)
            {
                if (obj is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                if (obj.GetType() != typeof(Choice))
                {
                    return false;
                }

                return Equals((Choice) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines both hashes, with a null part counting as 0. For example, a value
                    // hash of 2 and a caption hash of 5 give 2*397=794, and 794 XOR 5 = 799.
                    return ((Value != null ? Value.GetHashCode() : 0) * 397) ^ (Caption != null ? Caption.GetHashCode() : 0);
                }
            }
        }
    }
}
