/*
 * Holds a table's columns in a dictionary keyed by the lowercased name, plus a list of those keys
 * in the order columns were added. Columns walks that list, so columns come back in insertion
 * order rather than sorted like schemas and tables.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Database
{
    public class TableInfo : ObjectInfo
    {
        private readonly Dictionary<string, ColumnInfo> columns;
        private readonly List<string> columnNames;

        public TableInfo (string name) 
            : base(name)
        {
            this.columns = new Dictionary<string, ColumnInfo>();
            this.columnNames = new List<string>();
        }


        /// <summary>
        /// Gets the columns within this table.
        /// </summary>
        /// <value>The columns.</value>
        public IEnumerable<ColumnInfo> Columns
        {
            get
            {
                foreach (string name in this.columnNames)
                {
                    yield return this.columns[name];
                }
            }
        }


        public void AddColumnInfo(ColumnInfo columnInfo)
        {
            // The first column added under a name wins: a later one differing only in case is
            // dropped, whereas SchemaInfo.AddTableInfo replaces. Contains is a linear search, so
            // adding n columns costs about n² comparisons.
            string nameLower = columnInfo.Name.ToLowerInvariant();
            
            // Ordering doubles doesn't matter, since we use the columns dictionary
            // for getting the actual columns
            if (!this.columnNames.Contains(nameLower))
            {
                this.columnNames.Add(nameLower);
                this.columns[nameLower] = columnInfo;
            }
        }
        
        public ColumnInfo FindColumnInfo(string columnName)
        {
            ColumnInfo columnInfo;
            this.columns.TryGetValue(columnName.ToLowerInvariant(), out columnInfo);
            return columnInfo;
        }

        public bool ContainsCheckedColumns()
        {
            // True as soon as any column is Checked; a table with no columns gives false.
            foreach (ColumnInfo column in this.columns.Values)
            {
                if (column.Checked)
                    return true;
            }
            
            return false;
        }
    }
}
