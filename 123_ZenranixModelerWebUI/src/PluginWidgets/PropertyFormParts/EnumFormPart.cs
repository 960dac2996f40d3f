/*
 * Gives EnumType the form part that the registry demands for every non-composite type;
 * CollectControls has an empty body.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts
{
  [UsedImplicitly]
  internal class EnumFormPart : IPropertyFormPart<EnumType, EnumValue>
  {
    public void CollectControls(UIFramework.IGroup group, string caption, EnumType type, EnumValue value)
    {
    }
  }
}
