/*
 * Holds runtime operations in a public, thread-safe dictionary keyed by string, and writes them as
 * one JSON array to model/operations.json under the project's deployment directory. Generate
 * writes one object per stored operation: its id and type, its parameters as named string arrays,
 * its constants as string arrays or plain text, and its allowed user role sets as an array of
 * arrays of role identifier strings. The class itself never adds entries. Clear is the only thing
 * here that removes them, so entries stay across Generate calls until Clear runs.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.WebUI.Export.RuntimeOperationSchemas;

[Service]
public class RuntimeOperationGenerator(IFileSystem fileSystem) : IRuntimeOperationGenerator
{
    /// <summary>
    /// Generate reads only the values, so the string keys never appear in the written JSON.
    /// </summary>
    public ConcurrentDictionary<string, RuntimeOperation> RuntimeOperationsDictionary { get; } = new();

    /// <summary>
    /// A live view over the dictionary's values, with no ordering imposed here, so operations
    /// appear in the file in whatever order the dictionary enumerates them.
    /// </summary>
    public IEnumerable<RuntimeOperation> RuntimeOperations => RuntimeOperationsDictionary.Values;

    public void Clear()
    {
        RuntimeOperationsDictionary.Clear();
    }

    /// <summary>
    /// The project is used only to locate the output file. The whole array is built in memory
    /// first, so if serialization throws, no file is written.
    /// </summary>
    public void Generate(IProject project)
    {
        using StringWriter sw = new StringWriter();
        using JsonWriter writer = new JsonTextWriter(sw);

        writer.WriteStartArray();
        foreach (RuntimeOperation operation in RuntimeOperations)
        {
            writer.WriteStartObject();
            writer.WriteProperty("operationId", operation.OperationId);
            writer.WriteProperty("operationType", operation.OperationType);
            writer.WriteStartObjectProperty("parameters");
            foreach (var parameter in operation.Parameters)
            {
                (var name, IEnumerable<string> elements) = parameter;
                writer.WriteStartArrayProperty(name);
                foreach (string element in elements)
                {
                    writer.WriteValue(element);
                }
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
            writer.WriteStartObjectProperty("constants");
            foreach (var constant in operation.Constants)
            {
                (var name, var value) = constant;
                // Only a List<string> is written as a JSON array. Any other value, including other
                // collection types, is written as its ToString text.
                if (value is List<string> list)
                {
                    writer.WriteStartArrayProperty(name);
                    list.ForEach(writer.WriteValue);
                    writer.WriteEndArray();
                }
                else
                {
                    writer.WriteProperty(name, value.ToString());
                }
            }
            writer.WriteEndObject();

            // Each inner list is one role set, so two sets of roles A,B and C come out as
            // [["A","B"],["C"]].
            writer.WriteStartArrayProperty("allowedUserRoleSets");
            foreach (List<UserRoleIdentifier> userRoleIdentifierList in operation.AllowedUserRoleSets)
            {
                writer.WriteStartArray();

                userRoleIdentifierList
                    .Select(id => id.ToString())
                    .ForEach(writer.WriteValue);

                writer.WriteEndArray();
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }
        writer.WriteEndArray();

        // The file is written in one call, replacing any earlier content, for example at
        // DeploymentDir/model/operations.json.
        fileSystem.WriteAllText(GetRuntimeOperationsFilePath(project), sw.ToString());
    }

    private static string GetRuntimeOperationsFilePath(IProject project)
    {
        return Path.Combine(project.DeploymentDir, "model", "operations.json");
    }
}
