/*
 * Edits a value chosen from a fixed set by showing one radio button per allowed value inside a
 * wrap panel. CreateInnerControl only creates the empty panel; UpdateInnerControl fills it, and
 * the button and spacer dictionaries are handed from the old spec to the new one, so buttons
 * survive rebuilds. Each update also moves the CheckedChanged handlers from the old spec to this
 * one. When a button becomes checked, its value is written through the setter and the surrounding
 * control is rebuilt.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;



namespace Zenranix.Modeler.UIFramework
{
    public class RadioButtonsSpec<T> : FluentPropertySpec<T, RadioButtonsSpec<T>>
    {

        /// <summary>
        /// Record equality covers both Value and Caption. If a caption changes, the old choice is
        /// removed and a new button is created.
        /// </summary>
        private record Choice(T Value, string Caption);

        /// <summary>
        /// Null until the first UpdateInnerControl, which either takes over the old spec's
        /// dictionary or creates a new one.
        /// </summary>
        private Dictionary<Choice, RadioButton> radioButtons;
        /// <summary>
        /// Filled only when extraVerticalSpace is positive.
        /// </summary>
        private Dictionary<Choice, Panel> spacers;
        private IUIFrameworkControlInner uiFrameworkControlInner;

        private readonly IEnumerable<T> allowedValues;
        private readonly Func<T, LocalizableString> getCaption;
        private readonly bool renderVertically;
        private readonly int extraVerticalSpace;
        /// <summary>
        /// Stays empty when the constructor receives null.
        /// </summary>
        private readonly IList<T> disabledValues = new List<T>();

        public RadioButtonsSpec(LocalizableString name, IEnumerable<T> allowedValues, Func<T, LocalizableString> getCaption, bool renderVertically, IEnumerable<T> disabledValues, int extraVerticalSpace = 0) : base(name)
        {
            this.allowedValues = allowedValues;
            this.getCaption = getCaption;
            this.renderVertically = renderVertically;
            this.extraVerticalSpace = extraVerticalSpace;
            if (disabledValues != null)
            {
                this.disabledValues.AddRange(disabledValues);
            }
        }

        protected override PropertyKind Kind => PropertyKind.ComboBox;


        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            uiFrameworkControlInner = propertiesControl;
            var orientation = renderVertically ? Orientation.Vertical : Orientation.Horizontal;

            // The panel type is chosen by operating system; both are used only through IWrapPanel.
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
                ? new WrapPanel { Orientation = orientation }
                : new NonWrappingWrapPanel { Orientation = orientation };
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl,
            FormElement oldElement)
        {
            uiFrameworkControlInner = propertiesControl;
            var wrapPanel = (IWrapPanel)innerControl;
            var oldRadioButtonsSpec = (RadioButtonsSpec<T>)oldElement;
            // Reusing the old dictionaries lets existing buttons keep their state. New
            // dictionaries are created on the first update, when there is no old spec.
            radioButtons = oldRadioButtonsSpec?.radioButtons ?? new Dictionary<Choice, RadioButton>();
            spacers = oldRadioButtonsSpec?.spacers ?? new Dictionary<Choice, Panel>();
            UpdateItems(wrapPanel);

            // Note: on Windows the last created Radiotbutton is automatically selected regardless of the check value we set.
            var value = GetValue();
            // radioButtons can be empty if there are no choices to display
            foreach (var choiceAndRadioButton in radioButtons)
            {
                var (choice, radiobutton) = (choiceAndRadioButton.Key, choiceAndRadioButton.Value);
                if (oldRadioButtonsSpec != null)
                {
                    // The buttons now belong to this spec, so the old spec's handler must go.
                    // Otherwise both specs would write the value.
                    radiobutton.CheckedChanged -= oldRadioButtonsSpec.OnRadioButtonCheckedChanged;
                }

                // Checked is set before this spec's handler is attached, so loading the current
                // value does not call SetValue. If a later button becomes checked, earlier ones
                // that are already hooked get unchecked, which the handler ignores.
                radiobutton.Checked = Equals(choice.Value, value);
                radiobutton.CheckedChanged += OnRadioButtonCheckedChanged;
            }

            // The per-button loop skips disabled values so that enabling the whole panel does not
            // re-enable them.
            if (wrapPanel.Enabled != IsEditable)
            {
                wrapPanel.Enabled = IsEditable;

                // Disabled radiobuttons still have a decent color on Windows, in Avalon they look pretty grey.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    foreach (var radioButton in radioButtons
                                 .Where(pair => !disabledValues.Contains(pair.Key.Value)).Select(pair =>pair.Value))
                    {
                        radioButton.Enabled = IsEditable;
                    }
                }
            }
        }
        /// <summary>
        /// Captions are converted back through getCaption by casting each boxed value to T.
        /// </summary>
        protected override IPropertyViewState GetPropertyViewState()
        {
            // The ChoicePropertyViewState _is_ used by the RadioButtonPropertyViewState,
            // but is not exposed as a requirement.
            var choiceViewState = new ChoicePropertyViewState(
                allowedValues.Cast<object>(),
                v => getCaption((T)v),
                AllowTyping: false);

            return new RadioButtonPropertyViewState(
                choiceViewState,
                disabledValues?.Cast<object>(),
                RenderVertically: renderVertically);
        }

        /// <summary>
        /// Only orientation is compared. Changes in allowed values, captions or disabled values are
        /// absorbed by UpdateItems when the control is reused; extraVerticalSpace is not compared.
        /// </summary>
        protected override bool InnerEquals(PropertySpec<T> other)
        {
            return other is RadioButtonsSpec<T> specificOther && specificOther.renderVertically == renderVertically;
        }

        protected override void DisposeInnerFormElement(Control innerControl)
        {
            foreach (var radioButton in radioButtons.Values)
            {
                // The radio buttons are part of the control hierarchy, but they don't appear for some reason
                // make sure they are hooked off properly, so we won't get memory leaks
                radioButton.CheckedChanged -= OnRadioButtonCheckedChanged;
            }
            base.DisposeInnerFormElement(innerControl);
        }

        private void UpdateItems(IWrapPanel wrapPanel)
        {
            // Captions are evaluated again on every update, so a changed caption is seen as a
            // different choice.
            var choices = allowedValues.Select(value => new Choice(value, getCaption.Invoke(value))).ToList();

            // Removals run first, over a ToArray snapshot, because RemoveRadioButton changes the
            // dictionary being enumerated.
            wrapPanel.SuspendLayout();

            // remove radiobuttons that are no longer allowed
            foreach (var remove in radioButtons.Keys.Except(choices).ToArray())
            {
                RemoveRadioButton(wrapPanel, remove);
            }

            // add/update radiobuttons of all allowed values
            for (var i = 0; i < choices.Count; i++)
            {
                var choice = choices[i];

                // Existing buttons keep their place in the panel; only new choices are inserted at
                // a position.
                var radioButton = GetOrAddRadioButton(wrapPanel, i, choice);
                if (radioButton.TabIndex != i)
                {
                    radioButton.TabIndex = i;
                }
                // Enabled is recalculated on every update, so a value that has left the disabled
                // list is enabled again.
                radioButton.Enabled = !disabledValues.Contains(choice.Value);
            }

            wrapPanel.ResumeLayout();
        }

        private RadioButton GetOrAddRadioButton(IWrapPanel wrapPanel, int index, Choice choice)
        {
            if (radioButtons.TryGetValue(choice, out var radioButton))
            {
                return radioButton;
            }

            radioButton = new RadioButton { Tag = choice, Text = choice.Caption, Height = 24 };

            radioButtons.Add(choice, radioButton);
            // With spacers each choice occupies two panel slots. Example: index 2 goes to slot 4
            // and its spacer to slot 5.
            var panelIndex = extraVerticalSpace > 0 ? index * 2 : index;
            wrapPanel.InsertItem(panelIndex, radioButton);

            if (extraVerticalSpace > 0)
            {
                // The spacer is placed directly after its button.
                var spacer = new Panel { Height = extraVerticalSpace };
                spacers[choice] = spacer;
                wrapPanel.InsertItem(panelIndex + 1, spacer);
            }

            return radioButton;
        }

        private void RemoveRadioButton(IWrapPanel wrapPanel, Choice choice)
        {
            // An unknown choice is ignored, so removal can be requested more than once.
            if (!radioButtons.TryGetValue(choice, out var radioButton) || !radioButtons.Remove(choice))
            {
                return;
            }

            // The radio buttons are part of the control hierarchy, but they don't appear for some reason
            // make sure they are hooked off properly, so we won't get memory leaks
            radioButton.CheckedChanged -= OnRadioButtonCheckedChanged;

            wrapPanel.RemoveItem(radioButton);

            if (spacers.TryGetValue(choice, out var spacer))
            {
                spacers.Remove(choice);
                wrapPanel.RemoveItem(spacer);
            }
        }

        private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var radioButton = (RadioButton)sender;
            // Unchecking the previously selected button also raises this event; only the newly
            // checked button writes a value.
            if (!radioButton.Checked)
            {
                return;
            }

            SetValue(((Choice)radioButton.Tag).Value);
            // Rebuilding lets other elements react to the new value.
            uiFrameworkControlInner.RebuildContents();
        }
    }
}
