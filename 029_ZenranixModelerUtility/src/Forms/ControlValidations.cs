/*
 * Keeps one validation per focus control, so a validation can be looked up from the control itself
 * or listed by type together with the owning control's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  internal class ControlValidations
  {
    private readonly IDictionary<Control, ControlValidation> validations;

    public ControlValidations()
    {
      this.validations = new Dictionary<Control, ControlValidation>();
    }

    public void Add(IHasFocusControl control, Validation validation)
    {
      // Dictionary.Add throws ArgumentException if the same focus control is registered twice.
      this.validations.Add(control.FocusControl, new ControlValidation(control.Name, validation));
    }

    public Validation Find(Control control)
    {
      // Null is passed as the fallback, so an unregistered control gives null.
      ControlValidation controlValidation = this.validations.GetOrDefault<Control, ControlValidation>(control, null);
      if (controlValidation == null)
        return null;
      else
        return controlValidation.Validation;
    }

      public IEnumerable<ControlValidation> FindAll(ValidationType type) {
          return this.validations.Values.Where<ControlValidation>(cv => cv.Validation.Type == type);
      }
  }
}
