/*
 * Named SQL query that is a structure and can be referred to by qualified name. It holds the query
 * text, ordered lists of table mappings and parameters, and an integer QueryType.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IDatabaseQuery : IElement, IStructure, IReferableStructure
    {
        IQualifiedName<IDatabaseQuery> QualifiedName { get; }
        string Name { get; set; }
        string Query { get; set; }
        IReadOnlyList<ITableMapping> GetTableMappings();
        void AddTableMapping(ITableMapping tableMapping);
        void RemoveTableMapping(ITableMapping tableMapping);
        void InsertTableMapping(int index, ITableMapping tableMapping);
        IReadOnlyList<IQueryParameter> GetParameters();
        void AddParameter(IQueryParameter parameter);
        void RemoveParameter(IQueryParameter parameter);
        void InsertParameter(int index, IQueryParameter parameter);
        /// <summary>
        /// A plain int, so this interface does not limit it to a set of values.
        /// </summary>
        int QueryType { get; set; }
    }
}
