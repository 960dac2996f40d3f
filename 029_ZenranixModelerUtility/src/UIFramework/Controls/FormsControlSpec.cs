using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Controls {
  /// <summary>
  /// Base class for Winforms controls, so they do not have to implement the whole <see cref="DefaultControlSpec"/>.
  /// </summary>
  public abstract class FormsControlSpec : IFormsControlSpec {
    /// <summary>
    /// See <see cref="IFormsControlSpec.CollectControls"/>
    /// </summary>
    public abstract void CollectControls(IGroup grp, IUIFrameworkControl control);

    /// <summary>
    /// See <see cref="IFormsControlSpec.LabelsAboveEditControls"/>
    /// </summary>
    public bool LabelsAboveEditControls {
      // Fixed values identical to the DefaultControlSpec defaults; these members are not virtual,
      // so derived specs cannot change them.
      get { return false; }
    }

    /// <summary>
    /// See <see cref="IFormsControlSpec.AlwaysShowValidationIcons"/>
    /// </summary>
    public bool AlwaysShowValidationIcons {
      get { return false; }
    }

    /// <summary>
    /// See <see cref="IFormsControlSpec.ControlMargin"/>
    /// </summary>
    public int ControlMargin {
      get { return 132; }
    }
  }
}
