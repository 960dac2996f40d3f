/*
 * Overrides the registry's derived JSON type name for a class; subclasses do not inherit it.
 */
using System;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes.Attributes
{
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  internal class PropertyTypeName : Attribute 
  {
    public string Name { get; set; }
  }
}
