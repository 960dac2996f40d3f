/*
 * Builds lookup tables in the constructor by reflecting over its own assembly for every concrete
 * PropertyType subclass. The tables map a JSON type name to its field descriptions and to its CLR
 * type, and map each type to its value class and its form part class. Value and form part classes
 * are found by naming convention, so a missing partner class makes construction throw. The public
 * lookups index the dictionaries directly, so an unknown name throws KeyNotFoundException;
 * IsValidTypeName allows checking first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyFormParts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes.Attributes;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry
{
  [Service]
  internal class PropertyTypeRegistry : IPropertyTypeRegistry
  {
    /// <summary>
    /// The values are deferred Select queries, so each enumeration of a field list runs the
    /// reflection again.
    /// </summary>
    private IDictionary<string, IEnumerable<PropertyTypeField>> TypeFields { get; }
    private IDictionary<string, Type> NameToType { get; }
    private IDictionary<Type, Type> TypeToPropertyValue { get; }
    private IDictionary<Type, Type> TypeToFormPart { get; }

    public PropertyTypeRegistry()
    {
      // Only this assembly is scanned; property types defined elsewhere are never registered.
      var types = GetType().Assembly.GetTypes();
      var propertyTypes = types
        .Where(type => type.IsSubclassOf(typeof(PropertyType)) && !type.IsAbstract)
        .ToList();
      TypeFields = propertyTypes.Aggregate(
        new Dictionary<string, IEnumerable<PropertyTypeField>>(), (dictionary, type) =>
        {
          // Each public instance property becomes a field: Minimum on NumericType becomes
          // "minimum" with JSON type Number, and it is mandatory only when marked with
          // MandatoryKey.
          var fields =
            type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                .Select(info => new PropertyTypeField(info.Name.LowerCaseFirst(),
                                                      GetJsonDataType(info.PropertyType),
                                                      info.GetCustomAttributes(typeof(MandatoryKey), true).Any()));
          // Add throws if two classes produce the same name, for example a class ObjectType next
          // to CompositeType, which is named "object".
          dictionary.Add(GetName(type), fields);
          return dictionary;
        });
      NameToType = propertyTypes.Aggregate(new Dictionary<string, Type>(), (dictionary, type) =>
      {
        dictionary.Add(GetName(type), type);
        return dictionary;
      });
      var propertyValueTypes = types.Where(type => type.IsSubclassOf(typeof(PropertyValue)) && !type.IsAbstract);
      TypeToPropertyValue = propertyTypes.Aggregate(new Dictionary<Type, Type>(), (dictionary, type) =>
      {
        // NumericType becomes NumericValue; First throws InvalidOperationException if no such
        // value class exists.
        var expectedTypeName = new Regex("Type$").Replace(type.Name, "Value");
        dictionary.Add(type, propertyValueTypes.First(t => t.Name == expectedTypeName));
        return dictionary;
      });
      var propertyFormPartTypes = types.Where(type =>
        !type.IsAbstract && type.GetInterfaces().Any(i =>
          i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IPropertyFormPart<,>)));
      // CompositeType is skipped, so it needs no form part, and GetFormPart on a CompositeType
      // instance throws KeyNotFoundException.
      TypeToFormPart = propertyTypes
        .Where(type => type != typeof(CompositeType))
        .Aggregate(new Dictionary<Type, Type>(),
          (dictionary, type) =>
          {
            var expectedTypeName = new Regex("Type$").Replace(type.Name, "FormPart");
            dictionary.Add(type, propertyFormPartTypes.First(t => t.Name == expectedTypeName));
            return dictionary;
          });
    }

    public IEnumerable<string> GetTypeNames() => TypeFields.Keys;
    public bool IsValidTypeName(string typeName) => TypeFields.Keys.Contains(typeName);
    public IEnumerable<PropertyTypeField> GetFields(string typeName) => TypeFields[typeName];
    public Type GetPropertyType(string typeName) => NameToType[typeName];
    public Type GetValueType(PropertyType propertyType) => TypeToPropertyValue[propertyType.GetType()];
    public Type GetFormPart(PropertyType propertyType) => TypeToFormPart[propertyType.GetType()];

    /// <summary>
    /// CompositeType takes "object" from its attribute, and DynamicTextType loses its suffix and
    /// becomes "dynamicText".
    /// </summary>
    private static string GetName(Type type) => // normalize to lowerFirst and strip 'Type' at end
      ((type.GetCustomAttributes(typeof(PropertyTypeName), false)
          .FirstOrDefault() as PropertyTypeName)?.Name ??
       new Regex("Type$").Replace(type.Name, ""))
      .LowerCaseFirst();

    /// <summary>
    /// Generic types match only by exact definition: IDictionary&lt;string, PropertyDefinition&gt;
    /// gives Object, while IEnumerable&lt;EnumTypeItem&gt; matches nothing and falls through to
    /// Null.
    /// </summary>
    private static PropertyTypeField.ValueDataType GetJsonDataType(Type propertyType)
    {
      if (propertyType.IsGenericType)
      {
        var genericDefinition = propertyType.GetGenericTypeDefinition();
        if (genericDefinition == typeof(IDictionary<,>))
          return PropertyTypeField.ValueDataType.Object;
        if (genericDefinition == typeof(IList<>) || propertyType == typeof(Array))
          return PropertyTypeField.ValueDataType.Array;
      }
      if (propertyType == typeof(string))
        return PropertyTypeField.ValueDataType.String;
      if (propertyType == typeof(int) || propertyType == typeof(long))
        return PropertyTypeField.ValueDataType.Number;
      if (propertyType == typeof(float) || propertyType == typeof(double))
        return PropertyTypeField.ValueDataType.Fraction;
      if (propertyType == typeof(bool))
        return PropertyTypeField.ValueDataType.Boolean;
      return PropertyTypeField.ValueDataType.Null;
    }
  }
}
