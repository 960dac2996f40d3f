/*
 * Registers one schema per import or export mapping under a unique name, and later reports which
 * name and which exposed name a mapping was given. Names keeps the distinct names in registration
 * order, and OpenApiSchemas maps each name to the first schema stored under it. The per-mapping
 * dictionaries back the Find methods used when operations are generated.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.OpenApi
{
    public class SchemaCollection<TSchema>
    {
        public List<string> Names { get; } = new List<string>();

        public IDictionary<string, TSchema> OpenApiSchemas { get; } = new Dictionary<string, TSchema>();

        private readonly Dictionary<ExportMappingIdentifier, string> exportMappingNames =
            new Dictionary<ExportMappingIdentifier, string>();

        private readonly Dictionary<ImportMappingIdentifier, string> importMappingNames =
            new Dictionary<ImportMappingIdentifier, string>();

        private readonly Dictionary<Identifier, string> exposedNames = new Dictionary<Identifier, string>();


        public void Add(IExportMapping exportMapping, TSchema schema)
        {
            // Mappings without a schema or a schema name get no entry. Adding the same mapping
            // twice throws, because Dictionary.Add rejects a duplicate key.
            var name = RegisterName(exportMapping, schema);

            if (name != null)
            {
                exportMappingNames.Add(exportMapping.Identifier, name);
            }
        }

        public void Add(IImportMapping importMapping, TSchema schema)
        {
            var name = RegisterName(importMapping, schema);

            if (name != null)
            {
                importMappingNames.Add(importMapping.Identifier, name);
            }
        }

        private string RegisterName(IMappingDocument mapping, TSchema schema)
        {
            if (schema == null || mapping.SchemaName == null)
            {
                return null;
            }
            
            var name = DetermineName(mapping, schema);

            if (name != null)
            {
                // A name that is already present keeps its first schema. This happens when the
                // schemas print alike or when two mappings share a public name.
                if (!Names.Contains(name))
                {
                    Names.Add(name);
                    OpenApiSchemas.Add(name, schema);
                }
                
                exposedNames.Add(mapping.Identifier, mapping.MessageDefinition?.ExposedName);
            }

            return name;
        }

        private string DetermineName(IMappingDocument mapping, TSchema schema)
        {
            // A non-empty public name is used as it is, with no collision check.
            if (!string.IsNullOrEmpty(mapping.PublicName))
            {
                return  mapping.PublicName;
            }

            var name = mapping.SchemaName;
            var count = 2;

            // Example: if SchemaName Order is already taken by a schema that prints differently,
            // Order_2 is tried, then Order_3, until a free name or one holding a schema with the
            // same ToString text is found.
            while (OpenApiSchemas.TryGetValue(name, out var existingSchema))
            {
                if (schema.ToString() == existingSchema.ToString())
                {
                    return name;
                }

                name = $"{mapping.SchemaName}_{count++}";
            }

            return name;
        }

        public string FindName(ExportMappingIdentifier identifier)
        {
            return identifier == null ? null : exportMappingNames.GetOrDefault(identifier);
        }

        public string FindName(ImportMappingIdentifier identifier)
        {
            return identifier == null ? null : importMappingNames.GetOrDefault(identifier);
        }

        public string FindExposedName(Identifier identifier)
        {
            return identifier == null ? null : exposedNames.GetOrDefault(identifier);
        }
    }
}
