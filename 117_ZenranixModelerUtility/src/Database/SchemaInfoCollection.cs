/*
 * Database-level container, named by the caller, that holds schemas in a dictionary keyed by the
 * lowercased name, so lookups and additions ignore case. Schemas returns a new list sorted by name
 * on each call. The default schema name is stored as given, and GetDefaultSchemaInfo resolves it
 * the same way as any other name.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Database
{
    public class SchemaInfoCollection : ObjectInfo
    {
        private readonly string defaultSchemaName;
        private readonly Dictionary<string, SchemaInfo> schemas;


        public SchemaInfoCollection (string name, string defaultSchemaName)
            : base(name)
        {
            this.defaultSchemaName = defaultSchemaName;
            this.schemas = new Dictionary<string, SchemaInfo>();
        }


        /// <summary>
        /// Gets the name of the default schema.
        /// </summary>
        /// <value>The name of the default schema.</value>
        public string DefaultSchemaName
        {
            get { return this.defaultSchemaName; }
        }

        /// <summary>
        /// Gets the schemas in this collection.
        /// </summary>
        /// <value>The schemas.</value>
        public IEnumerable<SchemaInfo> Schemas
        {
            get
            {
                // Sort
                var list = new List<SchemaInfo>(this.schemas.Values);
                // Culture-sensitive sort by the names as stored, so case does not decide order
                // first.
                list.Sort((a, b) => a.Name.CompareTo(b.Name));
                
                return list;
            }
        }
        

        public void AddSchemaInfo(SchemaInfo schemaInfo)
        {
            // A schema whose name differs only in case replaces the earlier entry.
            this.schemas[schemaInfo.Name.ToLowerInvariant()] = schemaInfo;
        }


        /// <summary>
        /// This creates and adds an empty default schema when none exists. Example: after a failed
        /// SQL Server schema read, this returns a new empty "dbo", which then also appears in
        /// Schemas.
        /// </summary>
        public SchemaInfo GetDefaultSchemaInfo()
        {
            return FindOrCreateSchemaInfo(this.defaultSchemaName);
        }

        public SchemaInfo FindSchemaInfo(string schemaName)
        {
            SchemaInfo schemaInfo;
            this.schemas.TryGetValue(schemaName.ToLowerInvariant(), out schemaInfo);
            return schemaInfo;
        }
        
        public SchemaInfo FindOrCreateSchemaInfo(string schemaName)
        {
            SchemaInfo schemaInfo;
            this.schemas.TryGetValue(schemaName.ToLowerInvariant(), out schemaInfo);

            if (schemaInfo == null)
            {
                schemaInfo = new SchemaInfo(schemaName);
                this.AddSchemaInfo(schemaInfo);
            }
            
            return schemaInfo;
        }
    }
}
