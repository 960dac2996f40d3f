/*
 * Converts a JSON value from a web editor into a value for a cached storage property, choosing the
 * conversion from the property's element type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.WebEditors.Common;

namespace Zenranix.Modeler.WebEditors.Utility;

public static class ModelSerializationHelpers
{
    /// <summary>
    /// Checks run in order and the first match wins. JSON null gives null, and Location and
    /// Dimensions use their own converters. Types the type cache stores as strings go through the
    /// cache together with the owning object, and enums parse by member name. Anything else calls
    /// JsonNode.GetValue&lt;T&gt; through reflection, with T set to the element type.
    /// </summary>
    public static object? ConvertJsonToPropertyValue(ITypeCache typeCache, IStorageObject obj, ICachedProperty prop, JsonNode? value)
    {
        if (value is null)
        {
            return null;
        }
        
        if (prop.ElementType == typeof(Location)) 
        {
            return value.ToLocation();
        }
        
        if (prop.ElementType == typeof(Dimensions)) 
        {
            return value.ToDimensions();
        }

        if (typeCache.CanConvertType(prop.ElementType) && typeCache.GetConversionType(prop.ElementType) == ConversionType.String)
        {
            return typeCache.ConvertFromStorage(obj, prop.ElementType, value.GetValue<string>());
        }

        if (prop.ElementType.IsEnum)
        {
            return Enum.Parse(prop.ElementType, value.GetValue<string>());
        }

        return typeof(JsonNode).GetMethod(nameof(JsonNode.GetValue))!.MakeGenericMethod(prop.ElementType).Invoke(value, null);
    }
}
