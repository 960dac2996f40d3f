/*
 * Edits a dynamic text value by handing the value's Value to a ClientTemplateFormPart, which adds
 * its own controls to the group.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
  [UsedImplicitly]
  internal class DynamicTextFormPart : IPropertyFormPart<DynamicTextType, DynamicTextValue>
  {
    /// <summary>
    /// Found by the registry only because the name matches DynamicTextType with "Type" replaced by
    /// "FormPart".
    /// </summary>
    public void CollectControls(UIFramework.IGroup group, string caption, DynamicTextType type, DynamicTextValue value)
      => new ClientTemplateFormPart(value.Value, true).CollectControls(group);
  }
}
