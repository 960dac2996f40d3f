/*
 * SQL data type that also carries a maximum Length.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface ILimitedLengthSqlDataType: IElement , ISqlDataType, IStructure
    {
        int Length { get; set; }
    }
}
