/*
 * Nested object property type, named "object" in JSON; its mandatory properties key holds child
 * definitions, which ConfigJsonReader reads recursively.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes.Attributes;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  [PropertyTypeName(Name = "object")]
  internal class CompositeType : PropertyType
  {
    [MandatoryKey]
    public IDictionary<string, PropertyDefinition> Properties { get; set; }
  }
}
