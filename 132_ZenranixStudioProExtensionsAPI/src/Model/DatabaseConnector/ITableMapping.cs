/*
 * Maps a database table to a domain entity referenced by qualified name, with an ordered list of
 * column mappings edited through Add, Remove and InsertColumn.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface ITableMapping : IElement, IStructure
    {
        string TableName { get; set; }
        IQualifiedName<IEntity> Entity { get; set; }
        IReadOnlyList<IColumnMapping> GetColumns();
        void AddColumn(IColumnMapping column);
        void RemoveColumn(IColumnMapping column);
        void InsertColumn(int index, IColumnMapping column);
    }
}
