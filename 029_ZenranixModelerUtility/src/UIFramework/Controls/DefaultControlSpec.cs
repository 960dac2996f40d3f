using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Controls {
  /// <summary>
  /// The default base class for all spec types that support form layout and labeling (such as <see cref="ControlSpec"/> and <see cref="PropertyEditSpec"/>.
  /// </summary>
  public abstract class DefaultControlSpec : IFormsControlSpec {
    /// <summary>
    /// See <see cref="IFormsControlSpec.CollectControls"/>
    /// </summary>
    public abstract void CollectControls(IGroup grp, IUIFrameworkControl control);

    /// <summary>
    /// See <see cref="IFormsControlSpec.LabelsAboveEditControls"/>
    /// </summary>
    public virtual bool LabelsAboveEditControls {
      get { return false; }
    }

    /// <summary>
    /// See <see cref="IFormsControlSpec.AlwaysShowValidationIcons"/>
    /// </summary>
    public virtual bool AlwaysShowValidationIcons {
      get { return false; }
    }

    /// <summary>
    /// See <see cref="IFormsControlSpec.ControlMargin"/>
    /// </summary>
    public virtual int ControlMargin {
      // The same defaults as FormsControlSpec, but virtual, so derived specs can change them.
      get { return 132; }
    }
  }
}
