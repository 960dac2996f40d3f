/*
 * Edits a long property within a fixed range and step, through an Eto NumericStepper or a Windows
 * Forms NumericUpDown. The constructor requires minimum not above maximum and a positive
 * increment, and both controls are built with these bounds. Each Update method clamps the
 * property's value into range before showing it, with the control's change handler detached.
 * Equality and hashing combine the base comparison with the three bounds.
 */
namespace Zenranix.Modeler.UIFramework
{
  using Eto.Forms;
  using Zenranix.Common;
  using Zenranix.Modeler.Utility;
  using System;
  using System.Windows.Forms;

  public sealed class NumericUpDownInt64EditController : NormalEditController<long>
  {
    private readonly long minimum;
    private readonly long maximum;
    private readonly long increment;

    public NumericUpDownInt64EditController(long minimum, long maximum, long increment = 1, bool showLabel = true)
      : base(showLabel)
    {
      Validate.Precondition(minimum <= maximum, "minimum must be smaller than or equal to maximum");
      Validate.Precondition(increment > 0, "increment must be positive");

      this.minimum = minimum;
      this.maximum = maximum;
      this.increment = increment;
    }

    private NumericStepper numericStepper;
    protected override Eto.Forms.Control CreateEtoEditControl()
    {
      // DecimalPlaces of 0 shows no fraction digits; the long bounds and increment convert
      // implicitly to the stepper's double.
      numericStepper = new NumericStepper
      {
        DecimalPlaces = 0,
        Increment = increment,
        MinValue = minimum,
        MaxValue = maximum
      };
      numericStepper.ValueChanged += OnNumericStepperValueChanged;

      return numericStepper;
    }

    protected override void UpdateEtoEditControl()
    {
      var value = Property.GetValue();
      // The stepper's double value is cast to long for comparison, which truncates any fraction
      // toward zero.
      if (((long)numericStepper.Value) != value)
      {
        numericStepper.ValueChanged -= OnNumericStepperValueChanged;
        // With bounds -5 and 5, a stored 9 is shown as 5; the property keeps 9 since the handler
        // is detached for this write.
        numericStepper.Value = Math.Min(maximum, Math.Max(minimum, value));
        numericStepper.ValueChanged += OnNumericStepperValueChanged;
      }

      numericStepper.ReadOnly = !Property.IsEditable;

      numericStepper.Style = numericStepper.ReadOnly ? "NumericStepperReadonlyStyle" : "NumericStepperEditableStyle";
    }

    private void OnNumericStepperValueChanged(object sender, EventArgs e)
    {
      Property.SetValue((long)numericStepper.Value);
      RaisePropertyValueChanged();
    }

    #region Equality members

    private bool Equals(NumericUpDownInt64EditController other)
    {
      if ((object)other == null)
      {
        return false;
      }

      // The cast to object selects reference comparison, avoiding a call back into the overloaded
      // == operator.
      if (this == (object)other)
      {
        return true;
      }

      return base.Equals(other) && other.minimum == minimum && other.maximum == maximum && other.increment == increment;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      if (this == obj)
      {
        return true;
      }

      return this.Equals(obj as NumericUpDownInt64EditController);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = base.GetHashCode();
        hashCode = (hashCode * 397) ^ minimum.GetHashCode();
        hashCode = (hashCode * 397) ^ maximum.GetHashCode();
        hashCode = (hashCode * 397) ^ increment.GetHashCode();
        return hashCode;
      }
    }

    public static bool operator ==(NumericUpDownInt64EditController left, NumericUpDownInt64EditController right)
    {
      // object.Equals returns true for two nulls and false for one null, and otherwise calls the
      // overridden Equals(object).
      return object.Equals(left, right);
    }

    public static bool operator !=(NumericUpDownInt64EditController left, NumericUpDownInt64EditController right)
    {
      return !(left == right);
    }

    #endregion

    private System.Windows.Forms.NumericUpDown legacyNumericUpDown;
    protected override System.Windows.Forms.Control CreateEditControl()
    {
      legacyNumericUpDown = new System.Windows.Forms.NumericUpDown();
      legacyNumericUpDown.Minimum = minimum;
      legacyNumericUpDown.Maximum = maximum;
      legacyNumericUpDown.Increment = increment;
      // Listens to ValueChanged, not TextChanged as the decimal controller does, so the property
      // is updated only when the control's value itself changes.
      legacyNumericUpDown.ValueChanged += OnLegacyNumericUpDownTextChanged;

      return legacyNumericUpDown;

    }

    protected override void UpdateEditControl()
    {
      var value = Property.GetValue();
      if ((long)legacyNumericUpDown.Value != value)
      {
        legacyNumericUpDown.ValueChanged -= OnLegacyNumericUpDownTextChanged;
        legacyNumericUpDown.Value = Math.Min(maximum, Math.Max(minimum, value));
        legacyNumericUpDown.ValueChanged += OnLegacyNumericUpDownTextChanged;
      }


      if (legacyNumericUpDown.Enabled != Property.IsEditable)
      {
        legacyNumericUpDown.Enabled = Property.IsEditable;
      }
    }

    private void OnLegacyNumericUpDownTextChanged(object sender, EventArgs e)
    {
      Property.SetValue((long)legacyNumericUpDown.Value);
      RaisePropertyValueChanged();
    }
  }
}
