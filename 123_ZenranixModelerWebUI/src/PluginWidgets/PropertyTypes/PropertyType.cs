/*
 * Abstract base; the registry registers every concrete subclass in this assembly.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  public abstract class PropertyType {
    protected PropertyType() {}
  }
}
