/*
 * Edits a boolean property value as a Yes/No radio pair, whose getter and setter read and write
 * the value's Value.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
  [UsedImplicitly]
  internal class BooleanFormPart : IPropertyFormPart<BooleanType, BooleanValue>
  {
    /// <summary>
    /// The registry finds this class by the name rule BooleanType to BooleanFormPart, so renaming
    /// it breaks construction of the registry.
    /// </summary>
    public void CollectControls(IGroup group, string caption, BooleanType type, BooleanValue value) =>
      GroupUtil.AddRadioButtonsBool(group, caption, "Yes", "No").Get(() => value.Value).Set(v => value.Value = v);
  }
}
