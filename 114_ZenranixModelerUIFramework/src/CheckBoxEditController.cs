/*
 * Edits a bool property through a checkbox, with one version on an Eto.Forms CheckBox and a
 * parallel one on a Windows Forms CheckBox. Each Create method builds its control, stores it in a
 * field and subscribes the change handler. The matching Update method reads that field, so Create
 * must run first, and pushes the property's value, name and editability into the control. The
 * handler writes the user's choice back to Property and calls RaisePropertyValueChanged.
 */
namespace Zenranix.Modeler.UIFramework
{
  using Eto.Forms;
  using Zenranix.Modeler.Theming;
  using System;
  using System.Windows.Forms;

  public sealed class CheckBoxEditController : NormalEditController<bool>
  {
    public CheckBoxEditController()
      : base(false)
    {
    }

    private const int DEFAULT_CHECKBOX_HEIGHT = 16;

    private Eto.Forms.CheckBox checkBox;
    protected override Eto.Forms.Control CreateEtoEditControl()
    {
      checkBox = new Eto.Forms.CheckBox();
      checkBox.CheckedChanged += OnCheckedChanged;
      return checkBox;
    }

    protected override void UpdateEtoEditControl()
    {
      var value = Property.GetValue();
      if (checkBox.Checked != value)
      {
        // The handler is detached around this write so that refreshing from the property does not
        // echo back as a user edit through Property.SetValue and RaisePropertyValueChanged.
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
      // Eto reports Checked as bool?; GetValueOrDefault turns a null state into false for the bool
      // property.
      Property.SetValue(checkBox.Checked.GetValueOrDefault());
      RaisePropertyValueChanged();
    }

    private System.Windows.Forms.CheckBox legacyCheckBox;
    protected override System.Windows.Forms.Control CreateEditControl()
    {
      legacyCheckBox = new System.Windows.Forms.CheckBox
      {
        Height = DpiUtil.DpiAware(DEFAULT_CHECKBOX_HEIGHT)
      };
      legacyCheckBox.CheckedChanged += OnLegacyCheckedChanged;
      return legacyCheckBox;
    }

    protected override void UpdateEditControl()
    {
      bool value = Property.GetValue();
      if (legacyCheckBox.Checked != value)
      {
        legacyCheckBox.CheckedChanged -= OnLegacyCheckedChanged;
        legacyCheckBox.Checked = value;
        legacyCheckBox.CheckedChanged += OnLegacyCheckedChanged;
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
      Property.SetValue(legacyCheckBox.Checked);
      RaisePropertyValueChanged();
    }
  }
}
