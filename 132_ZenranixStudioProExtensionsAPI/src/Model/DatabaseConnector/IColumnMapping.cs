/*
 * Maps one database column, with its SQL data type, to a domain-model attribute referenced by
 * qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IColumnMapping : IElement, IStructure
    {
        string ColumnName { get; set; }
        ISqlDataType SqlDataType { get; set; }
        IQualifiedName<IAttribute> Attribute { get; set; }
    }
}
