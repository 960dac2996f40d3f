/*
 * Edits a nullable bool through a three-state checkbox, on an Eto.Forms CheckBox or a Windows
 * Forms CheckBox. Eto's Checked is itself bool?, so that path passes the value straight through.
 * The Windows Forms path maps between bool? and CheckState with two static converters. Each Update
 * method writes only what differs, and detaches the change handler for the value write so it is
 * not reported back as a user edit.
 */
namespace Zenranix.Modeler.UIFramework
{
  using Eto.Forms;
  using Zenranix.Modeler.Theming;
  using System;
  using System.Windows.Forms;

  public sealed class OptionalCheckBoxEditController : NormalEditController<bool?>
  {
    public OptionalCheckBoxEditController()
      : base(false)
    {
    }

    private const int DEFAULT_CHECKBOX_HEIGHT = 16;

    private Eto.Forms.CheckBox checkBox;
    protected override Eto.Forms.Control CreateEtoEditControl()
    {
      // ThreeState lets the user reach the indeterminate state, which stands for null.
      checkBox = new Eto.Forms.CheckBox
      {
        ThreeState = true
      };
      checkBox.CheckedChanged += OnCheckedChanged;

      return checkBox;
    }

    protected override void UpdateEtoEditControl()
    {
      var value = Property.GetValue();
      if (checkBox.Checked != value)
      {
        checkBox.CheckedChanged -= OnCheckedChanged;
        checkBox.Checked = value;
        checkBox.CheckedChanged += OnCheckedChanged;
      }

      if (checkBox.Text != Property.Name)
      {
        checkBox.Text = Property.Name;
      }

      if (checkBox.Enabled != Property.IsEditable)
      {
        checkBox.Enabled = Property.IsEditable;
      }
    }

    private void OnCheckedChanged(object sender, EventArgs e)
    {
      Property.SetValue(checkBox.Checked);
      RaisePropertyValueChanged();
    }

    private System.Windows.Forms.CheckBox legacyCheckBox;
    protected override System.Windows.Forms.Control CreateEditControl()
    {
      legacyCheckBox = new System.Windows.Forms.CheckBox
      {
        Height = DpiUtil.DpiAware(DEFAULT_CHECKBOX_HEIGHT),
        ThreeState = true
      };
      // CheckStateChanged is used because moving between Checked and Indeterminate leaves the
      // Windows Forms Checked property true, so CheckedChanged would not report it.
      legacyCheckBox.CheckStateChanged += OnLegacyCheckedChanged;
      return legacyCheckBox;
    }

    protected override void UpdateEditControl()
    {
      bool? value = Property.GetValue();
      if (legacyCheckBox.CheckState != ConvertToCheckState(value))
      {
        legacyCheckBox.CheckStateChanged -= OnLegacyCheckedChanged;
        legacyCheckBox.CheckState = ConvertToCheckState(value);
        legacyCheckBox.CheckStateChanged += OnLegacyCheckedChanged;
      }

      if (legacyCheckBox.Text != Property.Name)
      {
        legacyCheckBox.Text = Property.Name;
      }

      if (legacyCheckBox.Enabled != Property.IsEditable)
      {
        legacyCheckBox.Enabled = Property.IsEditable;
      }
    }

    private void OnLegacyCheckedChanged(object sender, EventArgs e)
    {
      Property.SetValue(ConvertFromCheckState(legacyCheckBox.CheckState));
      RaisePropertyValueChanged();
    }

    /// <summary>
    /// Unchecked maps to false, Checked to true and Indeterminate to null; any value outside those
    /// three enum members throws ArgumentOutOfRangeException.
    /// </summary>
    private static bool? ConvertFromCheckState(CheckState state)
    {
      switch (state)
      {
        case CheckState.Unchecked:
          return false;
        case CheckState.Checked:
          return true;
        case CheckState.Indeterminate:
          return null;
        default:
          throw new ArgumentOutOfRangeException("state", state, null);
      }
    }

    /// <summary>
    /// Inverse of ConvertFromCheckState: null gives Indeterminate, otherwise the bool picks Checked
    /// or Unchecked.
    /// </summary>
    private static CheckState ConvertToCheckState(bool? state)
    {
      if (state == null)
      {
        return CheckState.Indeterminate;
      }
      else
      {
        return state.GetValueOrDefault() ? CheckState.Checked : CheckState.Unchecked;
      }
    }
  }
}
