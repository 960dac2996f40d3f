/*
 * Edits a decimal property within a fixed range and step, through an Eto NumericStepper or a
 * Windows Forms NumericUpDown. The constructor checks that minimum does not exceed maximum and
 * that increment is positive. Both controls are configured with these bounds, and each Update
 * method clamps the property's value into them before showing it. Equality and hashing combine the
 * base comparison with the three bounds. The Windows Forms path also adjusts DecimalPlaces to
 * match the digits stored or typed.
 */
namespace Zenranix.Modeler.UIFramework
{
  using Eto.Forms;
  using Zenranix.Common;
  using Zenranix.Modeler.Utility;
  using System;
  using System.Linq;
  using System.Globalization;
  using System.Windows.Forms;


  public sealed class NumericUpDownDecimalEditController : NormalEditController<decimal>
  {
    private readonly decimal minimum;
    private readonly decimal maximum;
    private readonly decimal increment;

    public NumericUpDownDecimalEditController(decimal minimum, decimal maximum, decimal increment = 1.0m, bool showLabel = true)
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
      // Eto's stepper works in double, so the decimal bounds and increment are converted here.
      numericStepper = new NumericStepper
      {
        Increment = (double)increment,
        MinValue = (double)minimum,
        MaxValue = (double)maximum,
        MaximumDecimalPlaces = int.MaxValue
      };
      numericStepper.ValueChanged += OnNumericStepperValueChanged;

      return numericStepper;
    }

    protected override void UpdateEtoEditControl()
    {
      var value = Property.GetValue();
      if (((decimal)numericStepper.Value) != value)
      {
        numericStepper.ValueChanged -= OnNumericStepperValueChanged;
        // Clamps before showing: with bounds 0 and 10, a stored 12.5 is shown as 10, while the
        // property keeps 12.5 because the handler is detached for this write.
        numericStepper.Value = (double)Math.Min(maximum, Math.Max(minimum, value));
        numericStepper.ValueChanged += OnNumericStepperValueChanged;
      }

      numericStepper.ReadOnly = !Property.IsEditable;

      numericStepper.Style = numericStepper.ReadOnly ? "NumericStepperReadonlyStyle" : "NumericStepperEditableStyle";
    }

    private void OnNumericStepperValueChanged(object sender, EventArgs e)
    {
      Property.SetValue((decimal)numericStepper.Value);
      RaisePropertyValueChanged();
    }

    #region Equality members

    bool Equals(NumericUpDownDecimalEditController other)
    {
      if ((object)other == null)
      {
        return false;
      }

      // Casting other to object makes == a reference comparison, so the overloaded operator, which
      // calls object.Equals, is not re-entered.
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

      // as yields null for any other type, which the typed Equals turns into false.
      return this.Equals(obj as NumericUpDownDecimalEditController);
    }

    public override int GetHashCode()
    {
      // unchecked lets the multiply-by-397-and-XOR chain wrap on overflow instead of throwing.
      unchecked
      {
        int hashCode = base.GetHashCode();
        hashCode = (hashCode * 397) ^ minimum.GetHashCode();
        hashCode = (hashCode * 397) ^ maximum.GetHashCode();
        hashCode = (hashCode * 397) ^ increment.GetHashCode();
        return hashCode;
      }
    }

    public static bool operator ==(NumericUpDownDecimalEditController left, NumericUpDownDecimalEditController right)
    {
      return object.Equals(left, right);
    }

    public static bool operator !=(NumericUpDownDecimalEditController left, NumericUpDownDecimalEditController right)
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
      legacyNumericUpDown.TextChanged += OnLegacyNumericUpDownTextChanged;

      return legacyNumericUpDown;
    }

    protected override void UpdateEditControl()
    {
      decimal value = Property.GetValue();
      if (legacyNumericUpDown.Value != value)
      {
        legacyNumericUpDown.TextChanged -= OnLegacyNumericUpDownTextChanged;
        legacyNumericUpDown.Value = Math.Min(maximum, Math.Max(minimum, value));
        // Derives the shown fraction digits from the stored value's text in the current culture; a
        // stored 2.50 gives 2 decimal places.
        int decimalPlaces = GetDecimalPlaces(value.ToString(CultureInfo.CurrentCulture));
        if (legacyNumericUpDown.DecimalPlaces != decimalPlaces)
        {
          legacyNumericUpDown.DecimalPlaces = decimalPlaces;
        }
        legacyNumericUpDown.TextChanged += OnLegacyNumericUpDownTextChanged;
      }


      if (legacyNumericUpDown.Enabled != Property.IsEditable)
      {
        legacyNumericUpDown.Enabled = Property.IsEditable;
      }
    }

    private void OnLegacyNumericUpDownTextChanged(object sender, EventArgs e)
    {
      // With text such as "3." the split in GetDecimalPlaces gives "3" and an empty part, so
      // DecimalPlaces would drop to 0 and the control would reformat the text.
      if (legacyNumericUpDown.Text.EndsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
      {
        // the decimal separator should not be changed while typing
        return;
      }

      legacyNumericUpDown.DecimalPlaces = GetDecimalPlaces(legacyNumericUpDown.Text);
      Property.SetValue(legacyNumericUpDown.Value);
      RaisePropertyValueChanged();
    }

    private static int GetDecimalPlaces(string value)
    {
      // Splits on the characters of the culture's decimal separator. Exactly two parts means one
      // separator, and the second part's length is the fraction digit count, so "12.345" gives 3.
      // No separator, or more than one, gives 0.
      string[] parts = value.Split(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
      if (parts.Length != 2)
      {
        return 0;
      }

      return parts.Last().Length;
    }
  }
}
