/*
 * Serializes storage units and the objects inside them to JSON for the SDK, using the type cache
 * to find each class's SDK name and its saved contents properties. Write produces a single object
 * or an array of units. WriteObject emits the $ID, $Type and $Partial fields, and for storage
 * units it also adds container data and a nested contents object. WriteProperties walks the
 * properties, and WritePropertyValue picks the JSON form for each value, recursing into
 * WriteObject for nested objects. The onlyPublic flag limits output to IsPublic properties and is
 * passed down to every nested object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Json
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
            // Disposing the JsonTextWriter flushes it into the StringWriter, and
            // StringWriter.ToString still works after it is closed.
            var stringWriter = new StringWriter();

            using (var writer = new JsonTextWriter(stringWriter))
            {
                WriteObject(unit, onlyPublic, writer);
            }

            return stringWriter.ToString();
        }

        public string Write(ISet<(IStorageUnit unit, bool onlyPublic)> units)
        {
            var stringWriter = new StringWriter();

            using (var writer = new JsonTextWriter(stringWriter))
            {
                writer.WriteStartArray();

                foreach (var (unit, onlyPublic) in units)
                {
                    // skip the partial version when the full unit is written as well
                    if (onlyPublic && units.Contains((unit, false)))
                    {
                        continue;
                    }

                    WriteObject(unit, onlyPublic, writer);
                }

                writer.WriteEndArray();
            }

            return stringWriter.ToString();
        }

        [SuppressMessage("ReSharper", "CanBeReplacedWithTryCastAndCheckForNull")]
        [SuppressMessage("ReSharper", "MergeSequentialChecks")]
        internal void WriteObject(IStorageObject obj, bool onlyPublic, JsonTextWriter writer)
        {
            var cachedType = typeCache.GetCachedType(obj.GetType());
            var modelClassAttribute = (ModelClassAttribute)cachedType.Attribute;
            // Without an SDK name the object is skipped, except right after a property name.
            // There, skipping would leave the name with no value, so it throws instead. A
            // top-level skip makes Write return an empty string.
            if (modelClassAttribute?.SdkName == null)
            {
                if (writer.WriteState != WriteState.Property)
                {
                    return;
                }
                else
                {
                    throw new InvalidOperationException($"Attempt to write unsupported object {cachedType.Type} in json property value");
                }
            }

            writer.WriteStartObject();
            writer.WritePropertyName("$ID");
            writer.WriteValue(obj.ID.ToString());

            writer.WritePropertyName("$Type");
            writer.WriteValue(modelClassAttribute.SdkName);

            writer.WritePropertyName("$Partial");
            // $Partial records whether only public properties follow.
            writer.WriteValue(onlyPublic);

            var unit = obj as StorageUnit;
            if (unit != null)
            {
                writer.WritePropertyName("containerId");
                writer.WriteValue(unit.StorageContainer.ID.ToString());
                writer.WritePropertyName("containmentName");
                // A project's system module is given the containment name "modules". Other units
                // use the SDK name of the container property that holds them, or an empty string
                // if none is found.
                if (unit.StorageContainer is Projects.Project project && project.GetSystemModule() == unit)
                {
                    writer.WriteValue("modules");
                }
                else
                {
                    writer.WriteValue(typeCache.GetContainmentProperty(unit.StorageContainer, unit)?.Attribute.SdkName ?? "");
                }

                writer.WritePropertyName("contents");
                writer.WriteStartObject();

                WriteProperties(unit, cachedType, onlyPublic, writer);

                writer.WriteEndObject();
            }
            else
            {
                // Objects that are not storage units put their properties directly beside $ID and
                // $Type, while units nest them under contents.
                WriteProperties(obj, cachedType, onlyPublic, writer);
            }


            writer.WriteEndObject();
        }

        private void WriteProperties(IStorageObject obj, ICachedType cachedType, bool onlyPublic, JsonTextWriter writer)
        {
            // With onlyPublic set, only properties marked IsPublic are written; otherwise all
            // saved contents properties are.
            foreach (var cachedProperty in cachedType.GetProperties(StoragePropertyType.Contents, StorageMoment.Save, true))
            {
                // With onlyPublic false, every saved contents property is written.
                if (!onlyPublic || cachedProperty.Attribute.IsPublic)
                {
                    writer.WritePropertyName(cachedProperty.Attribute.SdkName);
                    object propertyValue = cachedProperty.Property.GetValue(obj);
                    if (cachedProperty.IsList)
                    {
                        writer.WriteStartArray();
                        // Each element goes through WritePropertyValue with the list's cached
                        // property, whose ElementType describes a single element.
                        foreach (object elementValue in (IList)propertyValue)
                        {
                            WritePropertyValue(elementValue, cachedProperty, onlyPublic, writer);
                        }

                        writer.WriteEndArray();
                    }
                    else
                    {
                        WritePropertyValue(propertyValue, cachedProperty, onlyPublic, writer);
                    }
                }
            }
        }

        [SuppressMessage("ReSharper", "UseStringInterpolation")]
        private void WritePropertyValue(object value, ICachedProperty property, bool onlyPublic, JsonTextWriter writer)
        {
            // Types known to the cache are storage objects. Null becomes JSON null, IsPrimitive
            // properties hold only a reference written as the target's ID, and all others are
            // written as nested objects.
            if (typeCache.HasType(property.ElementType))
            {
                if (value == null)
                {
                    writer.WriteNull();
                }
                else if (property.IsPrimitive)
                {
                    writer.WriteValue(((IStorageObject)value).ID.ToString());
                }
                else
                {
                    WriteObject((IStorageObject)value, onlyPublic, writer);
                }
            }
            else if (value is Location)
            {
                // Locations become {"x","y"} objects and dimensions become {"width","height"}
                // objects.
                Location location = (Location)value;
                writer.WriteStartObject();
                writer.WriteProperty("x", location.X);
                writer.WriteProperty("y", location.Y);
                writer.WriteEndObject();
            }
            else if (value is Dimensions)
            {
                Dimensions dimensions = (Dimensions)value;
                writer.WriteStartObject();
                writer.WriteProperty("width", dimensions.Width);
                writer.WriteProperty("height", dimensions.Height);
                writer.WriteEndObject();
            }
            else if (typeCache.CanConvertType(property.ElementType) && typeCache.GetConversionType(property.ElementType) == ConversionType.String)
            {
                // Types with a string conversion are written in their storage text form.
                writer.WriteValue(typeCache.ConvertToStorage(property.ElementType, value));
            }
            else if (property.ElementType.IsEnum)
            {
                // Enums are written by name, not by number.
                writer.WriteValue(value.ToString());
            }
            else
            {
                // Everything else is left to JsonTextWriter.WriteValue(object), which writes
                // strings, numbers and booleans directly and byte arrays as base64.
                writer.WriteValue(value);
            }
        }
    }
}
