/*
 * Produces the SDK JSON form of model units. Each Write call wraps a Utf8JsonWriter around a
 * memory stream, writes one unit or an array of units, and returns the stream's text. WriteObject
 * writes a header of $-prefixed metadata for each object, then hands the content to the base
 * class's WriteProperties, which calls back into WriteObject for nested objects. SdkWriterOptions,
 * fixed at construction, switch on the optional $Partial and $QualifiedName fields, choose the
 * names of the container fields, and decide whether unit contents sit in a nested "contents"
 * object or directly in the unit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Web;
using Zenranix.Modeler.WebEditors.Model;
using Module = Zenranix.Modeler.Projects.Module;

namespace Zenranix.Modeler.WebEditors.SdkEditors;

public class SdkWriter : AbstractModelJsonWriter
{
    private readonly SdkWriterOptions options;

    public SdkWriter(ITypeCache typeCache, SdkWriterOptions options) : base(typeCache)
    {
        this.options = options;
    }

    public string Write(ModelDependency dependency)
    {
        var memoryStream = new MemoryStream();
        // The writer is disposed before the stream is read, so its buffered output has been
        // flushed into the stream.
        using (var writer = new Utf8JsonWriter(memoryStream))
        {
            WriteObject(dependency.Unit, dependency, writer);
        }

        return memoryStream.GetStringContent();
    }

    /// <summary>
    /// Each unit is filtered by its own dependency, giving one array element for each dependency
    /// whose unit type has an SDK name.
    /// </summary>
    public string Write(ICollection<ModelDependency> modelDependencies)
    {
        var memoryStream = new MemoryStream();
        using (var writer = new Utf8JsonWriter(memoryStream))
        {
            writer.WriteStartArray();
            foreach (var modelDependency in modelDependencies)
            {
                WriteObject(modelDependency.Unit, modelDependency, writer);
            }

            writer.WriteEndArray();
        }

        return memoryStream.GetStringContent();
    }

    public override void WriteObject(IStorageObject obj, ModelDependency dependency, Utf8JsonWriter writer)
    {
        var cachedType = typeCache.GetCachedType(obj.GetType());
        // Types with no SDK name are not written. After a property name, skipping would leave the
        // name without a value and break the JSON, so that case throws; at top level or inside an
        // array the object is simply left out.
        if (cachedType.Attribute is not { SdkName: not null })
        {
            if (GetCurrentState(writer) == JsonTokenType.PropertyName)
            {
                throw new InvalidOperationException($"Attempt to write unsupported object {cachedType.Type} in json property value");
            }
            return; 
        }
        
        
        writer.WriteStartObject();
        writer.WritePropertyName("$ID");
        writer.WriteStringValue(obj.ID.ToString());
        writer.WritePropertyName("$Type");
        writer.WriteStringValue(cachedType.Attribute.SdkName);
        // $Partial carries the dependency's OnlyPublic flag.
        if (options.IncludePartialProperty)
        {
            writer.WritePropertyName("$Partial");
            writer.WriteBooleanValue(dependency.OnlyPublic);            
        }
        
        if (options.IncludeQualifiedName && obj is IIdentifiable identifiable)
        {
            writer.WritePropertyName("$QualifiedName");
            writer.WriteStringValue(identifiable.Identifier.FullName);   
        }

        if (obj is StorageUnit unit)
        {
            writer.WritePropertyName(options.UseSpecialPropertyNamesForContainerInfo ? "$ContainerID" : "containerId");
            // A unit with no container gets a JSON null here.
            writer.WriteStringValue(unit.StorageContainer?.ID.ToString());
            writer.WritePropertyName(options.UseSpecialPropertyNamesForContainerInfo ? "$ContainerProperty" : "containmentName");
            // Modules always report the containment "modules"; other units report the SDK name of
            // the container property holding them, or an empty string when the cache finds none.
            if (unit is Module)
            {
                writer.WriteStringValue("modules");
            }
            else
            {
                var containmentName = typeCache.GetContainmentProperty(unit.StorageContainer, unit)?.Attribute.SdkName ?? "";
                writer.WriteStringValue(containmentName);
            }

            // With every option off, a unit comes out as
            // {"$ID":…,"$Type":…,"containerId":…,"containmentName":…,"contents":{…}}; flattening
            // puts the content pairs beside the header fields instead.
            if (options.FlattenUnitContentsIntoUnitObject)
            {
                WriteProperties(unit, cachedType, dependency, writer);
            }
            else
            {
                writer.WritePropertyName("contents");
                writer.WriteStartObject();
                WriteProperties(unit, cachedType, dependency, writer);
                writer.WriteEndObject();    
            }
        }
        else
        {
            WriteProperties(obj, cachedType, dependency, writer);
        }

        writer.WriteEndObject();
    }
    
    /// <summary>
    /// Reads the writer's last token through a non-public instance field named TokenType; when no
    /// such field exists the result is null, and the check in WriteObject does not throw.
    /// </summary>
    private static JsonTokenType? GetCurrentState(Utf8JsonWriter writer)
    {
        return writer.GetType().GetField("TokenType", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(writer) as JsonTokenType?;
    }
}
