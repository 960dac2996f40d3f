/*
 * Boolean property type with no settings, registered under the name "boolean".
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  internal class BooleanType : PropertyType
  {
    public BooleanType() {}
  }
}
