/*
 * Marks a property-type member whose JSON key the registry reports as mandatory.
 */
using System;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes.Attributes
{
  [AttributeUsage(AttributeTargets.Property)]
  internal class MandatoryKey : Attribute {}
}
