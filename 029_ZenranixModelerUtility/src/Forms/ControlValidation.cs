/*
 * Pairs a validation result with the display name of the control it belongs to.
 */
namespace Zenranix.Modeler.Utility.Forms
{
  internal class ControlValidation
  {
    public string DisplayName { get; private set; }

    public Validation Validation { get; private set; }

    public ControlValidation(string displayName, Validation validation)
    {
      this.DisplayName = displayName;
      this.Validation = validation;
    }
  }
}
