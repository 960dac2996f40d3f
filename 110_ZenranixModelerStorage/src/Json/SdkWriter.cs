/*
 * Serializes storage objects to JSON text with Newtonsoft's JsonTextWriter, using metadata from
 * the type cache. Each Write overload builds a string-backed writer for one unit or an array of
 * units and passes each to WriteObject. WriteObject emits an envelope with $ID and $Type, plus
 * container details for units. WriteProperties then walks the cached content properties, and
 * WritePropertyValue picks a representation for each value, recursing into WriteObject for nested
 * objects. The onlyPublic flag is passed down every call, so nested objects are filtered the same
 * way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Storage.Caches;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Storage.Json
{
    public class SdkWriter
    {
        private readonly ITypeCache typeCache;

        public SdkWriter(ITypeCache typeCache)
        {
            this.typeCache = typeCache;
        }

        public string Write(IStorageUnit unit, bool onlyPublic)
        {
            StringWriter stringWriter = new StringWriter();

            // Disposing the JSON writer before ToString flushes any buffered output into
            // stringWriter.
            using (JsonTextWriter writer = new JsonTextWriter(stringWriter))
            {
                WriteObject(unit, onlyPublic, writer);
            }

            return stringWriter.ToString();
        }

        public string Write(IEnumerable<IStorageUnit> units, bool onlyPublic)
        {
            StringWriter stringWriter = new StringWriter();

            using (JsonTextWriter writer = new JsonTextWriter(stringWriter))
            {
                writer.WriteStartArray();

                foreach (IStorageUnit unit in units)
                    WriteObject(unit, onlyPublic, writer);

                writer.WriteEndArray();
            }

            return stringWriter.ToString();
        }

        internal void WriteObject(IStorageObject obj, bool onlyPublic, JsonTextWriter writer)
        {
            // Fetch the storage unit attribute
            ICachedType cachedType = typeCache.GetCachedType(obj.GetType());
            var attribute = (ModelClassAttribute) cachedType.Attribute;

            // An object whose class attribute is missing or has no SDK name produces no JSON at
            // all.
            if (attribute?.SdkName == null)
            {
                // Once a property name has been written, returning without a value would leave
                // invalid JSON, so this throws instead. Inside an array or at top level, the
                // object is simply omitted.
                if (writer.WriteState == WriteState.Property)
                    throw new InvalidOperationException(string.Format("Attempt to write unsupported object {0} in json property value", cachedType.Type));

                return;
            }

            writer.WriteStartObject();

            writer.WritePropertyName("$ID");
            writer.WriteValue(obj.ID.ToString());

            writer.WritePropertyName("$Type");
            writer.WriteValue(attribute.SdkName);

            // For units, also write the contents property
            if (obj is StorageUnit unit)
            {
                writer.WritePropertyName("containerId");
                // With no container, WriteValue receives a null string and writes a JSON null.
                writer.WriteValue(unit.StorageContainer?.ID.ToString());

                writer.WritePropertyName("containmentName");
                // An empty string, rather than null, marks a unit with no containment property.
                writer.WriteValue(typeCache.GetContainmentProperty(unit.StorageContainer, unit)?.Attribute.SdkName ?? "");

                writer.WritePropertyName("contents");

                writer.WriteStartObject();

                // For units, the properties are nested inside "contents" instead of sitting beside
                // $ID and $Type.
                WriteProperties(unit, cachedType, onlyPublic, writer);

                writer.WriteEndObject();
            }
            else
            {
                WriteProperties(obj, cachedType, onlyPublic, writer);
            }

            writer.WriteEndObject();
        }

        private void WriteProperties(IStorageObject obj, ICachedType cachedType, bool onlyPublic, JsonTextWriter writer)
        {
            foreach (ICachedProperty cachedProperty in cachedType.GetProperties(StoragePropertyType.Contents, StorageMoment.Save, true))
            {
                // With onlyPublic set, non-public properties are dropped, including their property
                // name.
                if (onlyPublic && !cachedProperty.Attribute.IsPublic)
                    continue;

                writer.WritePropertyName(cachedProperty.Attribute.SdkName);

                object value = cachedProperty.Property.GetValue(obj);

                if (cachedProperty.IsList)
                {
                    writer.WriteStartArray();

                    // A null list value would fail here, since the cast is not null-checked before
                    // the loop.
                    foreach (object entry in (IList) value)
                        WritePropertyValue(entry, cachedProperty, onlyPublic, writer);

                    writer.WriteEndArray();
                }
                else
                {
                    WritePropertyValue(value, cachedProperty, onlyPublic, writer);
                }
            }
        }

        private void WritePropertyValue(object value, ICachedProperty property, bool onlyPublic, JsonTextWriter writer)
        {
            // Values whose element type the cache knows are storage objects. Null becomes JSON
            // null, primitive properties store only the referenced object's ID, and the rest are
            // written in full.
            if (typeCache.HasType(property.ElementType))
            {
                if (value == null)
                {
                    writer.WriteNull();
                }
                else if (property.IsPrimitive)
                {
                    writer.WriteValue(((IStorageObject) value).ID.ToString());
                }
                else
                {
                    WriteObject((IStorageObject) value, onlyPublic, writer);
                }
            }
            else if (typeCache.CanConvertType(property.ElementType) && typeCache.GetConversionType(property.ElementType) == ConversionType.String)
            {
                writer.WriteValue(typeCache.ConvertToStorage(property.ElementType, value));
            }
            else if (property.ElementType.IsEnum)
            {
                // Enums are written by their name rather than their numeric value.
                writer.WriteValue(value.ToString());
            }
            else
            {
                // Anything else is handed to JsonTextWriter as is.
                writer.WriteValue(value);
            }
        }
    }
}
