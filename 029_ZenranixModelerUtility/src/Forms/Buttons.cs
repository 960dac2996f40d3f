using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Utility.Forms {
  /// <summary>
  /// Abstract button class, cannot be instantiated.
  /// </summary>
  public abstract class ButtonSpec {
    /// <summary>
    /// All properties are set only here and are read-only afterwards.
    /// </summary>
    protected ButtonSpec(string caption, bool enabled, bool focused, bool isAcceptButton) {
      Caption = caption;
      IsEnabled = enabled;
      Focused = focused;
      IsAcceptButton = isAcceptButton;
    }

    /// <summary>
    /// Caption of the button.
    /// </summary>
    public string Caption { get; private set; }

    /// <summary>
    /// True if the button can be clicked.
    /// </summary>
    public bool IsEnabled { get; private set; }
    /// <summary>
    /// True if the button is focused when the form is opened.
    /// </summary>
    public bool Focused { get; private set; }
    /// <summary>
    /// True if the button acts upon hitting return.
    /// </summary>
    public bool IsAcceptButton { get; private set; }
  }

  /// <summary>
  /// A button that raises a delegate when it is clicked.
  /// </summary>
  public class ActionButton : ButtonSpec {
    private readonly Action onClick;

    /// <summary>
    /// The button is enabled exactly when onClick is non-null, so a null handler gives a disabled
    /// button.
    /// </summary>
    public ActionButton(string caption, Action onClick, bool focused = false, bool isAcceptButton = false) : base(caption, onClick != null, focused, isAcceptButton) {
      this.onClick = onClick;
    }

    /// <summary>
    /// Raised if the button is clicked.
    /// </summary>
    public Action OnClick {
      get { return onClick; }
    }
  }

  /// <summary>
  /// Cancels the form by raising <see cref="Control.Hide"/> on the form.
  /// </summary>
  public class CancelButton : ButtonSpec {
    /// <summary>
    /// Never an accept button, so Enter does not trigger it.
    /// </summary>
    public CancelButton(string caption = "Cancel", bool enabled = true, bool focused = false) : base(caption, enabled, focused, false) {}
  }

  /// <summary>
  /// Confirms a form by executing all defined actions and hiding the form.
  /// </summary>
  public class OkButton : ButtonSpec {
    /// <summary>
    /// An accept button by default, so pressing Enter triggers it unless isAcceptButton is false.
    /// </summary>
    public OkButton(string caption = "OK", bool enabled = true, bool focused = false, bool isAcceptButton = true)
      : base(caption, enabled, focused, isAcceptButton) {
    }
  }

  // Control spec used by FormsForm to construct controls from form spec.
  internal class ControlSpecFromFormSpec : IFormsControlSpec {
    private readonly IFormSpec formSpec;
    private readonly FormsForm formsForm;

    /// <summary>
    /// Adapts a form spec so FormsForm can lay it out like any other control spec.
    /// </summary>
    public ControlSpecFromFormSpec(IFormSpec formSpec, FormsForm formsForm) {
      this.formSpec = formSpec;
      this.formsForm = formsForm;
    }

    public void CollectControls(IGroup grp, IUIFrameworkControl control) {
      // The control argument is not used; controls are always collected against the FormsForm
      // given at construction.
      formSpec.CollectControls(grp, formsForm);
    }

    /// <summary>
    /// Layout settings are taken from the form spec, not fixed as in the base specs.
    /// </summary>
    public bool LabelsAboveEditControls {
      get { return formSpec.LabelsAboveEditControls; }
    }

    public bool AlwaysShowValidationIcons {
      get { return formSpec.AlwaysShowValidationIcons; }
    }

    public int ControlMargin {
      get { return formSpec.ControlMargin; }
    }
  }
}
