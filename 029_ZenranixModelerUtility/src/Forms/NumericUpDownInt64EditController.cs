/*
 * Binds a long property to a NumericUpDown spinner with a fixed minimum, maximum and step.
 * CreateEditControl builds the spinner and hooks TextChanged, so every later change is written to
 * Property and announced. UpdateEditControl copies the property's value into the spinner, clamped
 * into range, with the handler detached so the refresh is not written back, and it mirrors
 * IsEditable onto Enabled. Equality and hashing cover the base state plus the three bounds.
 */
using System;

namespace Zenranix.Modeler.Utility.Forms {
	public sealed class NumericUpDownInt64EditController : NormalEditController<long> {
		private readonly long minimum;
		private readonly long maximum;
		private readonly long increment;
		private System.Windows.Forms.NumericUpDown numericUpDown;

		public NumericUpDownInt64EditController(long minimum, long maximum, long increment = 1
			, bool showLabel = true)
			: base(showLabel) {
			// Both checks go through Validate.Precondition: minimum must not exceed maximum, and
			// the step must be at least 1.
			Validate.Precondition(minimum <= maximum, "minimum must be smaller than or equal to maximum");
			Validate.Precondition(increment > 0, "increment must be positive");
			this.minimum = minimum;
			this.maximum = maximum;
			this.increment = increment;
		}

		protected override System.Windows.Forms.Control CreateEditControl() {
			numericUpDown = new System.Windows.Forms.NumericUpDown();
			// The long bounds convert implicitly to decimal for the spinner.
			numericUpDown.Minimum = minimum;
			numericUpDown.Maximum = maximum;
			numericUpDown.Increment = increment;
			numericUpDown.TextChanged += numericUpDown_TextChanged;
			return numericUpDown;
		}

		protected override void UpdateEditControl() {
			long newValue = Property.GetValue();
			// A differing value is assigned with the handler detached, so a refresh from the
			// property does not call SetValue or raise a change.
			if ((long)numericUpDown.Value != newValue) {
				numericUpDown.TextChanged -= numericUpDown_TextChanged;
				// The value is clamped because the spinner throws outside its range. With bounds
				// -5..5, a property value of 100 is shown as 5, while the property keeps 100.
				numericUpDown.Value = Math.Min(maximum, Math.Max(minimum, newValue));
				numericUpDown.TextChanged += numericUpDown_TextChanged;
			}

			if (numericUpDown.Enabled != Property.IsEditable) {
				numericUpDown.Enabled = Property.IsEditable;
			}
		}

		private void numericUpDown_TextChanged(object sender, EventArgs e) {
			// The decimal Value is cast back to long and always lies within the long bounds set on
			// the spinner.
			Property.SetValue((long)numericUpDown.Value);
			RaisePropertyValueChanged();
		}

		public bool Equals(NumericUpDownInt64EditController other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return base.Equals(other) && other.minimum == minimum && other.maximum == maximum && other.increment == increment;
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return Equals(obj as NumericUpDownInt64EditController);
		}

		public override int GetHashCode() {
			unchecked {
				int result = base.GetHashCode();
				// The long fields are reduced to int through GetHashCode before being mixed in
				// with 397 and XOR.
				result = (result * 397) ^ minimum.GetHashCode();
				result = (result * 397) ^ maximum.GetHashCode();
				result = (result * 397) ^ increment.GetHashCode();
				return result;
			}
		}

		public static bool operator ==(NumericUpDownInt64EditController left, NumericUpDownInt64EditController right) {
			return Equals(left, right);
		}

		public static bool operator !=(NumericUpDownInt64EditController left, NumericUpDownInt64EditController right) {
			return !Equals(left, right);
		}
	}
}
