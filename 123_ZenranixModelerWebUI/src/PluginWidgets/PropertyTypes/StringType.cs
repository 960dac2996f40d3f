/*
 * Plain string property type with no settings, registered as "string".
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  internal class StringType : PropertyType
  {
    public StringType() {}
  }
}
