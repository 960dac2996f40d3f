/*
 * Maps plugin widget property type names to their fields and their property .NET types. It also
 * maps a PropertyType to its value type and form part type, and validates type names.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry
{
    interface IPropertyTypeRegistry
    {
        IEnumerable<string> GetTypeNames();
        bool IsValidTypeName(string typeName);
        IEnumerable<PropertyTypeField> GetFields(string typeName);
        Type GetPropertyType(string typeName);
        Type GetValueType(PropertyType propertyType);
        Type GetFormPart(PropertyType propertyType);
    }
}
