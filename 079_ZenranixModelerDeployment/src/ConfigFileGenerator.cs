/*
 * Serializes a StartupInfo into an indented JSON file at model/config.json under the deployment
 * directory, with Configuration and Constants as nested string-valued objects and AdminPassword as
 * a plain string property.
 */
using System.Collections.Generic;
using System.IO;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment;

public static class ConfigFileGenerator
{
	public static void GenerateConfigFile(IProject project, StartupInfo info)
	{
		var file = Path.Combine(project.DeploymentDir, "model", "config.json");

		// File.CreateText replaces any existing config.json; the using declarations dispose the
		// writer and then the stream when the method ends, which flushes the JSON.
		using var output = File.CreateText(file);
		using var writer = new JsonTextWriter(output);
		writer.Formatting = Formatting.Indented;

		WriteConfig(writer, info);
	}

	private static void WriteConfig(JsonWriter writer, StartupInfo info)
	{
		writer.WriteStartObject();
		WriteDictionary(writer, "Configuration", info.Configuration);
		WriteDictionary(writer, "Constants", info.Constants);

		writer.WritePropertyName("AdminPassword");
		writer.WriteValue(info.AdminPassword.ToUnsecuredString());

		writer.WriteEndObject();
	}

	/// <summary>
	/// Writes propertyName and then an object whose members are the dictionary's pairs in
	/// enumeration order; an empty dictionary gives {}.
	/// </summary>
	private static void WriteDictionary(JsonWriter writer, string propertyName,
		Dictionary<string, string> dict)
	{
		writer.WritePropertyName(propertyName);
		writer.WriteStartObject();
		foreach (var kv in dict)
		{
			writer.WritePropertyName(kv.Key);
			writer.WriteValue(kv.Value);
		}

		writer.WriteEndObject();
	}
}
