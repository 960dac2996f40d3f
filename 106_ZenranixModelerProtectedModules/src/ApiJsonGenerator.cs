/*
 * Serializes a module and the storage units beneath it into indented JSON that describes its
 * public API. Generate sets up a JSON writer over a memory stream and writes a header holding a
 * fixed definition version and the modeler's display version. It then walks the object tree
 * through WriteJsonObjectAndNestedUnits, which reads each object's public properties from the type
 * cache and splits them into nested units and regular values. Regular values go into a contents
 * object. Each nested unit is written afterwards as its own element of the api array and points
 * back to its container by ID and containment name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Newtonsoft.Json;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.ProtectedModules
{
    [ServiceAttribute]
    internal class ApiJsonGenerator
        : IApiJsonGenerator
    {
        /// <summary>
        /// Written as the "version" field of every generated document; it describes the JSON
        /// layout, while the modeler's own version goes in "modelerVersion".
        /// </summary>
        private const string API_DEFINITION_VERSION = "0.5.0";
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly ITypeCache typeCache;

        public ApiJsonGenerator(IProtectedModuleApiGenerator apiGenerator, IModelerVersionProvider modelerVersionProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            // A single type cache serves every property lookup, metamodel-type check and storage
            // conversion below.
            typeCache = Zenranix.Modeler.Storage.Database.TypeCache;
        }

        public string Generate(Module module)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter streamWriter = new StreamWriter(ms))
                {
                    using (JsonTextWriter writer = new JsonTextWriter(streamWriter))
                    {
                        ConfigureWriter(writer);
                        WriteJsonModuleApi(module, writer);
                        // The StreamWriter buffers its output, so it must be flushed before the
                        // memory stream is rewound and read; otherwise the returned text can be
                        // partial or empty.
                        streamWriter.Flush();
                        // Rewinding makes the reader start at the first written byte and not at
                        // the end of the stream.
                        ms.Position = 0;
                        return GetJsonAsString(ms);
                    }
                }
            }
        }

        private static void ConfigureWriter(JsonTextWriter writer)
        {
            writer.Indentation = 2;
            writer.Formatting = Newtonsoft.Json.Formatting.Indented;
        }

        private void WriteJsonModuleApi(Module module, JsonWriter writer)
        {
            // The root object holds version, then modelerVersion, then an api array whose first
            // element is the module, followed by its nested units in depth-first order.
            writer.WriteStartObject();
            writer.WritePropertyName("version");
            writer.WriteValue(API_DEFINITION_VERSION);
            writer.WritePropertyName("modelerVersion");
            writer.WriteValue(modelerVersionProvider.GetDisplayVersion(false, true));
            writer.WriteStartArrayProperty("api");
            WriteJsonObjectAndNestedUnits(writer, module);
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        private static string GetJsonAsString(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }

        private void WriteJsonObjectAndNestedUnits(JsonWriter writer, IStorageObject obj, string containmentName = null)
        {
            var type = typeCache.GetCachedType(obj.GetType());
            // Only properties whose attribute is public are exported, and they are sorted by SDK
            // name so the JSON key order doesn't follow declaration order.
            List<ICachedProperty> exportedProperties = type.GetProperties(StoragePropertyType.All, StorageMoment.All, true)
                .Where(p => p.Attribute.IsPublic)
                .OrderBy(p => p.Attribute.SdkName)
                .ToList();

            // A public property without an SDK name would have no JSON key, so generation throws,
            // naming each such property by its storage name along with the owning type.
            var missingNames = exportedProperties.Where(p => p.Attribute.SdkName == null).ToList();
            if (missingNames.Any())
            {
                var propertyNames = string.Join(", ", missingNames.Select(p => p.Attribute.Name));
                throw new Exception($@"Missing SDK name in the metamodel for properties: {propertyNames} for type: {Description.Type(type)}");
            }

            IReadOnlyList<ICachedProperty> unitProperties = exportedProperties.Where(IsStorageUnitProperty).ToList();
            IReadOnlyList<ICachedProperty> regularProperties = exportedProperties.Where(p => !IsStorageUnitProperty(p)).ToList();

            // The object is closed before its units are written, so the units become later
            // siblings in the api array and are not nested JSON; for a module with units A and B,
            // where A holds unit C, the array order is module, A, C, B.
            WriteJsonObject(writer, obj, containmentName, type, regularProperties);
            WriteNestedUnits(writer, obj, unitProperties);
        }

        private static bool IsStorageUnitProperty(ICachedProperty property)
        {
            // Primitive metamodel properties are written only as IDs (see
            // WriteMetamodelObjectProperty), so a unit-typed primitive property stays regular;
            // only non-primitive unit-typed properties are split out.
            return !property.IsPrimitive && typeof(IStorageUnit).IsAssignableFrom(property.ElementType);
        }

        private void WriteJsonObject(JsonWriter writer, IStorageObject obj, string containmentName, ICachedType type, IEnumerable<ICachedProperty> regularProperties)
        {
            writer.WriteStartObject();
            // Every object begins with $ID and $Type, then the container fields when present, then
            // contents.
            WriteIDAndType(writer, type, obj);
            WriteContainmentInfoForUnit(writer, obj, containmentName);
            WriteContents(writer, obj, regularProperties);
            writer.WriteEndObject();
        }

        private static void WriteIDAndType(JsonWriter writer, ICachedType type, IStorageObject obj)
        {
            writer.WritePropertyName("$ID");
            writer.WriteValue(GetObjectId(obj));
            writer.WritePropertyName("$Type");
            writer.WriteValue(type.Attribute.QualifiedName);
        }

        private static void WriteContainmentInfoForUnit(JsonWriter writer, IStorageObject obj, string containmentName)
        {
            // The root call passes no containment name, so the top-level module gets no container
            // fields.
            if (obj is not IStorageUnit unit || containmentName == null)
            {
                return;
            }

            writer.WritePropertyName("ContainerID".LowerCaseFirst());
            // A null container is written as the Guid.Empty string, through GetObjectId.
            writer.WriteValue(GetObjectId(unit.StorageContainer));
            writer.WritePropertyName("ContainmentName".LowerCaseFirst());
            writer.WriteValue(containmentName);
        }

        private void WriteContents(JsonWriter writer, IStorageObject obj, IEnumerable<ICachedProperty> regularProperties)
        {
            writer.WriteStartObjectProperty("contents");
            foreach (ICachedProperty prop in regularProperties)
            {
                var value = prop.Property.GetValue(obj, null);
                // A list becomes a JSON array, and each element is written with the same property
                // descriptor, so the element type decides how it is converted.
                if (prop.IsList)
                {
                    var list = ((IList)value).ThrowIfNull();
                    writer.WritePropertyName(prop.Attribute.SdkName);
                    writer.WriteStartArray();
                    foreach (object elem in list)
                        WriteJsonValue(writer, prop, elem);
                    writer.WriteEndArray();
                }
                else
                {
                    writer.WritePropertyName(prop.Attribute.SdkName);
                    WriteJsonValue(writer, prop, value);
                }
            }
            writer.WriteEndObject();
        }

        private void WriteNestedUnits(JsonWriter writer, IStorageObject obj, IEnumerable<ICachedProperty> unitProperties)
        {
            foreach (ICachedProperty prop in unitProperties)
            {
                var value = prop.Property.GetValue(obj, null);
                if (prop.IsList)
                {
                    // Every unit in a list property recurses with the property's SDK name as its
                    // containment name; a single unit value is handled the same way below.
                    var list = ((IList)value).ThrowIfNull();
                    foreach (IStorageUnit elem in list)
                        WriteJsonObjectAndNestedUnits(writer, elem, prop.Attribute.SdkName);
                }
                else
                {
                    WriteJsonObjectAndNestedUnits(writer, (IStorageUnit)value, prop.Attribute.SdkName);
                }
            }
        }

        private static string GetObjectId(IStorageObject obj)
        {
            // Null maps to the Guid.Empty string, so references and container IDs are always
            // written as strings.
            return (obj != null ? obj.ID : Guid.Empty).ToString();
        }

        private void WriteJsonValue(JsonWriter writer, ICachedProperty prop, object value)
        {
            // Element types that the type cache knows are model objects, and they skip value
            // conversion entirely.
            if (IsMetamodelObject(prop))
            {
                WriteMetamodelObjectProperty(writer, prop, value);
                return;
            }
            var jsonValue = ConvertToJsonValue(prop, value);
            switch (jsonValue)
            {
                case null:
                    writer.WriteNull();
                    break;
                case byte[] bytes:
                    writer.WriteValue(Convert.ToBase64String(bytes));
                    break;
                default:
                    writer.WriteValue(jsonValue);
                    break;
            }
        }

        private void WriteMetamodelObjectProperty(JsonWriter writer, ICachedProperty prop, object value)
        {
            // A primitive property is a reference, so only its ID is written, and a null reference
            // becomes the Guid.Empty string; a non-primitive null becomes JSON null; otherwise the
            // object is written inline as a full object, with the SDK name as its containment
            // name.
            if (prop.IsPrimitive)
            {
                writer.WriteValue(GetObjectId((IStorageObject)value));
            }
            else if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                WriteJsonObjectAndNestedUnits(writer, (IStorageObject)value, prop.Attribute.SdkName);
            }
        }

        private bool IsMetamodelObject(ICachedProperty prop)
        {
            return typeCache.HasType(prop.ElementType);
        }


        /// <summary>
        /// The cases are tried in order and the first one that matches wins; any value that matches
        /// none passes through unchanged apart from the checks below.
        /// </summary>
        private object ConvertToJsonValue(ICachedProperty prop, object value)
        {
            object jsonValue = value;
            // This tests the runtime value and not the declared element type.
            if (value is Guid)
            {
                jsonValue = ((Guid)value).ToString();
            }
            else if (typeCache.CanConvertType(prop.ElementType))
            {
                jsonValue = typeCache.ConvertToStorage(prop.ElementType, value);
            }
            else if (prop.ElementType.IsEnum)
            {
                jsonValue = value.ToString();
            }
            else
            {
                if (prop.ElementType == typeof(DateTime))
                {
                    var dateTime = (DateTime)value;
                    // Only UTC timestamps are accepted; a DateTime of kind Local or Unspecified
                    // throws rather than being written as an ambiguous value.
                    if (dateTime.Kind != DateTimeKind.Utc)
                    {
                        throw new InvalidOperationException($@"Non-UTC DateTime value found in property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                    }
                }

                if (value == null)
                {
                    // Null is allowed only for strings and is written as "", so a null string
                    // property never appears as JSON null.
                    if (prop.ElementType != typeof(string))
                    {
                        throw new InvalidOperationException($@"Null value found in primitive property '{prop.Property.Name}' of object of type '{prop.Property.DeclaringType?.FullName}'.");
                    }
                    jsonValue = "";
                }
            }

            return jsonValue;
        }
    }
}
