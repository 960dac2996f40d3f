/*
 * Turns a storage object tree into a JSON string, writing each object's ID and qualified type name
 * followed by its storage properties. In deploy mode it writes the deploy-time contents properties
 * in cached order. Otherwise it writes save-time properties, either database attributes only or
 * all properties when contained units are requested, sorted by name. Values are normalized before
 * writing: references become ID bytes, nested objects recurse, enums become names, ints widen to
 * 64 bits and DateTimes must be UTC. Lists written outside deploy mode carry a leading list-type
 * marker, which the loader skips when it reads them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Text;
using Zenranix.Common;
using Newtonsoft.Json;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.Storage.Operations
{
    internal class JsonUnitWriter
    {
        private readonly ITypeCache typeCache;
        private readonly bool isDeploy;
        private readonly bool writeContainedUnits;

        public JsonUnitWriter(ITypeCache typeCache, bool isDeploy, bool writeContainedUnits = false)
        {
            this.typeCache = typeCache;
            this.isDeploy = isDeploy;
            this.writeContainedUnits = writeContainedUnits;
        }

        [UsedImplicitly]
        public string GenerateJsonContents(IStorageUnit unit)
        {
            var builder = new StringBuilder();
            using (var writer = new JsonTextWriter(new StringWriter(builder)))
            {
                WriteJson(writer, unit);
            }
            return builder.ToString();
        }

        private void WriteJson(JsonWriter writer, IStorageUnit unit)
        {
            WriteJsonObject(writer, unit);
        }

        private void WriteJsonObject(JsonWriter writer, IStorageObject obj)
        {
            var type = typeCache.GetCachedType(obj.GetType());

            writer.WriteStartObject();
            WriteIDAndType(writer, type, obj);
            var properties = isDeploy
                ? type.GetProperties(StoragePropertyType.Contents, StorageMoment.Deploy)
                : type.GetProperties(writeContainedUnits ? StoragePropertyType.All : StoragePropertyType.DatabaseAttribute, StorageMoment.Save).OrderBy(p => p.Attribute.Name);
            foreach (var prop in properties)
            {
                writer.WritePropertyName(prop.Attribute.Name);
                var value = prop.Property.GetValue(obj, null);
                if (prop.IsList)
                {
                    writer.WriteStartArray();
                    if (!isDeploy)
                    {
                        // The first array element is the list kind rather than a value, and
                        // readers must skip it, as UnitContentsLoader does by starting at index 1.
                        writer.WriteValue(GetListType(prop));
                    }
                    foreach (var val in (IList)value)
                    {
                        WriteJsonValue(writer, prop, val);
                    }
                    writer.WriteEndArray();
                }
                else
                    WriteJsonValue(writer, prop, value);
            }
            writer.WriteEndObject();
        }

        private static void WriteIDAndType(JsonWriter writer, ICachedType type, IStorageObject obj)
        {
            writer.WritePropertyName("$ID");
            writer.WriteValue(GetObjectId(obj));
            writer.WritePropertyName("$Type");
            writer.WriteValue(type.Attribute.QualifiedName);
        }

        private static byte[] GetObjectId(IStorageObject obj)
        {
            // A null object is written as the bytes of Guid.Empty, which the loader maps back to
            // null.
            return (obj?.ID ?? Guid.Empty).ToByteArray();
        }

        private static StorageListType GetListType(ICachedProperty listProperty)
        {
            if (listProperty.IsPrimitive)
            {
                return StorageListType.Primitive;
            }
            // Non-primitive lists are marked mergeable or not according to the property's
            // attribute.
            return listProperty.Attribute.Mergeable ? StorageListType.ObjectMergeable : StorageListType.Object;
        }

        private void WriteJsonValue(JsonWriter writer, ICachedProperty prop, object value)
        {
            // Element types known to the type cache are storage objects: a primitive property
            // holds a reference and is stored as the target's ID, while anything else is written
            // inline as a nested object.
            if (this.typeCache.HasType(prop.ElementType))
            {
                if (prop.IsPrimitive)
                {
                    writer.WriteValue(GetObjectId((IStorageObject)value));
                    return;
                }
                if (value == null)
                {
                    writer.WriteNull();
                    return;
                }

                this.WriteJsonObject(writer, (IStorageObject)value);
                return;
            }
            if (typeCache.CanConvertType(prop.ElementType))
            {
                value = typeCache.ConvertToStorage(prop.ElementType, value);
            }
            else if (prop.ElementType.IsEnum)
            {
                value = value.ToString();
            }
            else if (prop.ElementType == typeof(int))
            {
                // Ints are widened so they are written as 64-bit numbers; 7 is written as 7L, and
                // the loader narrows it back to Int32.
                value = Convert.ToInt64(value);
            }
            else if (prop.ElementType == typeof(DateTime))
            {
                var dateTime = (DateTime)value;
                if (dateTime.Kind != DateTimeKind.Utc)
                {
                    // Local and Unspecified kinds are rejected, and a UTC value is written
                    // unchanged.
                    throw new InvalidOperationException($"Non-UTC DateTime value found in property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                }
            }

            if (value == null)
            {
                // A null string is stored as an empty string, so it loads back as "" rather than
                // null; any other null primitive is an error.
                if (prop.ElementType == typeof(string))
                {
                    value = "";
                }
                else
                {
                    throw new InvalidOperationException($"Null value found in primitive property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                }
            }

            writer.WriteValue(value);
        }
    }
}
