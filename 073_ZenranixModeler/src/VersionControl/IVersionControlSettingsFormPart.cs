/*
 * Settings section that adds controls to a tab and handles OK.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.VersionControl
{
  public interface IVersionControlSettingsFormPart
  {
    void CollectControls(TabControlSpec tabControl);

    void OnOKPressed();
  }
}
