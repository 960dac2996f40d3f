/*
 * Writes DeploymentDir/model/config.json for a local deployment from a StartupInfo. The JSON is
 * one indented object with a "Configuration" object, a "Constants" object and an "AdminPassword"
 * string.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace Zenranix.Modeler.Deployment
{
    public static class ConfigFileGenerator
    {
        public static void GenerateConfigFile(IProject project, StartupInfo info)
        {
            // File.CreateText truncates any existing config.json. The writers are disposed
            // inner-first, which flushes the JSON before the file closes.
            using (StreamWriter streamWriter = File.CreateText(Path.Combine(project.DeploymentDir, "model", "config.json")))
            {
                using (JsonTextWriter jsonWriter = new JsonTextWriter(streamWriter))
                {
                    jsonWriter.Formatting = Formatting.Indented;
                    WriteConfig(jsonWriter, info);
                }
            }
        }
        
        private static void WriteConfig(JsonWriter writer, StartupInfo info)
        {
            writer.WriteStartObject();
            WriteDictionary(writer, "Configuration", info.Configuration);
            WriteDictionary(writer, "Constants", info.Constants);
            writer.WritePropertyName("AdminPassword");
            // The secured password is converted to an ordinary string so it can be written as a
            // JSON string value.
            writer.WriteValue(info.AdminPassword.ToUnsecuredString());
            writer.WriteEndObject();
        }

        /// <summary>
        /// Each key/value pair becomes a string property of a nested object, so an empty dictionary
        /// yields "{}".
        /// </summary>
        private static void WriteDictionary(JsonWriter writer, string propertyName, Dictionary<string,string> dict)
        {
            writer.WritePropertyName(propertyName);
            writer.WriteStartObject();

            foreach (KeyValuePair<string, string> keyValue in dict)
            {
                writer.WritePropertyName(keyValue.Key);
                writer.WriteValue(keyValue.Value);
            }
            
            writer.WriteEndObject();
        }
    }
}
