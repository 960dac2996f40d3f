/*
 * Shows the allowed values of a choice property as a row or a column of radio buttons and keeps
 * them in step with the property. Each button is keyed by a Choice made of a value and its
 * caption. UpdateEditControl first reconciles the buttons with AllowedValues and GetCaption, then
 * checks the button that matches the property value with events detached, and finally resizes the
 * panel. A user click on a button writes its value to Property and raises the change notification.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Utility.Forms.Commands;
using Zenranix.Modeler.Utility.Forms.Forms;

namespace Zenranix.Modeler.Utility.Forms {
	public sealed class RadioButtonsEditController<T> : ChoiceEditController<T> {
		private System.Windows.Forms.FlowLayoutPanel panel;
		/// <summary>
		/// Keyed by value and caption together, so a new caption for the same value counts as a
		/// different key and its button is replaced.
		/// </summary>
		private readonly Dictionary<Choice, System.Windows.Forms.RadioButton> radioButtons;
		private readonly bool renderVertically;
		private readonly int extraVerticalSpace;
		/// <summary>
		/// Values whose buttons are created disabled. They are copied at construction, so later
		/// changes to the caller's sequence have no effect.
		/// </summary>
		private readonly IList<T> disabledValues;

		/// <summary>
		/// A value with its caption, used as the dictionary key; equality and the hash both cover
		/// the two fields, and Equals(object) accepts only the exact Choice type.
		/// </summary>
		private class Choice
		{
			public Choice(T value, string caption) {
				Value = value;
				Caption = caption;
			}

			public T Value { get; set; }

			public string Caption { get; set; }

			public bool Equals(Choice other) {
				if (ReferenceEquals(null, other)) return false;
				if (ReferenceEquals(this, other)) return true;
				return Equals(other.Value, Value) && Equals(other.Caption, Caption);
			}

			public override bool Equals(object obj) {
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				if (obj.GetType() != typeof (Choice)) return false;
				return Equals((Choice) obj);
			}

			public override int GetHashCode() {
				unchecked {
					// A null Value or Caption contributes 0; for example, a null caption leaves
					// only the value's hash times 397.
					return ((Value != null ? Value.GetHashCode() : 0)*397) ^ (Caption != null ? Caption.GetHashCode() : 0);
				}
			}
		}

		public RadioButtonsEditController() : this(false) {}
		public RadioButtonsEditController(bool renderVertically) : this(renderVertically, true) {}
		public RadioButtonsEditController(bool renderVertically, bool showLabel) : this(renderVertically, showLabel, null) {}

		/// <summary>
		/// Base row height in pixels. The vertical layout scales ROW_HEIGHT plus extraVerticalSpace
		/// through GraphicsUtil.FixForDpi for each button.
		/// </summary>
		private int ROW_HEIGHT = 20;
		public RadioButtonsEditController(bool renderVertically, bool showLabel, IEnumerable<T> disabledValues, int extraVerticalSpace = 0)
			: base(showLabel) 
		{
			radioButtons = new Dictionary<Choice, System.Windows.Forms.RadioButton>();
			this.renderVertically = renderVertically;
			this.extraVerticalSpace = extraVerticalSpace;
			// disabledValues is always created as a List<T>, which the cast on the next line
			// relies on.
			this.disabledValues = new List<T>();
			if (disabledValues != null) {
				((List<T>)this.disabledValues).AddRange(disabledValues);
			}
		}

		protected override System.Windows.Forms.Control CreateEditControl() {
			panel = new System.Windows.Forms.FlowLayoutPanel();
			panel.Height = ROW_HEIGHT; //Height will adjust as we add radiobuttons
			panel.FlowDirection = renderVertically ? System.Windows.Forms.FlowDirection.TopDown : System.Windows.Forms.FlowDirection.LeftToRight;
			return panel;
		}

		protected override void UpdateEditControl() {
			// The buttons are reconciled first, so the check loop below works on the current set
			// of choices.
			UpdateItems();

			// Events are detached so that setting Checked here does not call SetValue or raise a
			// change notification.
			DeregisterEvents();
			T updatedValue = Property.GetValue();
			foreach (var item in radioButtons) {
				// When the property value matches no choice, every button ends up unchecked.
				if (item.Value.Checked != Equals(item.Key.Value, updatedValue)) {
					item.Value.Checked = Equals(item.Key.Value, updatedValue);
				}
			}
			RegisterEvents();
			
			if (panel.Enabled != Property.IsEditable) {
				panel.Enabled = Property.IsEditable;
			}

			// In the vertical layout each button gets one DPI-scaled row: 3 buttons with
			// extraVerticalSpace 4 give 3 × FixForDpi(24). In the horizontal layout the height is
			// the panel's preferred height at its current width with a 10000-pixel limit, so
			// wrapped rows are counted.
			int allowedHeight = renderVertically ? radioButtons.Count * GraphicsUtil.FixForDpi(ROW_HEIGHT + extraVerticalSpace) : panel.GetPreferredSize(new Size(panel.Width, 10000)).Height;
			if (panel.Height != allowedHeight) {
				panel.Height = allowedHeight;
			}
		}

		private void UpdateItems() {
			// Stale keys are collected first, because the dictionary cannot be changed while its
			// keys are being enumerated. A key is stale when its value is no longer allowed or its
			// caption has changed.
			List<Choice> toRemove = new List<Choice>();
			foreach (Choice value in radioButtons.Keys) {
				if (!AllowedValues.Contains(value.Value) || !Equals(GetCaption(value.Value), value.Caption)) {
					toRemove.Add(value);
				}
			}
			foreach (Choice value in toRemove) {
				RemoveRadioButton(value);
			}

			int count = 0;
			Choice choice;
			// Adds a button for each allowed value that is not yet present and sets TabIndex to
			// the value's position in AllowedValues. New buttons are appended at the end of the
			// panel.
			foreach (T value in AllowedValues) {
				choice = new Choice(value, GetCaption(value));
				if (!radioButtons.ContainsKey(choice)) {
					AddRadioButton(choice);
				}
				if (radioButtons[choice].TabIndex != count) {
					radioButtons[choice].TabIndex = count;
				}
				count++;
			}
		}

		private void DeregisterEvents() {
			foreach (var radioButton in radioButtons.Values) {
				radioButton.CheckedChanged -= radioButton_CheckedChanged;
			}
		}

		private void RegisterEvents() {
			foreach (var radioButton in radioButtons.Values) {
				radioButton.CheckedChanged += radioButton_CheckedChanged;
			}
		}

		private void AddRadioButton(Choice choice) {
			var radioButton = new System.Windows.Forms.RadioButton();
			radioButton.Tag = choice;
			radioButton.AutoSize = true;
			radioButton.Margin = new System.Windows.Forms.Padding(0, 1, 6, 1 + extraVerticalSpace);
			radioButton.Text = choice.Caption;
			radioButton.CheckedChanged += radioButton_CheckedChanged;
			// A disabled value still gets a button, and UpdateEditControl can still check it when
			// the property holds that value.
			radioButton.Enabled = !disabledValues.Contains(choice.Value);
			radioButtons.Add(choice, radioButton);
			panel.Controls.Add(radioButton);
		}

		private void RemoveRadioButton(Choice choice) {
			// The handler is detached before removal, so the dropped button can no longer write to
			// the property.
			System.Windows.Forms.RadioButton radioButton = radioButtons[choice];
			radioButton.CheckedChanged -= radioButton_CheckedChanged;
			radioButtons.Remove(choice);
			panel.Controls.Remove(radioButton);
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e) {
			System.Windows.Forms.RadioButton radioButton = (System.Windows.Forms.RadioButton)sender;
			// CheckedChanged fires both for the button losing the check and for the one gaining
			// it. Only the one gaining it writes its value, so one click leads to one SetValue.
			if (radioButton.Checked) {
				Property.SetValue(((Choice)radioButton.Tag).Value);
				RaisePropertyValueChanged();
			}
		}

		public bool Equals(RadioButtonsEditController<T> other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Compares the base state and renderVertically only; disabledValues and
			// extraVerticalSpace are not compared.
			return base.Equals(other) && other.renderVertically.Equals(renderVertically);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return Equals(obj as RadioButtonsEditController<T>);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (base.GetHashCode()*397) ^ renderVertically.GetHashCode();
			}
		}
	}
}
