/*
 * Describes one query parameter: its data type, its name in the app and in the database, its SQL
 * type and default value, its direction mode, whether an empty value becomes null, and a table
 * mapping.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    [CodeGeneration(ExcludeProperties = new string[] { "dataType" })]
    public interface IQueryParameter : IElement, IStructure
    {
        DataType DataType { get; set; }
        string ParameterName { get; set; }
        ISqlDataType SqlDataType { get; set; }
        string DefaultValue { get; set; }
        QueryParameterMode Mode { get; set; }
        string DatabaseParameterName { get; set; }
        bool EmptyValueBecomesNull { get; set; }
        ITableMapping TableMapping { get; set; }
    }
}
