/*
 * Edits a numeric value with an up-down control whose bounds come from the type's Minimum and
 * Maximum.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
  [UsedImplicitly]
  internal class NumericFormPart : IPropertyFormPart<NumericType, NumericValue>
  {
    /// <summary>
    /// With neither bound in the config JSON, the reader's Populate setting makes the range 1 to
    /// int.MaxValue.
    /// </summary>
    public void CollectControls(IGroup group, string caption, NumericType type, NumericValue value) =>
      GroupUtil.AddNumericUpDown(group, caption, type.Minimum, type.Maximum, 1).Get(() => value.Value).Set(v => value.Value = v);
  }
}
