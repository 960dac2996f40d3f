/*
 * Binds an int property to a NumericUpDown spinner with a fixed minimum, maximum and step.
 * CreateEditControl builds the spinner and hooks its TextChanged event, and from then on every
 * change is written to Property and announced. UpdateEditControl copies the property's value into
 * the spinner, clamped into range, with the handler detached so the refresh is not written back;
 * it also mirrors IsEditable onto Enabled. Equality and hashing cover the base state plus the
 * three bounds.
 */
using System;

namespace Zenranix.Modeler.Utility.Forms {
	public sealed class NumericUpDownInt32EditController : NormalEditController<int> {
		private readonly int minimum;
		private readonly int maximum;
		private readonly int increment;
		private System.Windows.Forms.NumericUpDown numericUpDown;

		public NumericUpDownInt32EditController(int minimum, int maximum, int increment = 1, bool showLabel = true)
			: base(showLabel) {
			// The constructor requires minimum <= maximum and a positive increment, both checked
			// through Validate.Precondition before any field is stored.
			Validate.Precondition(minimum <= maximum, "minimum must be smaller than or equal to maximum");
			Validate.Precondition(increment > 0, "increment must be positive");
			this.minimum = minimum;
			this.maximum = maximum;
			this.increment = increment;
		}

		protected override System.Windows.Forms.Control CreateEditControl() {
			numericUpDown = new System.Windows.Forms.NumericUpDown();
			// The int bounds convert implicitly to the decimal Minimum, Maximum and Increment
			// properties.
			numericUpDown.Minimum = minimum;
			numericUpDown.Maximum = maximum;
			numericUpDown.Increment = increment;
			numericUpDown.TextChanged += numericUpDown_TextChanged;
			return numericUpDown;
		}

		protected override void UpdateEditControl() {
			int newValue = Property.GetValue();
			// A value is assigned only when it differs, and the handler is detached meanwhile, so
			// a refresh does not call SetValue or raise a change.
			if ((int)numericUpDown.Value != newValue) {
				numericUpDown.TextChanged -= numericUpDown_TextChanged;
				// NumericUpDown throws for values outside Minimum..Maximum, so the value is
				// clamped first. With range 0..10, a property value of 15 shows as 10 and -3 shows
				// as 0, while the property itself keeps 15 or -3.
				numericUpDown.Value = Math.Min(maximum, Math.Max(minimum, newValue));
				numericUpDown.TextChanged += numericUpDown_TextChanged;
			}

			if (numericUpDown.Enabled != Property.IsEditable) {
				numericUpDown.Enabled = Property.IsEditable;
			}
		}

		private void numericUpDown_TextChanged(object sender, EventArgs e) {
			// The decimal Value is cast back to int; it stays within the int bounds given to the
			// spinner.
			Property.SetValue((int)numericUpDown.Value);
			RaisePropertyValueChanged();
		}

		public bool Equals(NumericUpDownInt32EditController other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Equal when the base comparison holds and minimum, maximum and increment all match.
			return base.Equals(other) && other.minimum == minimum && other.maximum == maximum && other.increment == increment;
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return Equals(obj as NumericUpDownInt32EditController);
		}

		public override int GetHashCode() {
			unchecked {
				int result = base.GetHashCode();
				// Each field is folded in by multiplying by 397 and XOR-ing; unchecked lets the
				// product wrap.
				result = (result * 397) ^ minimum;
				result = (result * 397) ^ maximum;
				result = (result * 397) ^ increment;
				return result;
			}
		}

		public static bool operator ==(NumericUpDownInt32EditController left, NumericUpDownInt32EditController right) {
			return Equals(left, right);
		}

		public static bool operator !=(NumericUpDownInt32EditController left, NumericUpDownInt32EditController right) {
			return !Equals(left, right);
		}
	}
}
