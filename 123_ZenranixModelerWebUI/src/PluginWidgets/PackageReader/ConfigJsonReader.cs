/*
 * Reads the "properties" object of a plugin config JSON into a dictionary of property definitions
 * keyed by property name. Read resolves the registry into a static field, and ReadProperties then
 * folds each child JSON property through ReadProperty. ReadProperty maps the "type" string to a
 * CLR type through the registry: composite types recurse into their own nested "properties", and
 * every other type is deserialized by Json.NET. ConfigJsonValidationError pairs a JSON path with a
 * message.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PackageReader
{
  internal static class ConfigJsonReader
  {
    private static IPropertyTypeRegistry propertyTypeRegistry;

    private const string PROPERTY_KEY = "properties";
    private const string TYPE_KEY = "type";

    public static IDictionary<string, PropertyDefinition> Read(JObject config)
    {
      // Set on every call because ReadProperty, reached only through this method, reads the static
      // field.
      propertyTypeRegistry = ServiceLocator.Resolve<IPropertyTypeRegistry>();
      var properties = config.Property(PROPERTY_KEY);
      if (properties == null)
        return new Dictionary<string, PropertyDefinition>();
      return ReadProperties(properties);
    }

    private static IDictionary<string, PropertyDefinition> ReadProperties(JProperty propertyObject) =>
      propertyObject.Value.Children().OfType<JProperty>().Aggregate(
        new Dictionary<string, PropertyDefinition>(),
        ReadProperty);

    private static Dictionary<string, PropertyDefinition> ReadProperty(
      Dictionary<string, PropertyDefinition> dictionary, JProperty property)
    {
      string name = property.Name;
      var propertyObject = (JObject) property.Value;
      var typeValue = propertyObject.Property(TYPE_KEY).Value.ToString();
      var propertyType = propertyTypeRegistry.GetPropertyType(typeValue);

      if (propertyType == typeof(CompositeType))
      {
        JProperty propertiesProperty = propertyObject.Property(PROPERTY_KEY);
        var value = new CompositeType
        {
          Properties = ReadProperties(propertiesProperty)
        };
        dictionary.Add(name, new PropertyDefinition(name, value));
      }
      else
      {
        // Populate fills members absent from the JSON with their [DefaultValue], so a numeric
        // entry without "minimum" gets Minimum 1 instead of 0.
        var value = JsonConvert.DeserializeObject(propertyObject.ToString(), propertyType, new JsonSerializerSettings
        {
          DefaultValueHandling = DefaultValueHandling.Populate
        });
        dictionary.Add(name, new PropertyDefinition(name, (PropertyType) value));
      }

      return dictionary;
    }
  }

  internal class ConfigJsonValidationError
  {
    public string JsonPath { get; }
    public string Message { get; }

    public ConfigJsonValidationError(string jsonPath, string message)
    {
      JsonPath = jsonPath;
      Message = message;
    }
  }
}
