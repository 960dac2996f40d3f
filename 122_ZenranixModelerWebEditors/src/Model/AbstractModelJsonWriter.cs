/*
 * Turns storage objects into JSON by reflecting over the saved content properties of each object's
 * cached type and writing each property under its SDK name. Subclasses supply WriteObject, which
 * writes an object's envelope and calls WriteProperties. WritePropertyValue calls WriteObject
 * again for nested storage objects, so the two recurse down the object tree. The ModelDependency
 * passed through every call decides which properties and list elements are written. The shared
 * type cache decides how each value is encoded.
 */
using System.Collections;
using System.Text.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

public abstract class AbstractModelJsonWriter
{
    /// <summary>
    /// Shared with subclasses; for every property written it answers whether a type is known to the
    /// cache and how values of that type convert.
    /// </summary>
    protected readonly ITypeCache typeCache;

    /// <summary>
    /// Called both for top-level objects and from WritePropertyValue right after a property name
    /// has been written, so in that position it must produce a complete value.
    /// </summary>
    public abstract void WriteObject(IStorageObject obj, ModelDependency dependency, Utf8JsonWriter writer);

    protected AbstractModelJsonWriter(ITypeCache typeCache)
    {
        this.typeCache = typeCache;
    }

    /// <summary>
    /// Writes only name/value pairs into whatever object the caller has opened; it neither starts
    /// nor ends an object.
    /// </summary>
    protected void WriteProperties(IStorageObject obj, ICachedType cachedType, ModelDependency dependency, Utf8JsonWriter writer)
    {
        foreach (var property in cachedType.GetProperties(StoragePropertyType.Contents, StorageMoment.Save, true))
        {
            // An unmatched property is dropped whole, name included, so the JSON holds no
            // placeholder for it.
            if (!dependency.MatchProperty(property))
            {
                continue;
            }

            writer.WritePropertyName(property.Attribute.SdkName);
            var value = property.Property.GetValue(obj);
            if (property.IsList)
            {
                writer.WriteStartArray();
                // Checked once per list: only elements of cache-known types can be filtered by the
                // dependency, and elements of any other kind are all written.
                var hasType = typeCache.HasType(property.ElementType);
                foreach (var element in (IList)value)
                {
                    // A filtered-out element leaves no entry, so the array can be shorter than the
                    // list.
                    if (hasType && element is IStorageObject elementObj && !dependency.MatchObject(elementObj))
                    {
                        continue;
                    }
                    WritePropertyValue(element, property, dependency, writer);
                }

                writer.WriteEndArray();
            }
            else
            {
                WritePropertyValue(value, property, dependency, writer);
            }
        }
    }

    /// <summary>
    /// Tries the encodings in a fixed order and uses the first one that applies; the conversion
    /// check comes before the enum check, so an enum type with a string conversion goes through the
    /// converter.
    /// </summary>
    private void WritePropertyValue(object? value, ICachedProperty property, ModelDependency dependency, Utf8JsonWriter writer)
    {
        if (typeCache.HasType(property.ElementType))
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // A primitive storage-typed property holds a reference, so only the target's ID is
            // written, as a string, instead of the embedded object.
            if (property.IsPrimitive)
            {
                writer.WriteStringValue(((IStorageObject)value).ID.ToString());
                return;
            }

            // Embedded objects recurse into the subclass's envelope writing.
            WriteObject((IStorageObject)value, dependency, writer);

            return;
        }

        if (value is Location location)
        {
            writer.WriteStartObject();
            writer.WriteNumber("x", location.X);
            writer.WriteNumber("y", location.Y);
            writer.WriteEndObject();
            return;
        }

        if (value is Dimensions dimensions)
        {
            writer.WriteStartObject();
            writer.WriteNumber("width", dimensions.Width);
            writer.WriteNumber("height", dimensions.Height);
            writer.WriteEndObject();
            return;
        }

        if (typeCache.CanConvertType(property.ElementType) && typeCache.GetConversionType(property.ElementType) == ConversionType.String)
        {
            // Property is String-backed: convert to string value and write to stream
            var convertedValue = typeCache.ConvertToStorage(property.ElementType, value);
            writer.WriteValue(convertedValue);
            return;
        }

        if (property.ElementType.IsEnum)
        {
            // An enum is written as its member name rather than its numeric value.
            writer.WriteStringValue(value.ToString());
            return;
        }

        writer.WriteValue(value);
    }
}

/// <summary>
/// Utf8JsonWriter has no WriteValue for a value of any type, which the writer above calls for
/// converted and plain property values: the value is written as the web editors' serializer
/// writes it (a string, number, boolean or null for the primitive values that reach it).
/// </summary>
internal static class Utf8JsonWriterValueExtensions
{
    public static void WriteValue(this Utf8JsonWriter writer, object? value)
    {
        Zenranix.Modeler.Utility.Web.WebJsonSerializer.Serialize(writer, value);
    }
}
