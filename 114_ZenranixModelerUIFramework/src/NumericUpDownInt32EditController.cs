using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework.Properties;
using System;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
/// A record that contains the information for rendering an int32 property as a numeric stepper.
/// </summary>
/// <param name="Minimum">The minimum value.</param>
/// <param name="Maximum">The maximum value.</param>
/// <param name="Increment">The increment value</param>
/// <param name="FormatString">The format string for the text box showing the value.</param>
public record NumericStepperPropertyViewState(int Minimum, int Maximum, int Increment, string FormatString) : IPropertyViewState
{
}

/// <summary>
/// An edit controller that renders an int32 property as a numeric up-down widget (Eto Forms NumericStepper).
/// </summary>
internal sealed class NumericUpDownInt32EditController : NormalEditController<int>
{
    private NumericStepper numericStepper;

    /// <summary>
    /// Creates a new instance of the controller.
    /// Precondition: minimum must be &lt;= maximum, increment/step must be &gt; 0
    /// </summary>
    /// <param name="minimum">The minimum value (inclusive).</param>
    /// <param name="maximum">The maximum value (inclusive).</param>
    /// <param name="increment">The step size. Must be positive</param>
    /// <param name="showLabel">Whether the property label is visible.</param>
    /// <param name="formatString">format string for the number box.</param>
    public NumericUpDownInt32EditController(int minimum, int maximum, int increment = 1, bool showLabel = true, string formatString = null)
        : base(showLabel)
    {
        // Checked before anything is stored. With equal bounds the stepper holds a single value.
        Validate.Precondition(minimum <= maximum, "minimum must be smaller than or equal to maximum");
        Validate.Precondition(increment > 0, "increment must be positive");
        Minimum = minimum;
        Maximum = maximum;
        Increment = increment;
        FormatString = formatString;
    }

    /// <summary>
    /// The minimum value (inclusive).
    /// </summary>
    public int Minimum { get; }

    /// <summary>
    /// The maximum value (inclusive).
    /// </summary>
    public int Maximum { get; }

    /// <summary>
    /// The step size. Must be positive.
    /// </summary>
    public int Increment { get; }

    /// <summary>
    /// The format string for the number box.
    /// </summary>
    public string FormatString { get; }

    /// <inheritdoc />
    public override PropertyKind Kind => PropertyKind.NumericStepper;

    /// <inheritdoc />
    public override IPropertyViewState GetPropertyViewState() => new NumericStepperPropertyViewState(Minimum, Maximum, Increment, FormatString);

    /// <inheritdoc />
    protected override Control CreateEtoEditControl()
    {
        // Zero decimal places matches the int property. The stepper value itself is a double and
        // is cast on read.
        numericStepper = new NumericStepper
        {
            ID = "NumericStepper",
            DecimalPlaces = 0,
            Increment = Increment,
            MinValue = Minimum,
            MaxValue = Maximum,
            FormatString = FormatString
        };
        numericStepper.ValueChanged += OnNumericStepperValueChanged;
        return numericStepper;
    }

    /// <inheritdoc />
    protected override void UpdateEtoEditControl()
    {
        var newValue = Property.GetValue();
        // When the property lies outside the range, the clamped display never matches it, so this
        // branch runs again on every update.
        if ((int)numericStepper.Value != newValue)
        {
            // Detached while setting the value so the programmatic change does not write back to
            // the property. Otherwise a clamped value would overwrite the stored one and raise a
            // change.
            numericStepper.ValueChanged -= OnNumericStepperValueChanged;
            // Clamps into the inclusive range. With Minimum 0 and Maximum 10, a property value of
            // 15 shows as 10 and -3 shows as 0. The property keeps its own value until the user
            // edits.
            numericStepper.Value = Math.Min(Maximum, Math.Max(Minimum, newValue));
            numericStepper.ValueChanged += OnNumericStepperValueChanged;
        }

        numericStepper.ReadOnly = !Property.IsEditable;
        numericStepper.Style = numericStepper.ReadOnly ?
            "NumericStepperReadonlyStyle" :
            "NumericStepperEditableStyle";
    }

    private void OnNumericStepperValueChanged(object sender, EventArgs e)
    {
        // The cast truncates any fractional part of the stepper's double value.
        Property.SetValue((int)numericStepper.Value);
        RaisePropertyValueChanged();
    }

    private bool Equals(NumericUpDownInt32EditController other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Uses the same fields as GetHashCode, so equal controllers hash alike.
        return base.Equals(other)
            && other.Minimum == Minimum
            && other.Maximum == Maximum
            && other.Increment == Increment
            && other.FormatString == FormatString;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        return Equals(obj as NumericUpDownInt32EditController);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Unchecked so the multiplications wrap on overflow instead of throwing in a checked
        // build. A null FormatString contributes 0.
        unchecked
        {
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ Minimum;
            hashCode = (hashCode * 397) ^ Maximum;
            hashCode = (hashCode * 397) ^ Increment;
            hashCode = (hashCode * 397) ^ (FormatString?.GetHashCode() ?? 0);
            return hashCode;
        }
    }

    /// <summary>
    /// Check if two <see cref="NumericUpDownInt32EditController"/> are equal.
    /// </summary>
    /// <param name="left">One <see cref="NumericUpDownInt32EditController"/> to check for equality.</param>
    /// <param name="right">The other <see cref="NumericUpDownInt32EditController"/> to check for equality.</param>
    /// <returns>True if the two <see cref="NumericUpDownInt32EditController"/> are equal.</returns>
    public static bool operator ==(NumericUpDownInt32EditController left, NumericUpDownInt32EditController right) => Equals(left, right);
    /// <summary>
    /// Check if two <see cref="NumericUpDownInt32EditController"/> are not equal.
    /// </summary>
    /// <param name="left">One <see cref="NumericUpDownInt32EditController"/> to check for not equality.</param>
    /// <param name="right">The other <see cref="NumericUpDownInt32EditController"/> to check for not equality.</param>
    /// <returns>True if the two <see cref="NumericUpDownInt32EditController"/> are not equal.</returns>
    public static bool operator !=(NumericUpDownInt32EditController left, NumericUpDownInt32EditController right) => !Equals(left, right);
}
