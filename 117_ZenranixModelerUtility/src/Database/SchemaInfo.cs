/*
 * Holds a schema's tables in a dictionary keyed by the lowercased name, so adding and finding
 * ignore case while each TableInfo keeps the casing it was created with; Tables returns a new list
 * sorted by name on each call.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Database
{
    public class SchemaInfo : ObjectInfo
    {
        private readonly Dictionary<string, TableInfo> tables;
        
        public SchemaInfo (string name)
            : base(name)
        {
            this.tables = new Dictionary<string, TableInfo>();
        }


        /// <summary>
        /// Gets the tables in this schema.
        /// </summary>
        /// <value>The tables.</value>
        public IEnumerable<TableInfo> Tables
        {
            get
            {
                // Sort
                var list = new List<TableInfo>(this.tables.Values);
                // CompareTo is culture-sensitive, so "orders" sorts before "Products" even though
                // 'P' comes before 'o' in ordinal order.
                list.Sort((a, b) => a.Name.CompareTo(b.Name));
                
                return list;
            }
        }


        public void AddTableInfo(TableInfo tableInfo)
        {
            // A table whose name differs only in case replaces the earlier entry.
            this.tables[tableInfo.Name.ToLowerInvariant()] = tableInfo;
        }

        public TableInfo FindTableInfo(string tableName)
        {
            TableInfo tableInfo;
            this.tables.TryGetValue(tableName.ToLowerInvariant(), out tableInfo);
            return tableInfo;
        }
        
        public TableInfo FindOrCreateTableInfo(string tableName)
        {
            TableInfo tableInfo;
            this.tables.TryGetValue(tableName.ToLowerInvariant(), out tableInfo);

            // A table created here keeps the caller's casing; later lookups that differ only in
            // case return this same object.
            if (tableInfo == null)
            {
                tableInfo = new TableInfo(tableName);
                AddTableInfo(tableInfo);
            }
            
            return tableInfo;
        }
    }
}
