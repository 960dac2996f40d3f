/*
 * Base SQL data type, identified only by its type name.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface ISqlDataType : IElement, IStructure
    {
        string DataTypeName { get; set; }
    }
}
