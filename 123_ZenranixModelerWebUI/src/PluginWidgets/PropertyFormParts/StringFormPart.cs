/*
 * Edits a string value with one text box labelled by the caption, whose getter and setter read and
 * write the value's Value.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
  [UsedImplicitly]
  internal class StringFormPart : IPropertyFormPart<StringType, StringValue>
  {
    public void CollectControls(UIFramework.IGroup group, string caption, StringType type, StringValue value) =>
      group.AddTextBox(caption, null, true).Get(() => value.Value).Set(v => value.Value = v);
  }
}
