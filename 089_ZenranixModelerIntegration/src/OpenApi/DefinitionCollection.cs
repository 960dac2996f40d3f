/*
 * Builds the named OpenAPI 2 schema definitions for export and import mappings. Each Add turns a
 * mapping into a JSON schema, picks a definition name and records it, so that later FindName calls
 * can map a mapping identifier back to that name. Names and OpenApiDefinitions hold one entry per
 * distinct name. A mapping with no schema or schema name gets no name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.OpenApi
{
	public class DefinitionCollection
	{
		public List<string> Names { get; } = new List<string>();

		public Definitions OpenApiDefinitions { get; } = new Definitions();

		private readonly Dictionary<ExportMappingIdentifier, string> exportMappingNames = new Dictionary<ExportMappingIdentifier, string>();

		private readonly Dictionary<ImportMappingIdentifier, string> importMappingNames = new Dictionary<ImportMappingIdentifier, string>();

		/// <summary>
		/// Keyed by mapping identifier; filled only when a mapping adds a new definition name.
		/// </summary>
		private readonly Dictionary<Identifier, string> exposedNames = new Dictionary<Identifier, string>();

		public void Add(IExportMapping exportMapping)
		{
			string text = RegisterName(exportMapping);
			if (text != null)
			{
				exportMappingNames.Add(exportMapping.Identifier, text);
			}
		}

		public void Add(IImportMapping importMapping)
		{
			string text = RegisterName(importMapping);
			if (text != null)
			{
				importMappingNames.Add(importMapping.Identifier, text);
			}
		}

		/// <summary>
		/// The XML name is added to the schema before naming, so the comparison in DetermineName
		/// includes it. If the chosen name is already registered, the existing definition is kept
		/// and the same name is still returned, so several mappings can share one definition.
		/// </summary>
		private string RegisterName(IMappingDocument mapping)
		{
			JSchema schema = mapping.JSchema(JsonSchemaVersion.OpenApi2);
			if (schema == null || mapping.SchemaName == null)
			{
				return null;
			}
			schema.AddXmlName(mapping.MessageDefinition?.ExposedItemName);
			string text = DetermineName(mapping, schema);
			if (text != null && !Names.Contains(text))
			{
				Names.Add(text);
				exposedNames.Add(mapping.Identifier, mapping.MessageDefinition?.ExposedName);
				OpenApiDefinitions.Add(text, schema);
			}
			return text;
		}

		/// <summary>
		/// A non-empty public name is used as is, without a collision check. Otherwise the schema
		/// name is tried, and a taken name is reused only when the stored schema's text equals this
		/// one. Each retry adds a suffix to the last candidate. If "Order" and "Order_2" both hold
		/// different schemas, the candidates are Order, Order_2 and then Order_2_3.
		/// </summary>
		private string DetermineName(IMappingDocument mapping, JSchema schema)
		{
			if (!string.IsNullOrEmpty(mapping.PublicName))
			{
				return mapping.PublicName;
			}
			string text = mapping.SchemaName;
			int num = 2;
			JSchema value;
			while (OpenApiDefinitions.TryGetValue(text, out value))
			{
				if (schema.ToString() == value.ToString())
				{
					return text;
				}
				text = $"{text}_{num++}";
			}
			return text;
		}

		/// <summary>
		/// A null identifier, or one that never got a name, yields null.
		/// </summary>
		public string FindName(ExportMappingIdentifier identifier)
		{
			if (!(identifier == null))
			{
				return exportMappingNames.GetOrDefault(identifier);
			}
			return null;
		}

		public string FindName(ImportMappingIdentifier identifier)
		{
			if (!(identifier == null))
			{
				return importMappingNames.GetOrDefault(identifier);
			}
			return null;
		}

		public string FindExposedName(Identifier identifier)
		{
			if (!(identifier == null))
			{
				return exposedNames.GetOrDefault(identifier);
			}
			return null;
		}
	}
}
